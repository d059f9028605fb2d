/*
 * Starts up, serves and shuts down the data server's web service. The static constructor fixes a
 * per-process server GUID and early logging. The public constructor turns away every request
 * except InitializeService until an application instance exists. cctorDataStorage runs the
 * one-time startup under a lock: logging, serializers, managers, extension assemblies, server
 * events and document storage, in an order where later steps read what earlier ones set. The web
 * methods then read or replace the shared Environment and Authorization settings through the
 * shared serializer, and OnApplicationShutdown and DisposeService tear down what startup built.
 */
#pragma warning disable 1591, 1584

using System;
using System.Reflection;
using System.Web.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Runtime.InteropServices;
using System.Web.UI;
using System.Xml;
using System.Threading;

using Alnotor.Common;
using Alnotor.Connectivity;
using Alnotor.Hosting;
using Alnotor.Infrastructure;
using Alnotor.Security;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.DataAccess;

using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Представляет сервер данных системы WH32.Net
	/// </summary>
	[System.Web.Services.WebService(Namespace = "http://alnotor.ru/EasyWarehouse")]
	public partial class DataStorage : System.Web.Services.WebService
	{
        /// <summary>
        /// Runs the whole startup at most once per successful pass; cctorInvoked is set only as the
        /// last step, so if any step throws, the flag stays false and the next call repeats the
        /// full sequence from the top.
        /// </summary>
        private void cctorDataStorage()
        {
            try
            {
                // The lock plus the flag check make concurrent first requests wait, and every
                // later caller returns at once once startup has finished.
                lock (Lock.CctorSyncRoot)
                {
                    if (cctorInvoked) 
                    {
                        return;
                    }

                    // Re-initializes the log that the static constructor opened, now adding the
                    // instance's main log paths, which exist only once AppInstance is known.
                    Log.Initialize(FolderInfo.GetLogFilePath(FolderInfo.LevelType.ForAllInstances, FolderInfo.LogFunction.Log), true);
                    Log.SecondFilePath = AppInstance.Folders.GetMainLogFilePath(FolderInfo.LogFunction.Log);
                    Log.MessagesPath = AppInstance.Folders.GetMainLogFilePath(FolderInfo.LogFunction.Errors);

                    // These handlers stay attached for the life of the AppDomain; DomainUnload is
                    // what routes the domain's end into OnGlobalAsaxApplicationEnd.
                    AppDomain.CurrentDomain.TypeResolve += CurrentDomain_TypeResolve;
                    AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                    AppDomain.CurrentDomain.DomainUnload += CurrentDomain_DomainUnload;

                    OnGlobalAsaxApplicationStart();

                    // setting default code page for zip data compering
                    ZipStrings.CodePage = System.Text.Encoding.UTF8.CodePage;

                    // Добавляем в список сериализуемых типов типы документов, состояния документа и операции пользователя
                    SerializationContext.RegisteredAssemblies.Add(typeof(Product).Assembly);
                    // Together with the model assembly above, this lets the shared serialization
                    // context resolve types from this service, from mscorlib (Int32) and from
                    // System (Uri).
                    SerializationContext.RegisteredAssemblies.Add(typeof(DataStorage).Assembly);
                    SerializationContext.RegisteredAssemblies.Add(typeof(Int32).Assembly);
                    SerializationContext.RegisteredAssemblies.Add(typeof(Uri).Assembly);

                    // Each namespace is added only when missing, so repeating startup after a
                    // shutdown does not grow the list with duplicates.
                    if (!SerializationContext.TryOutNamespaces.Contains("Alnotor.Infrastructure"))
                    {
                        SerializationContext.TryOutNamespaces.Add("Alnotor.Infrastructure");
                    }
                    if (!SerializationContext.TryOutNamespaces.Contains("Alnotor.Warehouse"))
                    {
                        SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
                    }
                    if (!SerializationContext.TryOutNamespaces.Contains("Alnotor.DataCollection"))
                    {
                        SerializationContext.TryOutNamespaces.Add("Alnotor.DataCollection");
                    }
                    if (!SerializationContext.TryOutNamespaces.Contains("System.Collections"))
                    {
                        SerializationContext.TryOutNamespaces.Add("System.Collections");
                    }
                    if (!SerializationContext.TryOutNamespaces.Contains("System.Collections.Specialized"))
                    {
                        SerializationContext.TryOutNamespaces.Add("System.Collections.Specialized");
                    }

                    // The default reader is built over the main data folder and gets the same
                    // document-assembly types as the model serializer, so both resolve the same
                    // type names.
                    var reader = new XmlSerializationReader(AppInstance.Folders.MainDataFolder);
                    AddTypesToSerializer(reader.SerializationService);

                    try
                    {
                        // A missing or empty key leaves the reader's own EnableBackups default; a
                        // value Convert.ToBoolean cannot parse is logged and startup goes on.
                        string enableBackupsSetting = System.Configuration.ConfigurationManager.AppSettings["enableBackups"];
                        if (!string.IsNullOrEmpty(enableBackupsSetting))
                        {
                            reader.EnableBackups = Convert.ToBoolean(enableBackupsSetting);
                        }
                    }
                    catch (Exception e)
                    {
                        ProcessException(e, "Can't parse 'enableBackups' key of Web.config");
                    }

                    // Must be set before RegisterAssemblies, which registers connector types
                    // through SerializationContext.DefaultReader.
                    SerializationContext.DefaultReader = reader;

                    // Инициализируем механизм сериализации объектов в XML
                    serializer = WarehouseModel.Serializer;
                    // The model serializer also learns SettingsValueNode under its full type name,
                    // on top of the document-assembly types.
                    AddTypesToSerializer(serializer);
                    serializer.TypeProvider.Add(typeof(Alnotor.Common.SettingsValueNode), "Alnotor.Common.SettingsValueNode");

                    // A separate serializer for connectivity traffic: it knows every type of the
                    // model assembly plus a few types under short aliases such as "PalletsBook"
                    // and "Environment".
                    connectivitySerializer = new XmlSerializer();
                    connectivitySerializer.TypeProvider.AddAssembly(typeof(WarehouseModel).Assembly);
                    connectivitySerializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
                    connectivitySerializer.TypeProvider.Add(typeof(InvokeResult), "InvokeResult", true);
                    connectivitySerializer.TypeProvider.Add(typeof(FieldValue), "FieldValue", true);
                    connectivitySerializer.TypeProvider.Add(typeof(PalletsBookObject), "PalletsBook");
                    connectivitySerializer.TypeProvider.Add(typeof(EnvironmentObject), "Environment");
                    connectivitySerializer.TypeProvider.Add(typeof(ServerCollectionCollector), "ServerCollectionBase");

					// инициализация менеджера даных
					ProductsManager.Initialize(new DefaultProductsManager());

                    // инициализация менеджера учета изменений в окружении и объектах аутентификации
                    ChangesTrackingManager.Initialize(AppInstance.Folders.MainDataFolder, serializer);

                    // инициализация окружения и объектов аутентификации
                    Environment.Update();
                    // Reading the Groups property here touches the authorization data right after
                    // the environment has been updated.
                    var groups = Authorization.Groups;

                    // Product preloading runs on its own thread alongside the rest of startup,
                    // after ProductsManager has been given its implementation.
                    Thread t = new Thread(PreloadProducts);
					t.Name = "preloading products";
                    t.Start();

                    // инициализируем таблицы
                    TableStorage.Initialize(Path.Combine(AppInstance.Folders.MainDataFolder, "Tables"));
                    // инициализируем сервисные сообщения
                    MessageCenter.Initialize(Path.Combine(AppInstance.Folders.MainDataFolder, "Messages"));

                    try
                    {
                        // Example values for zipdata: "False" gives level 0 and "TRUE" gives 1
                        // (the comparisons ignore case), "6" gives 6, and a non-number such as
                        // "fast" throws in Convert.ToInt32, which is logged while ZipLevel keeps
                        // its prior value.
                        string zipSetting = System.Configuration.ConfigurationManager.AppSettings["zipdata"];
                        if (!string.IsNullOrEmpty(zipSetting))
                        {
                            if (string.Compare(zipSetting, "false", true) == 0)
                            {
                                Alnotor.Warehouse.ModelOptions.ZipLevel = 0;
                            }
                            else if (string.Compare(zipSetting, "true", true) == 0)
                            {
                                Alnotor.Warehouse.ModelOptions.ZipLevel = 1;
                            }
                            else
                            {
                                Alnotor.Warehouse.ModelOptions.ZipLevel = Convert.ToInt32(zipSetting);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ProcessException(e, "Can't parse 'zipdata' key of Web.config");
                    }

                    // These shared collections are created only when absent, so entries already in
                    // them survive a shutdown followed by a new startup.
                    if (blockedDocs == null)
                    {
                        blockedDocs = new ArrayList();
                    }

                    if (distributedDocsInformings == null)
                    {
                        distributedDocsInformings = new Dictionary<string, bool>();
                    }

                    // инициализируем доступные сборки
                    RegisterAssemblies();

                    // The connectivity manager identifies this server by verGuid, which the static
                    // constructor generates once per AppDomain.
                    ServerEvents.ConnectivityManager.ServerId = verGuid.ToString();

                    BaseRuntimeContext.Current.SetAppInstance(AppInstance);

                    // The model's server-events book (BaseRuntimeContext.Current.ServerEvents), which the model's table
                    // exchange and jobs and the licence checks read. The model (115) holds a ServerEvents of the same
                    // name, registered by the book's loading: the book this server reads and writes by type
                    // (SetServerEventsBook) is its own.
                    ConnectivityManagement.InitServerEvents(verGuid, AppInstance);
                    // ServerEvents is registered with the model serializer only after
                    // InitServerEvents has set up the server-events book.
                    serializer.TypeProvider.Add(typeof(ServerEvents), "ServerEvents", true);

                    // bool.Parse accepts "true" or "false" in any case; any other text throws,
                    // which is logged, and the connectors are then not initialized at startup.
                    string initConnectors = ConfigurationManager.AppSettings["initializeConnectorsAtStartup"];
                    if (!string.IsNullOrEmpty(initConnectors))
                    {
                        try
                        {
                            if (bool.Parse(initConnectors))
                            {
                                ServerEvents.ConnectivityManager.InitializeAllConnectors(true);
                            }
                        }
                        catch (Exception e)
                        {
                            ProcessException(e, "Connectors startup initializing");
                        }
                    }

                    // Hashing stays on unless the key is exactly the lowercase text "false";
                    // "False" or "0" leave it on.
                    bool useDocumentsHashing = true;
                    string setting = ConfigurationManager.AppSettings["useDocumentsHashing"];
                    if (!string.IsNullOrEmpty(setting))
                    {
                        if (setting == "false")
                        {
                            useDocumentsHashing = false;
                        }
                    }

                    // Задаем количество документов, хранящихся в памяти (compress или uncompress формат)
                    int docPoolSize = 0;
                    // Int32.TryParse writes 0 to its out argument when parsing fails, so a value
                    // such as "many" gives a pool size of 0, the same as an absent key.
                    try
                    {
                        string poolSizeSetting = ConfigurationManager.AppSettings["PersistDocPoolSize"];
                        if (!string.IsNullOrEmpty(poolSizeSetting))
                        {
                            Int32.TryParse(poolSizeSetting, out docPoolSize);
                        }
                    }
                    catch { }

                    // Задаем количество документов, которое можно будет за одно получение документов 
                    ExchangeLimitDocCount = 0;
                    // Same pattern as the pool size: an unparsable value leaves
                    // ExchangeLimitDocCount at 0.
                    try
                    {
                        string limitDocCountSetting = ConfigurationManager.AppSettings["ExchangeLimitDocCount"];
                        if (!string.IsNullOrEmpty(limitDocCountSetting))
                        {
                            Int32.TryParse(limitDocCountSetting, out ExchangeLimitDocCount);
                        }
                    }
                    catch { }

                    // Document storage needs the hashing flag and pool size read above, and the
                    // bulk document-count load just below must run after it is initialized.
                    DocumentStorage.Initialize(AppInstance.Folders.MainDataFolder, useDocumentsHashing, docPoolSize);
                    // массовая подгрузка кол-вов документов
                    DocumentStorage.FillKeyToDocCount();

                    if (docIdToRemoveTime == null)
                    {
                        docIdToRemoveTime = new Hashtable();
                    }

                    if (_capturing == null)
                    {
                        _capturing = new DocumentCapturingSheduller();
                    }

                    // Statistics are set up last, just before the flag marks startup as complete.
                    InitStats();

                    cctorInvoked = true;

                }
            }
            catch (Exception ex)
            {
                // A failure at any step is logged as fatal and rethrown to the caller, and the
                // flag stays unset for the next attempt.
                Log.Write("Неустранимая ошибка при запуске сервера", ex);
                throw;
            }
            finally
            {
            }
        }        

        /// <summary>
        /// Subscribed in cctorDataStorage; it takes no action when an assembly loads.
        /// </summary>
        void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
        }

        /// <summary>
        /// Returning null tells the runtime this handler found no assembly for the type, so
        /// resolution carries on as if no handler were attached.
        /// </summary>
        System.Reflection.Assembly CurrentDomain_TypeResolve(object sender, ResolveEventArgs args)
        {
            return null;
        }

        /// <summary>
        /// Registers the document assembly's types with the given serializer's type provider,
        /// passing ProgIdAttribute and EntityTypeAttribute along; it is called for both the default
        /// reader and the model serializer.
        /// </summary>
        void AddTypesToSerializer(Alnotor.DataCollection.Xml.XmlSerializer serializer)
        {
            serializer.TypeProvider.AddAssemblyTypes(typeof(Document).Assembly, new Type[] {typeof(ProgIdAttribute), typeof(Alnotor.DataCollection.EntityTypeAttribute)});
        }

        /// <summary>
        /// Ends the application through OnGlobalAsaxApplicationEnd when the hosting AppDomain
        /// unloads.
        /// </summary>
        private void CurrentDomain_DomainUnload(object sender, EventArgs e)
        {
            OnGlobalAsaxApplicationEnd();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; the `as` cast then passes null, and only
            // the type name in the message identifies what was thrown.
            Log.Write("Unhandled exception (" + e.ExceptionObject.GetType().FullName + "): ", e.ExceptionObject as Exception);
            if (e.IsTerminating)
            {
                Log.Write("Service process would be terminated.");
            }
        }

        /// <summary>
        /// Освобождает ресурсы, используемые сервером данных
        /// </summary>
        public static void OnApplicationShutdown()
        {
            // Events are switched off before the handlers are removed so no callback starts during
            // teardown; removing a newly created delegate works because delegates to the same
            // static method compare equal.
            if (_fswPlatform != null)
            {
                _fswPlatform.EnableRaisingEvents = false;
                _fswPlatform.Created -= new FileSystemEventHandler(watcher_Event);
                _fswPlatform.Changed -= new FileSystemEventHandler(watcher_Event);
                _fswPlatform.Deleted -= new FileSystemEventHandler(watcher_Event);
                _fswPlatform.Dispose();
                _fswPlatform = null;
            }
            if (_fswAppInstance != null)
            {
                _fswAppInstance.EnableRaisingEvents = false;
                _fswAppInstance.Created -= new FileSystemEventHandler(watcher_Event);
                _fswAppInstance.Changed -= new FileSystemEventHandler(watcher_Event);
                _fswAppInstance.Deleted -= new FileSystemEventHandler(watcher_Event);
                _fswAppInstance.Dispose();
                _fswAppInstance = null;
            }
            // Changed documents are saved after the watchers are stopped, so no file-change
            // callback runs during the save.
            SaveChangedServerHostedDocuments();

            // Clearing the flag lets the next cctorDataStorage call run the full startup again.
            cctorInvoked = false;
        }

        #region Initialization

        #region Global methods

        static DataStorage()
        {
            // Cathing instruction:
            // При вызове метода объекта Document создаётся новый объект типа Document.
            // Создание этого объекта приводит к срабатыванию CurrentDomain_TypeResolve()
            // и затем инициализация статического объекта verGuid
            // затем с учётом особенностей синтаксиса C# присваивается verGuid = verGuid 
            // это приводило к тому, что присваиваниие срабатывало как закольцевсанное и дата-сервис падал с ошибкой
            if (verGuid == Guid.Empty)
            {
                // The guard keeps a GUID that is already set; otherwise a new one is made, so
                // every AppDomain load yields a fresh server id.
                verGuid = Guid.NewGuid();
            }  

            // Создаём экземпляр реализации интерфейса IHostingCallBack
            HostingCallBack.CallBacks = new Alnotor.Warehouse.DataService.HostingCallBackImpl();

            // Early logging goes only to the all-instances paths, because AppInstance and its
            // folders are not known yet; cctorDataStorage later adds the instance paths.
            Log.Initialize(FolderInfo.GetLogFilePath(FolderInfo.LevelType.ForAllInstances, FolderInfo.LogFunction.Log), true);
            Log.MessagesPath = FolderInfo.GetLogFilePath(FolderInfo.LevelType.ForAllInstances, FolderInfo.LogFunction.Errors);
        }

        /// <summary>
        /// Конструктор сервера данных
        /// </summary>
        public DataStorage()
        {
            try
            {
                ProcessMessage("DataStorage.ctor вход ");

                // A request without a SOAPAction header passes only if its URL ends with
                // "InitializeService"; a SOAP request passes only if the header ends with
                // InitializeService followed by the closing quote. Any other request is rejected
                // while AppInstance is null.
                string soapAction = Context.Request.Headers["SOAPAction"];
                if ((soapAction == null) && (!Context.Request.Url.AbsoluteUri.EndsWith("InitializeService"))
                  || (soapAction != null) && (!soapAction.EndsWith("InitializeService\"")))
                {
                    if (AppInstance == null)
                    {
                        throw new Exception("Сервер данных еще не проинициализирован запросом InitializeService");
                    }
                }
            }
            finally
            {
                ProcessMessage("DataStorage.ctor выход\r\n");
            }
        }

        /// <summary>
        /// Skips the request check entirely, because internal callers may have no HTTP context to
        /// inspect.
        /// </summary>
        protected DataStorage(bool t)
        {            
        }

        public static DataStorage CreateDataStorageForInternal()
        {
            // Gives in-process code an instance that needs neither an HTTP request nor prior
            // initialization.
            return new DataStorage(true);
        }

        /// <summary>
        /// Returns null both when there is no current context and when its Request cannot be read;
        /// HttpContext throws when no request is available, and the catch turns that into null.
        /// </summary>
        public static HttpContext ContextSafe
        {
            get
            {
                try
                {
                    // проверяем что есть или нет контекст http для пользователя
                    if (HttpContext.Current.Request != null)
                    {
                        return HttpContext.Current;
                    }
                }
                catch { }
                return null;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Exceptions from the base Dispose are swallowed so that DisposeService always
                // finishes.
                base.Dispose(disposing);
            }
            catch
            { }
        }
        #endregion

        /// <summary>
        /// Освобождает ресурсы, используемые сервером данных
        /// </summary>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Service)]
        [WebMethod]
        public void DisposeService()
        {
            // Teardown order: stop the scheduler, end the application (its errors are ignored),
            // dispose statistics, collectors and the capturing scheduler, and dispose this
            // instance last.
            UninitSchedulerService();

            try
            {
                Global.OnApplicationEndImpl();
            }
            catch
            { 
            }

            Statistics.Get().Dispose();
            
            ServerCollectionCollector.Dispose();

            // _capturing is created only by startup, so it can be null if startup never reached
            // that step.
            if (_capturing != null)
            {
                _capturing.Dispose();
            }
            Dispose(true);
        }

        /// <summary>
        /// Возвращает основной контекст для текущего раоболника
        /// В отдельном методе нужно для процесса работы с 1С, в котором не создаётся контекста
        /// </summary>
        /// <returns></returns>
        public static HttpContext GetCurrentContext()
        {
            // Unlike ContextSafe, returns HttpContext.Current exactly as it is: null with no
            // context, and no check whether a request is available.
            return HttpContext.Current;
        }   

        private static string GetConnectionUniqueName(DeviceInfo di)
        {
            // Uses ContextSafe, so a call made outside a request falls to the random-GUID branch.
            return GetConnectionUniqueName(ContextSafe, di);
        }

        /// <summary>
        /// Получить уникальное имя соединения с сервером
        /// </summary>
        /// <param name="context">Контекст HTTP (по умолчанию ссылка на текущий контекст)</param>
        /// <param name="di">Информация об источнике запроса</param>
        /// <returns></returns>
        public static string GetConnectionUniqueName(HttpContext context, DeviceInfo di)
        {
            if ((di != null) && (context != null))
            {
                // Example: a request from host H with device id D gets the name "H_D", so the same
                // device at the same address always maps to the same name.
                return string.Format("{0}_{1}", context.Request.UserHostAddressSafe(), di.DeviceId);
            }
            else
            {
                // Without a context or device info, each call returns a new GUID, so two calls
                // never give the same name.
                return Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Регистрация сборок от текущего AppDomain
        /// </summary>
        /// <param name="registeredAssemblies">Набор уже зарегистрированных сборок и коннекторов</param>
        static void RegisterCurrentDomainAssemblies(Hashtable registeredAssemblies)
        {
            // Assemblies already loaded in the AppDomain register first, so their simple names
            // take precedence over same-named files in the bin folders.
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    // Assemblies are tracked by simple name; a second assembly with the same name
                    // is skipped even if its version differs.
                    if (!registeredAssemblies.Contains(asm.GetName().Name))   // регистрируем только те сборки, которые еще не в наборе
                    {
                        RegisterAssembly(asm);
                        registeredAssemblies.Add(asm.GetName().Name, true);
                    }
                }
                catch (Exception exc)
                {
                    // A failure on one assembly is logged and the loop continues with the rest.
                    ProcessException(exc, "Ошибка регистрации сборки: " + asm.CodeBase);
                }
            }
        }

        static void RegisterFolderAssemblies(string folderPath, Hashtable registeredAssemblies)
        {
            // A missing folder is not an error; nothing gets registered from it.
            if (!System.IO.Directory.Exists(folderPath))
            {
                return;
            }

            foreach (string clFile in System.IO.Directory.GetFiles(folderPath))
            {
                // The ".dll" match is case-sensitive, while ".connectivity." is matched on the
                // lower-cased path; a file must pass both tests to be loaded.
                if (clFile.EndsWith(".dll") && clFile.ToLower().Contains(".connectivity."))
                {
                    try
                    {
                        if (clFile.Contains("hasp_net_windows"))
                        {
                            continue;
                        }
                        // Reading only the assembly name first lets names already registered be
                        // skipped without loading the file.
                        AssemblyName anClFile = System.Reflection.AssemblyName.GetAssemblyName(clFile);
                        if (!registeredAssemblies.Contains(anClFile.Name))   // регистрируем только те сборки, которые еще не в наборе
                        {
                            var bytes = new byte[0];
                            // Loading from a byte array keeps the file from staying locked by the
                            // process, and FileShare.ReadWrite lets the file be opened even while
                            // another process has it open for writing.
                            using(var stream = new FileStream(clFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                bytes = new byte[stream.Length];
                                stream.Read(bytes, 0, (int)stream.Length);
                            }
                            System.Reflection.Assembly assCLFile = Assembly.Load(bytes);
                            RegisterAssembly(assCLFile);
                            registeredAssemblies.Add(anClFile.Name, true);
                        }
                     }
                    catch (Exception exc)
                    {
                        // A file that fails to load or register is logged by path, and the scan
                        // moves on to the next file.
                        ProcessException(exc, "Файл: " + clFile);
                    }
                }
            }
        }

        /// <summary>
        /// Инициализация доступных объектов-расширителей ядра 
        /// </summary>
        static void RegisterAssemblies()
        {
            try
            {
                // One name set is shared by all three sources, so each simple assembly name is
                // registered at most once, taking the first one found.
                Hashtable registeredAssemblies = new Hashtable();

                RegisterCurrentDomainAssemblies(registeredAssemblies);

                // Регистрация сборок из папки AppInstance
                string dataServicePath = AppInstance.Folders.DataServiceBinPath;
                RegisterFolderAssemblies(dataServicePath, registeredAssemblies);
                
                // Регистрация сборок из папки, в которой лежит общая сборка
                string platformBinPath = System.IO.Path.GetDirectoryName(typeof(Alnotor.Warehouse.Environment).Assembly.CodeBase);
                // CodeBase is a file URI; once passed through GetDirectoryName it can start with
                // the "file:\" prefix, and that prefix is cut off to leave a plain folder path.
                if (platformBinPath.StartsWith("file:\\"))
                {
                    platformBinPath = platformBinPath.Substring("file:\\".Length);
                }
                string sAppPath = System.IO.Path.GetFullPath(dataServicePath).TrimEnd('\\');
                // The platform folder is scanned only when its full path, with any trailing
                // backslash trimmed and case ignored, differs from the data service bin folder, so
                // one folder is never scanned twice.
                if (string.Compare(System.IO.Path.GetFullPath(platformBinPath).TrimEnd('\\'), sAppPath, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    RegisterFolderAssemblies(platformBinPath, registeredAssemblies);
                }
            }
            catch (Exception exc)
            {
                // Registration errors outside the per-assembly handlers are logged and rethrown,
                // which fails startup.
                ProcessException(exc);
                throw;
            }
        }


        /// <summary>
        /// Besides connector types, this also fills serverMethodNameToType, for every assembly
        /// whose full name contains ".connectivity." in any case.
        /// </summary>
        static void RegisterAssembly(System.Reflection.Assembly ass)
        {
            // нам нужны только те сборки, которые содержат имя ".Connectivity."
            if (!ass.FullName.ToLower().Contains(".connectivity."))
            {
                return;
            }

            // получаем типы ассемблея
            Type[] types;
            try
            {
                types = ass.GetTypes();
            }
            catch (ReflectionTypeLoadException exc)
            {
                // When some types fail to load, the partial array from the exception is used; its
                // failed entries are null, and IsAssignableFrom returns false for null, so the
                // loops below pass over them.
                Log.Write(String.Format("При регистрации сборки '{0}'", ass.CodeBase), exc);

                types = exc.Types;
            }

            // изначально берем false,
            // если все же попадается подходящий тип, то выставляем его в true
            bool blnIsIntractable = false;

            // обходим циклом все типы ассемблея
            foreach (Type t in types)
            {
                // если данный тип реализует IConnector
                if (typeof(IConnector).IsAssignableFrom(t))
                {
                    // регистрируем его в XmlSerializer-е
                    (SerializationContext.DefaultReader as XmlSerializationReader).SerializationService.TypeProvider.Add(t);
                    // Connector types must be known to both the default reader and the model
                    // serializer, which is why cctorDataStorage sets both before calling
                    // RegisterAssemblies.
                    serializer.TypeProvider.Add(t);
                    // выставляем флаг, что сборка нам нужна
                    blnIsIntractable = true;
                }
            }

            // если сборка нужна
            if (blnIsIntractable)
            {
                // An assembly goes into the shared registered list only if at least one of its
                // types implements IConnector.
                try
                {
                    // то добавляем ее в список зарегистированных
                    SerializationContext.RegisteredAssemblies.Add(ass);
                }
                catch (Exception exc)
                {
                    // A failure to add the assembly is logged and rethrown, which stops the
                    // registration run.
                    ProcessException(exc);
                    throw;
                }
            }

            foreach (Type t in types)
            {
                // Server methods are keyed by simple type name, so a later assembly with a
                // same-named type replaces the earlier entry; the interface itself is excluded.
                if (typeof(IServerMethod).IsAssignableFrom(t) && t != typeof(IServerMethod))
                {
                    // добавление или подмена имени метода реализации интерфейса IServerMethod
                    serverMethodNameToType[t.Name] = t;
                }
            }
        }

        #endregion

        #region System Information (Environment, Authorization, etc...)

        /// <summary>
        /// Возвращает экземпляр <see cref="Environment"/>, содержащий настройки рабочей среды системы
        /// </summary>
        /// <param name="deviceInfoXml">Информация об устройстве (Не используется, для будущего расширения)</param>
        /// <returns>Строка, содержащая сериализованное представление окружения (экземпляр класса <see cref="Environment"/>)</returns>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Operator)]
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Guest)]
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [WebMethod]
        public string GetEnvironment(string deviceInfoXml)
        {
            try
            {
                // The whole current environment is serialized with the model serializer;
                // deviceInfoXml only appears in the exit log.
                string enviromentXmlData = serializer.Serialize(Environment.Instance);
                return enviromentXmlData;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
            finally
            {
                ProcessMessage("GetEnvironment выход", deviceInfoXml);
            }
        }

        /// <summary>
        /// Устанавливает <see cref="Environment"/>, содержащий настройки рабочей среды системы
        /// </summary>
        /// <param name="xml">Строка, содержащая сериализованное представление окружения (экземпляр класса <see cref="Environment"/>)</param>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Operator)]
        [WebMethod]
        public void SetEnvironment(string xml)
        {
            try
            {
                ProcessMessage("SetEnvironment вход ");

                // The deserialized object replaces Environment.Instance outright; the version
                // update and the document-count reload below run only if deserialization
                // succeeded.
                Environment.Instance = (Environment)serializer.Deserialize(xml);

                Environment.Instance.UpdateEnvironmentVersion(EnableDocumentBackups);

                DocumentStorage.FillKeyToDocCount();
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                // After a failure, Environment.Update is called, the same call startup uses to
                // initialize the environment, and then the error is rethrown to the caller.
                Environment.Update();
                throw;
            }
            finally
            {
                ProcessMessage("SetEnvironment выход\r\n");
            }
        }

        /// <summary>
        /// Заменяет указанный в параметрах инстанс <see cref="DocumentType"/>
        /// </summary>
        /// <param name="docTypeXml">Новый тип документа, представленный в формате XML</param>
        /// <param name="sourceDocTypeName">Имя типа документа</param>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [WebMethod]
        public void SetDocumentType(string docTypeXml, string sourceDocTypeName)
        {
            try
            {
                ProcessMessage("SetDocumentType вход ");

                // A result that is null or not a DocumentType is rejected with the submitted XML
                // in the message.
                DocumentType dt = LoadObjectFromString(docTypeXml) as DocumentType;

                if (dt == null)
                {
                    throw new Exception(String.Format("Не удалось загрузить тип документа из XML: {0}", docTypeXml));
                }
                if (string.IsNullOrEmpty(sourceDocTypeName))
                {
                    // With no source name, the new type replaces the one with its own name; to
                    // rename type "A" to "B", pass B's XML with "A" as the source name.
                    sourceDocTypeName = dt.Name;
                }

                Environment.Instance.SetDocumentType(dt, sourceDocTypeName, true);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
            finally
            {
                ProcessMessage("SetDocumentType выход\r\n");
            }
        }

        /// <summary>
        /// Заменяет указанный в параметрах инстанс <see cref="Operation"/>
        /// </summary>
        /// <param name="operationXml">Операция пользователя, представленная в формате XML</param>
        /// <param name="sourceOperationName">Имя операции</param>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [WebMethod]
        public void SetOperation(string operationXml, string sourceOperationName)
        {
            try
            {
                ProcessMessage("SetOperation вход ");

                Operation op = LoadObjectFromString(operationXml) as Operation;

                if (op == null)
                {
                    throw new Exception(String.Format("Не удалось загрузить операцию из XML: {0}", operationXml));
                }
                if (string.IsNullOrEmpty(sourceOperationName))
                {
                    sourceOperationName = op.Name;
                }

                // The replacement keeps the old position: operations [X, Y, Z] with source name
                // "Y" become [X, Y', Z]; a name that is not found appends the new operation at the
                // end.
                Operation oldOp = Environment.Instance.Operations.FindByName(sourceOperationName);
                if (oldOp != null)
                {
                    int idx = Environment.Instance.Operations.IndexOf(oldOp);
                    Environment.Instance.Operations.Remove(oldOp);
                    Environment.Instance.Operations.Insert(idx, op);
                }
                else
                {
                    Environment.Instance.Operations.Add(op);
                }

                // The environment version is updated after every change here, with the current
                // backup setting.
                Environment.Instance.UpdateEnvironmentVersion(EnableDocumentBackups);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
            finally
            {
                ProcessMessage("SetOperation выход\r\n");
            }
        }

        /// <summary>
        /// Возвращает <see cref="EnvironmentInfo"/>, содержащий информацию об окружении системы
        /// </summary>
        /// <returns>Строка, содержащая сериализованное представление информации об окружении (экземпляр класса <see cref="EnvironmentInfo"/>)</returns>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Operator)]
        [WebMethod]
        public string GetEnvironmentUpdateInfo()
        {
            try
            {
                ProcessMessage("GetEnvironmentUpdateInfo вход ");
                // The update info is serialized through SaveObjectToString rather than the model
                // serializer directly.
                return SaveObjectToString(Environment.Instance.GetUpdateInfo());
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
            finally
            {
                ProcessMessage("GetEnvironmentUpdateInfo выход\r\n");
            }
        }

        /// <summary>
        /// Устанавливает набор складов
        /// </summary>
        /// <param name="xml">Xml - описание набора сладов (экземпляр <see cref="WarehouseCollection"/>)</param>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Operator)]
        [WebMethod]
        public void SetWarehouses(string xml)
        {
            try
            {
                ProcessMessage("SetWarehouses вход ");

                // The warehouse set is replaced as a whole: existing entries are cleared and the
                // deserialized ones are added in their given order.
                WarehouseCollection warehouses = this.LoadObjectFromString(xml, typeof(WarehouseCollection)) as WarehouseCollection;

                Environment.Instance.Warehouses.Clear();
                foreach (Warehouse w in warehouses)
                {
                    Environment.Instance.Warehouses.Add(w);
                }

                Environment.Instance.UpdateEnvironmentVersion(EnableDocumentBackups);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
            finally
            {
                ProcessMessage("SetWarehouses выход\r\n");
            }
        }

        /// <summary>
        /// Устанавливает набор пользователей
        /// </summary>
        /// <param name="usersXml">Xml - описание набора пользовоталей (экземпляр <see cref="UserCollection"/>)</param>
        /// <exception cref="ArgumentException">Исключительная ситуация возникает если указанный набор не прошел тест проверки на заполненность полей</exception>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Operator)]
        [WebMethod]
        public void SetUsers(string usersXml)
        {
            try
            {
                ProcessMessage("SetUsers вход ");

                UserCollection users = this.LoadObjectFromString(usersXml, typeof(UserCollection)) as UserCollection;

                // All users are checked before any change, so one invalid entry leaves the current
                // user list untouched; the index in the messages is zero-based.
                int index = 0;
                foreach (User user in users)
                {
                    if (user.Name == null || user.Name.Length == 0)
                    {
                        throw new ArgumentException(
                            String.Format("У пользователя с индексом '{0}' не задано имя.", index),
                            "usersXml");
                    }

                    if (user.Password == null || user.Password.Length == 0)
                    {
                        throw new ArgumentException(
                            String.Format("У пользователя с индексом '{0}' не задан пароль.", index),
                            "usersXml");
                    }

                    if (user.GroupId == null || user.GroupId.Length == 0)
                    {
                        throw new ArgumentException(
                            String.Format("У пользователя с индексом '{0}' не задана группа.", index),
                            "usersXml");
                    }

                    // A user whose stored password matches the hash of a single space has no
                    // password; such a user is allowed only when the set has exactly one user.
                    if (MD5.IsRightHash(" ", user.Password) && users.Count > 1)
                    {
                        throw new ArgumentException("Допускается только один пользователь без пароля!");
                    }

                    ++index;
                }

                // Users are swapped only after every entry has passed the checks, and Persist then
                // writes the new list.
                Authorization.Users.Clear();
                foreach (User user in users)
                {
                    Authorization.Users.Add(user);
                }

                Authorization.Persist();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw;
            }
            finally
            {
                ProcessMessage("SetUsers выход\r\n");
            }
        }

        /// <summary>
        /// Устанавливает настройки авторизации
        /// </summary>
        /// <param name="xml">Настройки авторизации, представленные в формате XML  (экземпляр <see cref="Authorization"/>)</param>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Operator)]
        [WebMethod]
        public void SetAuthorization(string xml)
        {
            try
            {
                ProcessMessage("SetAuthorization вход ");

                // The return value is not kept; the call is used only for its effect on the
                // authorization settings, which Persist then writes and whose document counts are
                // reloaded.
                serializer.Deserialize(xml);

                Authorization.Persist();

                DocumentStorage.FillKeyToDocCount();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                // A failure reloads the authorization data through Authorization.Update before
                // rethrowing.
                Authorization.Update();
                throw;
            }
            finally
            {
                ProcessMessage("SetAuthorization выход\r\n");
            }
        }

        /// <summary>
        /// Возвращает набор настроек авторизации, определенный в настройках сервера
        /// </summary>
        /// <param name="deviceInfoXml">Информация об устройстве (Не используется, для будущего расширения)</param>
        /// <returns>Строка, содержащая сериализованное представление настроек (экземпляр класса <see cref="Authorization"/>)</returns>
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Administrator)]
        [Alnotor.Warehouse.DataService.Authorization.AuthorizationPermit(RoleUserGroup.Operator)]
        [WebMethod]
        public string GetAuthorization(string deviceInfoXml)
        {
            try
            {
                ProcessMessage("GetAuthorization вход ", deviceInfoXml);
                // The Authorization type itself is passed, not an instance, matching how its
                // settings are reached through static members elsewhere in this class.
                return serializer.Serialize(typeof(Authorization));
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                throw;
            }
            finally
            {
                ProcessMessage("GetAuthorization выход", deviceInfoXml);
            }
        }

        #endregion
        #endregion
    }
}
