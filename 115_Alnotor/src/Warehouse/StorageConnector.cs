/*
 * Exposes a COM-visible facade through which scripts and outside programs work with one selected
 * warehouse database: documents, products, cells, tables, users, environment, licences, labels,
 * devices, messages and XML serialization. A caller first selects a database with
 * SelectCurrentApp, which resolves an id or connection string through AppsManager, loads its
 * settings and calls OnAppChanged. OnAppChanged picks a server, folder or device exchange factory
 * from those settings and creates the common exchanger. Most public methods then check that the
 * exchanger exists and forward to it, or, for server-only calls, to the DataStorage client. Errors
 * go through ProcessException into the log and are rethrown. The static constructor hooks assembly
 * resolution and serializer namespaces once per process, each instance builds the XmlSerializer
 * behind ToXml, FromXml and the string helpers, and the static Instance points at the connector
 * that last selected a database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Connectivity;
using Alnotor.Core;
using Alnotor.Core.Helpers;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using Alnotor.Infrastructure;
using Alnotor.Licensing;
using MultiLang;
using Alnotor.Parsing;
using Alnotor.Reflect;
using Alnotor.Security;
using Microsoft.Win32;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;

using CashRegistersBook = Alnotor.Warehouse.CashRegistersBook;
using Cell = Alnotor.Warehouse.Cell;
using CellCollection = Alnotor.Warehouse.CellCollection;
using ConnectorCollection = Alnotor.Connectivity.ConnectorCollection;
using Document = Alnotor.Warehouse.Document;
using DocumentCollection = Alnotor.Warehouse.DocumentCollection;
using DocumentItem = Alnotor.Warehouse.DocumentItem;
using DocumentItemCollection = Alnotor.Warehouse.DocumentItemCollection;
using DocumentType = Alnotor.Warehouse.DocumentType;
using EnvironmentUpdateInfo = Alnotor.Warehouse.EnvironmentUpdateInfo;
using GlobalVars = Alnotor.Warehouse.GlobalVars;
using IExchangeFactory = Alnotor.Warehouse.IExchangeFactory;
using Label = Alnotor.Warehouse.Label;
using LabelCollection = Alnotor.Warehouse.LabelCollection;
using LabelTemplate = Alnotor.Warehouse.LabelTemplate;
using LabelTemplateCollection = Alnotor.Warehouse.LabelTemplateCollection;
using Picture = Alnotor.Warehouse.Picture;
using Product = Alnotor.Warehouse.Product;
using ProductCollection = Alnotor.Warehouse.ProductCollection;
using ProductSchema = Alnotor.Warehouse.ProductSchema;
using QuantityPolicyCollection = Alnotor.Warehouse.QuantityPolicyCollection;
using Row = Alnotor.Warehouse.Row;
using RowCollection = Alnotor.Warehouse.RowCollection;
using ServerEvents = Alnotor.Warehouse.ServerEvents;
using ServerSession = Alnotor.Warehouse.ServerSession;
using StringCollection = System.Collections.Specialized.StringCollection;
using SystemInfo = Alnotor.Infrastructure.SystemInfo;
using Warehouse = Alnotor.Warehouse.Warehouse;
using TableAccessor = Alnotor.Warehouse.TableAccessor;
using UserGroupCollection = Alnotor.Warehouse.UserGroupCollection;
using LicenseManager = Alnotor.Licensing.LicenseManager;



namespace Alnotor.Warehouse
{

    #region StorageConnector
    /// <summary>
    /// Основной класс COM-коннектора.
    /// Позволяет использовать функциональность ZalvaVik через COM.
    /// Методы и свойства класса соответствуют интерфейсу COM-компонента ZalvaVik для ранних версий.
    /// </summary>
    [ComVisible(true)]
    [Guid("240bcc8e-7811-4c3d-994e-ff846edfec48")]
    [ProgId("Alnotor.Warehouse.StorageConnector")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class StorageConnector : BusinessObject, IDeviceIdSource
    {
        #region Константы

        /// <summary>
        /// Each connector instance gets its own fresh GUID string when it is constructed.
        /// </summary>
        protected string _strId = Guid.NewGuid().ToString();

        /// <summary>
        /// Holds exactly the string passed to SelectCurrentApp, which may be an id or a connection
        /// string, so GetCurrentApp and SaveCurrentAppSettings resolve it again by id and then by
        /// connection string. It is reset to "" when a selection fails and on Disconnect.
        /// </summary>
        private string currentAppId = "";
        /// <summary>
        /// Loaded from the selected database in SelectCurrentApp and replaced by
        /// SaveCurrentAppSettings. When it is null, OnAppChanged returns before choosing an
        /// exchange factory, so no exchanger exists and the checked methods throw.
        /// </summary>
        private AppInstanceSettings currentAppSettings = null;
        /// <summary>
        /// Looks up registered databases by id or by connection string; every selection and lookup
        /// in this class goes through it.
        /// </summary>
        private AppsManager appsManager = new AppsManager();

        /// <summary>
        /// When true, a selection with authentication whose connection string carries no user info
        /// shows the login form through DoAuthentification; when false, the connector only clears
        /// the previous login.
        /// </summary>
        private bool tryAutoAutenticate = true;

        /// <summary>
        /// Set by the hosting control panel. OnAppChanged then uses folder exchange for every
        /// non-server mode, points ExchangeFolder at the database's main data folder, and does not
        /// load document connectors.
        /// </summary>
        [ComVisible(false)]
        public bool IsControlPanel = false;

        #region Предупреждающие и ошибочные сообщения

        /// <summary>
        /// Static translated messages; TR.Translate runs once, when the class is first initialised,
        /// so these texts use the language active at that moment.
        /// </summary>
        private static string FOLDER_REPEAT_UPLOAD = TR.Translate("AZ6rCA-163", "To work with the exchange folder, re-uploading the directory is not supported!");
        private static string SERVER_REPEAT_UPLOAD = TR.Translate("AZ6rCg-164", "To work with the server, re-uploading the directory is not supported!");

        #endregion

        #endregion

        #region Переменные

        /// <summary>
        /// Backing field for StorageProvider, created on first use.
        /// </summary>
        private IStorageAccessProvider storageProvider;
        /// <summary>
        /// Провайдер эксзчейнджей для массового обмена данными через типизированные массивы
        /// (быстрый вариант обмена данными с интерпретаторами)
        /// </summary>
        [ComVisible(false)]
        private IStorageAccessProvider StorageProvider
        {
            // Built lazily with a reference to this connector. All the "...Arr" bulk-upload
            // methods for products, tables and cells go through this one provider object, so their
            // Begin/Add/End calls share its buffered state.
            get
            {
                if (storageProvider == null)
                {
                    storageProvider = new ComBasedStorageAccessProvider(this);
                }
                return storageProvider;
            }
        }


        private string _strProductsId;
        /// <summary>
        /// Cached table exchanger from the current exchange factory; OnAppChanged and Disconnect
        /// set it back to null so the next access builds one for the new database.
        /// </summary>
        private ITableExchanger tableExchanger;
        /// <summary>
        /// Cached cell exchanger, built on first use by CellExchanger and reset to null by
        /// OnAppChanged.
        /// </summary>
        private ICellExchanger cellExchanger;
        /// <summary>
        /// Сообщение об отсутствии текущей базы
        /// </summary>
        private static string NO_CURRENT_DATABASE = TR.Translate("AZ6q1Q-145", "The current ZalvaVik database is not installed.");
        /// <summary>
        /// Выдаётся если при вызове метода не указана текущая база, но была попытка вызова.
        /// </summary>
        private static string NO_EXCHANGE_HELPER = TR.Translate("AZ6q1Q-145", "The current ZalvaVik database is not installed.");
        /// <summary>
        /// Сообщение с указанием базы, которая не найдена среди зарегистрированных
        /// </summary>
        private static string CURRENT_DATABASE_NOT_EXISTS = TR.Translate("AZ6q1A-144", "The ZalvaVik database ('{0}') was not found in the list of registered ZalvaVik databases! The database was either deleted or never registered on this PC.");
        /// <summary>
        /// Выдаётся в случае если не установлена база перед использованием функций.
        /// </summary>
        private static string EMPTY_APPID_CODE = TR.Translate("AZ6q1A-143", "The code or connection string for the ZalvaVik database is set to empty.");
        /// <summary>
        /// Выдается в случае невозможности подключения к базе СМАРТС
        /// </summary>
        private static string CONNECTION_ERROR = TR.Translate("AZ6q0w-142", "Error connecting to the ZalvaVik database using the code '{0}'.");
        /// <summary>
        /// Несоответствие базы требуемой (должна быть в режиме "Клиент/сервер через коннектор")
        /// </summary>
        private static string NO_SERVER_CONNECTION = TR.Translate("AZ6qwg-141", "The current ZalvaVik database is not configured to work with the ZalvaVik server. You must select the 'Connect to server' mode in the database settings.");
        /// <summary>
        /// Провайдер типа эксзчейнджа интерфейса
        /// </summary>
        private IExchangeFactory exchangeFactory;
        /// <summary>
        /// Провайдер операций эксзчейнджа интерфейса через техническое окружение
        /// </summary>
        private ICommonExchanger exchangeHelper;
        /// <summary>
        /// '\Desktop\Connectors\bin'
        /// </summary>
        private const string DocumentConnectorsFolder = @"Desktop\Connectors\bin";

        /// <summary>
        /// Backing field of the static Instance property, shared by the whole process.
        /// </summary>
        private static StorageConnector storageConnector;
        /// <summary>
        /// Cache for CurrentDomain_AssemblyResolve keyed by the full requested assembly name. A
        /// null entry is written before resolving starts, so a nested request for the same name
        /// during resolution gets null at once instead of recursing.
        /// </summary>
        private static Dictionary<string, Assembly> resolvedAssemblies = new Dictionary<string, Assembly>();
        /// <summary>
        /// Add-in assemblies loaded by any connector in this process; every connector constructed
        /// afterwards adds their types to its own serializer.
        /// </summary>
        private static ArrayList extensionAssemblies = new ArrayList();
        /// <summary>
        /// Serializer behind SaveObjectToString, LoadObjectFromString, ToXml and FromXml; the
        /// constructor fills it with model types, this assembly's types and the add-in assemblies.
        /// </summary>
        private XmlSerializer serializer;
        /// <summary>
        /// Folder path used for exchange; OnAppChanged fills it in control-panel mode and COM
        /// callers can set it directly.
        /// </summary>
        private string exchangeFolder;

        /// <summary>
        /// Runs DocumentAdding and DocumentFinished events for documents. OnAppChanged clears the
        /// old manager's connections and replaces it on every database change; while it is null,
        /// those events are skipped and only an info line is logged.
        /// </summary>
        private ServerEventsStrategyBase eventsManager = null;
        /// <summary>
        /// Cached server client for the current database; it is filled on first access of the
        /// DataStorage property and dropped in OnAppChanged.
        /// </summary>
        protected DataStorage dataStorage = null;
        /// <summary>
        /// GetServerEvents loads the connector add-in folders whenever this flag is false.
        /// </summary>
        private bool connectorAddinsInitialized = false;
        /// <summary>
        /// External system description stored by SetExternalSystemInfo.
        /// </summary>
        internal LicenseExternalSystem ConnectedExtSystem = null;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Runs once per application domain, before the first use of the class. Any exception is
        /// logged and rethrown, which leaves the type unusable for the rest of the process because
        /// the runtime reports a type-initialisation failure on every later access.
        /// </summary>
        static StorageConnector()
        {
            try
            {
                // Lets the runtime find dependent DLLs beside this assembly or in the platform
                // connectivity folder when normal probing fails.
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                GlobalScope.AssemblyForTypeResolve += new ResolveEventHandler(GlobalScope_AssemblyForTypeResolve);
                // The core library and System assemblies are registered so serialized XML can name
                // their types, such as int or Uri.
                SerializationContext.RegisteredAssemblies.Add(typeof(int).Assembly);
                SerializationContext.RegisteredAssemblies.Add(typeof(Uri).Assembly);
                // Namespaces the serialization layer tries when XML gives a type name without a
                // namespace; LoadConnectorAddinsForFolder appends add-in namespaces to this same
                // list.
                SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
                SerializationContext.TryOutNamespaces.Add("Alnotor.DataCollection");
                SerializationContext.TryOutNamespaces.Add("System.Collections");
                SerializationContext.TryOutNamespaces.Add("System.Collections.Specialized");
                // The log is started here so that failures in the rest of the static setup, and in
                // every later call, can be written through Log.
                InitializeLog();
                // Registers converters so Picture and DataSearchModeCollection values can be
                // converted by the data-collection layer.
                DataCollection.Convertion.AddTypeConverter(typeof(Picture), new Picture.PictureTypeConverter());
                DataCollection.Convertion.AddTypeConverter(typeof(DataSearchModeCollection), new DataSearchModeCollectionConverter());
            }
            catch (Exception exp)
            {
                Log.Write("static Constructor StorageConnector", exp);
                throw;
            }
        }

        /// <summary>
        /// The parameterless constructor, which COM uses to create the object, enables automatic
        /// login on selection.
        /// </summary>
        public StorageConnector() : this(true)
        {
        }

        /// <summary>
        /// Builds this connector's serializer. Selecting a database is a separate step, so
        /// exchangers and DataStorage stay null until SelectCurrentApp succeeds.
        /// </summary>
        public StorageConnector(bool tryAutoAutenticate)
        {
            try
            {
                this.tryAutoAutenticate = tryAutoAutenticate;
                // Replaces the process-wide default serialization reader with one rooted at the
                // temp folder; every new connector sets it again.
                SerializationContext.DefaultReader = new XmlSerializationReader(Path.GetTempPath());
                serializer = new XmlSerializer();
                // Registers the warehouse model types first, so the later registrations add to
                // that base set.
                WarehouseModelReference.FillSerializer(serializer);
                ((Dictionary<string, object>)serializer.ContextParams)["StorageConnector"] = this;
                // XML naming a type the serializer does not know is passed to UnknownConnector
                // instead of stopping deserialization.
                serializer.SubscribeReadUnknownType += new XmlSerializer.SubscribeReadUnknownTypeDelegate(UnknownConnector.SubscribeReadUnknownType);
                ((XmlSerializerBase)serializer).TypeProvider.AddAssemblyTypes(typeof(StorageConnector).Assembly, new Type[] { typeof(ProgIdAttribute), typeof(DataCollection.EntityTypeAttribute) });
                // Add-in assemblies loaded earlier, by this or any other connector, are added so
                // their connector objects round-trip through XML.
                foreach (Assembly extAssembly in extensionAssemblies) ((XmlSerializerBase)serializer).TypeProvider.AddAssembly(extAssembly);
                // Exported types of this assembly are also registered under their short names; see
                // FillTypesTypeProvider.
                FillTypesTypeProvider();
            }
            catch (Exception exp)
            {
                Log.Write("Constructor StorageConnector", exp);
                throw;
            }
        }

        /// <summary>
        /// Connects at once to the database named by the id or connection string, with automatic
        /// login enabled.
        /// </summary>
        public StorageConnector(string strServerUrl) : this(strServerUrl, true)
        {
        }

        /// <summary>
        /// Runs the main constructor first so the serializer exists, then selects the database with
        /// authentication; the flag only decides whether the login form may appear.
        /// </summary>
        public StorageConnector(string strServerUrl, bool tryAutoAutenticate) : this(tryAutoAutenticate)
        {
            // An exception here is logged by SelectCurrentApp and escapes the constructor, so no
            // instance is returned.
            SelectCurrentApp(strServerUrl);
        }

        /// <summary>
        /// Registers every exported type whose full name starts with "Alnotor.Warehouse." under its
        /// short name, so XML can refer to these types without a namespace. The final argument is
        /// passed as true for each registration.
        /// </summary>
        private void FillTypesTypeProvider()
        {
            TypeProvider typeProvider = ((XmlSerializerBase)serializer).TypeProvider;
            foreach (Type type in typeof(StorageConnector).Assembly.GetExportedTypes())
            {
                string fullName = type.FullName;
                // IndexOf == 0 means a prefix match; types in nested namespaces such as
                // "Alnotor.Warehouse.Com" match too.
                if (fullName.IndexOf("Alnotor.Warehouse.") == 0)
                {
                    typeProvider.Add(type, type.Name, true);
                }
            }
        }

        /// <summary>
        /// Maps one fully qualified type name to the barcoding assembly; for every other name it
        /// returns null, leaving the lookup to other handlers.
        /// </summary>
        private static Assembly GlobalScope_AssemblyForTypeResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name == "Alnotor.Barcoding.Ean128") return typeof(Ean128).Assembly;
            return null;
        }

        /// <summary>
        /// Called by the runtime when an assembly cannot be found. Returning null tells the runtime
        /// to raise its usual load error.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                // Returns the cached result, which may be null for a name that failed before or is
                // being resolved right now.
                if (resolvedAssemblies.ContainsKey(args.Name)) return resolvedAssemblies[args.Name];
                // Names containing "XmlSerializers" are the pre-generated serializer assemblies
                // the framework probes for; they are refused at once, without caching and without
                // searching the disk.
                if (args.Name.IndexOf("XmlSerializers") > -1) return null;
                // Marks the name as in progress before resolving, which stops ResolveAssembly from
                // recursing into this handler for the same name.
                resolvedAssemblies[args.Name] = null;
                Assembly assembly = ResolveAssembly(new AssemblyName(args.Name));
                resolvedAssemblies[args.Name] = assembly;
                return assembly;
            }
            catch
            {
                // Every failure becomes null; the null marker written earlier stays in the cache,
                // so later requests for the same name also return null without searching again.
                return null;
            }
        }

        /// <summary>
        /// Looks for "&lt;name&gt;.dll" first in this assembly's own folder, then in the platform
        /// connectivity folder, and finally asks the runtime to load it by name.
        /// </summary>
        private static Assembly ResolveAssembly(AssemblyName assemblyName)
        {
            // CodeBase is a file URI, so its directory part is turned back into a local file
            // system path through Uri.LocalPath.
            string path = Path.GetDirectoryName(typeof(StorageConnector).Assembly.CodeBase);
            Uri pathUri = new Uri(path);
            path = pathUri.LocalPath;
            path = Path.Combine(path, assemblyName.Name + ".dll");
            Assembly assembly = null;
            // LoadFile loads from this exact path, so a DLL placed beside this assembly takes
            // precedence over the other locations.
            if (File.Exists(path)) assembly = Assembly.LoadFile(path);
            else
            {
                // Second location: the platform connectivity folder.
                string connectivityDir = FolderInfo.GetPlatformConnectivityDir();
                path = Path.Combine(connectivityDir, assemblyName.Name + ".dll");
                if (File.Exists(path)) assembly = Assembly.LoadFile(path);
                else
                {
                    try
                    {
                        // Last resort: a normal load by name, which uses the runtime's usual
                        // probing.
                        assembly = Assembly.Load(assemblyName);
                    }
                    catch (FileNotFoundException)
                    {
                        // This one assembly may be absent; not finding it returns null instead of
                        // an error.
                        if (assemblyName.Name == "PrinterSetup.InstallWizard.PropertiesGrid")
                        {
                            return null;
                        }
                        // The message names the file and the last folder tried, which at this
                        // point is the connectivity folder.
                        throw new Exception(string.Format(TR.Translate("AZ6rfA-192", "The '{0}' file was not found in the '{1}' folder.  Check the installation of the software may need to be reinstalled."), Path.GetFileName(path), Path.GetDirectoryName(path)));
                    }
                }
            }
            return assembly;
        }

        #endregion

        #region Служебные свойства и методы

        /// <summary>
        /// Not visible to COM; other classes reach the active connector through it.
        /// </summary>
        [ComVisible(false)]
        internal static StorageConnector Instance
        {
            // Creates a default connector when none exists. OnAppChanged sets it to the connector
            // that has just selected a database, and Disconnect clears it, so the next read builds
            // a fresh one.
            get
            {
                if (storageConnector == null) storageConnector = new StorageConnector();
                return storageConnector;
            }
            set
            {
                storageConnector = value;
            }
        }

        /// <summary>
        /// The shared, process-wide list behind extensionAssemblies; it is excluded from XML
        /// serialization.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Never)]
        [ComVisible(false)]
        public static ArrayList ExtensionAssemblies
        {
            get { return extensionAssemblies; }
        }

        [ComVisible(false)]
        internal XmlSerializer Serializer
        {
            get { return serializer; }
        }

        [ComVisible(false)]
        public TypeProvider TypeProvider
        {
            // Exposes the serializer's type registry so callers can register more types for XML.
            get { return ((XmlSerializerBase)serializer).TypeProvider; }
        }

        /// <summary>
        /// Plain field access; OnAppChanged sets it only in control-panel mode.
        /// </summary>
        public string ExchangeFolder
        {
            get { return exchangeFolder; }
            set { exchangeFolder = value; }
        }

        /// <summary>
        /// Implements IDeviceIdSource. The connector passes itself as that source when it creates
        /// client authentication, so the machine hardware id travels with the login.
        /// </summary>
        [ComVisible(false)]
        public string GetDeviceId()
        {
            return WinMachineHardwareId.WinPrefixValue();
        }

        /// <summary>
        /// Every public wrapper sends its exception here before rethrowing it. The log is started
        /// on demand because a failed or skipped start must not hide the original error.
        /// </summary>
        internal static void ProcessException(Exception exp)
        {
            if (!Log.IsInitialized) InitializeLog();
            Log.Write(exp);
        }

        /// <summary>
        /// Opens the platform-level connector log with fixed options and writes a
        /// system-information file beside it.
        /// </summary>
        private static void InitializeLog()
        {
            Log.Initialize(FolderInfo.GetLogFilePath(FolderInfo.LevelType.Platform, FolderInfo.LogFunction.Connector, "", null), false, "All", false, null);
            SystemInfo.SaveSystemInfoFromSC(FolderInfo.GetLogFilePath(FolderInfo.LevelType.Platform, FolderInfo.LogFunction.SystemInfo, "", null), null);
        }

        /// <summary>
        /// Guard for calls that go straight to DataStorage. These need an exchanger whose mode is
        /// DataServer; in any other mode they throw the server-mode message.
        /// </summary>
        private void CheckServerInitialization()
        {
            if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
            if (exchangeHelper.Mode != AppInstanceMode.DataServer) throw new Exception(NO_SERVER_CONNECTION);
        }

        /// <summary>
        /// Guard used by calls that any exchange mode can serve: it only requires a selected
        /// database.
        /// </summary>
        private void CheckCommonInitialization()
        {
            if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
        }

        /// <summary>
        /// Returns null unless the current exchanger is the server one.
        /// </summary>
        internal DataStorage DataStorage
        {
            get
            {
                if (exchangeHelper == null) return null;
                if (!(exchangeHelper is ServerExchangeHelper)) return null;
                // The first access after a database change asks the current database for its
                // storage client and registers it as the internal process-wide instance; later
                // accesses reuse it until OnAppChanged clears the cache.
                if (dataStorage == null)
                {
                    dataStorage = GetCurrentApp().GetDataStorage();
                    DataStorage.SetInternalDataStorageInstance(dataStorage);
                }
                return dataStorage;
            }
        }

        /// <summary>
        /// The server storage client doubles as the authentication client, so in folder and device
        /// modes this is null and the login methods do nothing.
        /// </summary>
        [ComVisible(false)]
        public IUserAuthenticateClient AuthenticateClient
        {
            get { return this.DataStorage; }
        }

        #endregion

        #region Передача типов для выгрузки данных через COM

        #region ServerConnector

        /// <summary>
        /// Инициализирует процесс выгрузки продуктов на сервер (буфферизует данные)
        /// </summary>
        /// <param name="anyway">Выгрузить продукты даже если их старая версия не содержит USERADD продуктов.</param>
        /// <param name="overwriteExisting">Перезаписывать выгружаемые продукты, если такие пристутствуют на сервере.</param>
        /// <param name="generateFullTextSearch">Создавать данные для алгоритма полнотекстового поиска.</param>
        public void BeginUploadProducts(bool anyway, bool overwriteExisting, bool generateFullTextSearch)
        {
            // Opens a buffered product upload; UploadProducts may then be called any number of
            // times before EndUploadProducts commits, or ResetUploadProducts discards.
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Only the exchanger's existence is checked, so every exchange mode receives the
                // call.
                exchangeHelper.BeginUploadProducts(anyway, overwriteExisting, generateFullTextSearch);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }

        }
        /// <summary>
        /// Управляет процессом закачки продуктов в режиме натурального сервера
        /// </summary>
        /// <param name="products"></param>
        public void UploadProducts(ProductCollection products)
        {
            try
            {
                // Adds one batch to the upload opened by BeginUploadProducts.
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                exchangeHelper.UploadProducts(products);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Сбрасывает процесс выгрузки продуктов на сервере.
        /// </summary>
        public void ResetUploadProducts()
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Outside server mode there is nothing buffered on a server, so the reset returns
                // quietly.
                if (exchangeHelper.Mode != AppInstanceMode.DataServer) return;
                // Goes straight to the server client rather than through the exchanger.
                DataStorage.ResetUploadProducts();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Завершает процесс выгрузки продуктов и сохраняет их на сервере.
        /// </summary>
        public void EndUploadProducts()
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Commits the buffered products; it must follow BeginUploadProducts and the
                // UploadProducts calls.
                exchangeHelper.EndUploadProducts();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }

        }


        /// <summary>
        /// Выгружает существующие продукты.
        /// </summary>
        public void UploadExistedProducts()
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Calls the exchanger's parameterless UploadProducts, which takes no product list
                // from the caller.
                exchangeHelper.UploadProducts();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        /// <summary>
        /// Быстрый вариант выгрузки продуктов для COM.
        /// Инициализирущий метод.
        /// </summary>
        /// <param name="schema">типизированный массив заголовков выгружаемых продуктов</param>
        /// <param name="anyway">Выгрузить продукты в любом случае</param>
        /// <param name="overwrite">Режим перезаписи выгружаемых продуктов, если они уже есть на сервере?</param>
        /// <param name="enableFullTextSearch">Режим построения данных для полнотекстового поиска?</param>
        /// <param name="allowGenerateIds">Позволять системе генерировать идентификаторы?</param>
        [ComVisible(false)]
        public void BeginUploadProductsArr(string[] schema, bool anyway, bool overwrite, bool enableFullTextSearch, bool allowGenerateIds)
        {
            // The "...Arr" methods are hidden from COM and have no try/catch, so their errors
            // reach the caller without being logged here. The order is BeginUploadProductsArr,
            // then AddProductToUploadArr per row, then EndUploadProductsArr.
            StorageProvider.BeginUploadProductsArr(schema, anyway, overwrite, enableFullTextSearch, allowGenerateIds);
        }
        /// <summary>
        /// Быстрый вариант выгрузки продуктов для COM - добавление строки
        /// <see cref="StorageConnector.BeginUploadProductsArr(string[],bool,bool,bool,bool)"/>,
        /// <see cref="StorageConnector.EndUploadProductsArr"/>
        /// </summary>
        /// <param name="values">Массив значений продукта для выгрузки</param>
        [ComVisible(false)]
        public void AddProductToUploadArr(object[] values)
        {
            // Each values array holds one product, its values in the same order as the schema
            // given to BeginUploadProductsArr.
            StorageProvider.AddProductToUploadArr(values);
        }
        /// <summary>
        /// Быстрый вариант выгрузки продуктов для COM
        /// Этот метод необходимо вызвать для завершения процесса быстрой выгрузки продуктов
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public bool EndUploadProductsArr()
        {
            // Returns the provider's success flag for the whole buffered upload.
            return StorageProvider.EndUploadProductsArr();
        }

        #endregion

        #region UploadDocument SetDocument

        /// <summary>
        /// Выгружает документ в ZalvaVik
        /// </summary>
        /// <param name="document">Сохраняемый документ</param>
        [ReflectionAlias("ВыгрузитьДокумент")]
        public void SetDocument(Document document)
        {
            try
            {
                // Requires a selected database in any exchange mode.
                CheckCommonInitialization();

                // The single document is wrapped in a collection so it takes the same path as
                // SetDocuments.
                DocumentCollection documents = new DocumentCollection();
                // The DocumentAdding event runs before the document is stored. If a handler
                // throws, the exception leaves through the catch below and nothing is saved.
                if (eventsManager != null)
                    eventsManager.RunEvent(
                        EventType.DocumentAdding, new ServerEventParams(null, document.DocumentTypeName, new object[] { document }));
                else
                    Log.Write(TR.Translate("AZ6q9Q-158", "The Setdocument function, the DocumentAdding event was not called, because eventsManager==null."), Log.LogType.Info);
                // The document is added to the collection after the event, so handlers see and may
                // change the object before it is sent.
                documents.Add(document);
                // Sends the one-element collection through the exchanger.
                exchangeHelper.SetDocuments(documents);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Выгружает документ в ZalvaVik сервер 
        /// Переназначенный метод аналогичный SetDocument
        /// </summary>
        /// <param name="document">Выгружаемый документ</param>
        [ComVisible(false)]
        public void UploadDocument(Document document)
        {
            // Alias kept for .NET callers; it does exactly what SetDocument does.
            SetDocument(document);
        }

        /// <summary>
        /// Сохраняет документы
        /// </summary>
        /// <param name="documents">Сохраняемые документы</param>
        [ReflectionAlias("ВыгрузитьДокументы")]
        public void SetDocuments(DocumentCollection documents)
        {
            try
            {
                // Requires a selected database in any exchange mode.
                CheckCommonInitialization();
                // Events run for every document, one by one, before any of them is sent; one
                // failing handler stops the whole batch.
                if (eventsManager != null)
                {
                    foreach (Document doc in documents)
                    {
                        eventsManager.RunEvent(
                            EventType.DocumentAdding, new ServerEventParams(null, doc.DocumentTypeName, new object[] { doc }));
                    }
                }
                else
                    Log.Write(TR.Translate("AZ6q8g-157", "The Setdocuments function, the DocumentAdding event was not called, because eventsManager==null."), Log.LogType.Info);

                // The whole collection is handed to the exchanger in a single call.
                exchangeHelper.SetDocuments(documents);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #endregion

        #region GetDocumentsByIds

        /// <summary>
        /// Получение документов по передаваемым идентификаторам
        /// </summary>
        /// <param name="idList">Типизированный массив идентификаторов получаемых документов</param>
        /// <returns>Коллекция документов</returns>
        [ReflectionAlias("ПолучитьДокументыПоИдентификаторам")]
        public DocumentCollection GetDocumentsByIds(StringCollection idList)
        {
            try
            {
                CheckCommonInitialization();
                // Looks up by id only: the document type is passed as "" and no finish check is
                // requested.
                DocumentCollection docs = exchangeHelper.GetDocuments(idList, "", false);
                // DocumentFinished events then run with checkForFinish set to true for every
                // fetched document, in every exchange mode.
                ProcessConnectorsForFinishedDocs(true, docs);

                return docs;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        #region GetDocuments
        /// <summary>
        /// Получение документов по переданному типу
        /// </summary>
        /// <param name="docType">Тип документа.</param>
        /// <param name="checkForFinish">Следует ли проверять документы на возможность получения на выполнение?</param>
        /// <returns>Коллекция документов</returns>
        public DocumentCollection GetDocuments(string docType, bool checkForFinish)
        {
            // Delegates with ignoreErrors set to false.
            return GetDocuments(docType, checkForFinish, false);
        }

        /// <summary>
        /// Получить документы по типу
        /// </summary>
        /// <param name="docType">Тип документа по которому отбираются документы.</param>
        /// <param name="checkForFinish">Следует ли проверять документы на возможность получения на выполнение?</param>
        /// <param name="ignoreErrors">Не обращать внимания на поврежденные файлы</param>
        /// <returns>Коллекция документов</returns>
        public DocumentCollection GetDocuments(string docType, bool checkForFinish, bool ignoreErrors)
        {
            try
            {
                CheckCommonInitialization();

                // The flag reaches only exchangers that implement ISafeExchanger. It is set on the
                // cached exchanger and nothing here clears it, so it stays on for later calls
                // until a database change creates a new exchanger.
                if (ignoreErrors == true)
                {
                    if (exchangeHelper is ISafeExchanger)
                    {
                        ((ISafeExchanger)(exchangeHelper)).IgnoreFileErrors = true;
                    }
                }
                // Passing null ids with a type name selects documents by type rather than by id.
                DocumentCollection ret = exchangeHelper.GetDocuments(null, docType, checkForFinish);
                // Finished events run locally only for folder and device exchangers, not for the
                // server one.
                if (!(exchangeHelper is ServerExchangeHelper))
                {
                    ProcessConnectorsForFinishedDocs(checkForFinish, ret);
                }

                return ret;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
         /// <summary>
        /// Выполняет обработку полученных документов
        /// Вызывает события завершения для документов
        /// </summary>
        /// <param name="checkForFinish">Производить проверку документов на возможность получения на выполнение?</param>
        /// <param name="ret">Коллекция обрабатываемых документов</param>
        private void ProcessConnectorsForFinishedDocs(bool checkForFinish, DocumentCollection ret)
        {
            // The event parameters are the document, null and the checkForFinish flag, in that
            // order; with no events manager only an info line is logged.
            if (eventsManager != null)
            {
                // One DocumentFinished event per document, in collection order; an exception from
                // a handler stops the loop and reaches the caller.
                foreach (Document doc in ret)
                {
                    eventsManager.RunEvent(
                        EventType.DocumentFinished, new ServerEventParams(null, doc.DocumentTypeName,

                            new object[] { doc, null, checkForFinish }));
                }
            }
            else
                Log.Write(TR.Translate("AZ6q7A-156", "The DocumentFinished event was not called because eventsManager==null."), Log.LogType.Info);
        }

        #endregion

        #region != FindDocuments

        /// <summary>
        /// Поиск документов по заранее известным условиям
        /// </summary>
        /// <param name="list">Передаваемая коллекция объектов</param>
        /// <param name="query">Запрос на основе условий ограничения выборки</param>
        /// <returns></returns>
        public DocumentCollection FindDocuments(DocumentCollection list, DocumentQuery query)
        {
            try
            {
                CheckCommonInitialization();
                // The search and its rules belong to the exchanger; this wrapper adds only the
                // initialisation check and the logging.
                return exchangeHelper.FindDocuments(list, query);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Поиск документа по слову
        /// </summary>
        /// <param name="list">Передаваемая коллекция объектов</param>
        /// <param name="word"></param>
        /// <returns></returns>
        public DocumentCollection FindDocumentsByAnyPropContainsWord(DocumentCollection list, string word)
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger decides which properties are compared with the word.
                return exchangeHelper.FindDocumentsByAnyPropContainsWord(list, word);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Поиск полей по названию и значению
        /// </summary>
        /// <param name="list">Передаваемая коллекция объектов</param>
        /// <param name="propName">Имя свойства</param>
        /// <param name="value">Значение свойства</param>
        /// <returns></returns>

        public DocumentCollection FindDocumentsByProp(DocumentCollection list, string propName, object value)
        {
            try
            {
                CheckCommonInitialization();
                // The property name and the value are passed on unchanged.
                return exchangeHelper.FindDocumentsByProp(list, propName, value);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #endregion

        #region GetDocument

        /// <summary>
        /// Получение документа по идентификатору
        /// </summary>
        /// <param name="documentId">ИД получаемого документа</param>
        /// <returns>Возвращает документ, если таковой по данному идентификатору существует, во всех других случаях null.</returns>
        public Document GetDocument(string documentId)
        {
            try
            {
                // Requires a selected database in any exchange mode.
                CheckCommonInitialization();
                // получение документа через коллекцию
                StringCollection provider = new StringCollection();
                // Reuses the list-based lookup with a one-element id list, an empty type name and
                // no finish check.
                provider.Add(documentId);
                DocumentCollection c = exchangeHelper.GetDocuments(provider, "", false);
                // An id that matches nothing yields null rather than an exception; when several
                // documents come back, only the first one is returned.
                if (c.Count == 0) return null;
                return c[0];
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
       

        #endregion

        #region RemoveDocuments RemoveDocument RemoveDocumentsByBarcode

        /// <summary>
        /// Удалить документ по Id
        /// </summary>
        /// <param name="documentId">Идентификатор удаляемого документа</param>
        public void RemoveDocument(string documentId)
        {
            try
            {
                CheckCommonInitialization();
                // Deletes through the exchanger, so every exchange mode can remove a single
                // document.
                exchangeHelper.RemoveDocument(documentId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Удалить документы из коллекции
        /// </summary>
        /// <param name="documents">Удаляемые документы</param>
        public void RemoveDocuments(DocumentCollection documents)
        {
            try
            {
                CheckCommonInitialization();
                // A null or empty collection returns after the initialisation check without doing
                // anything.
                if (documents == null || documents.Count == 0) return;
                // One RemoveDocument call per document id; a failure part way leaves the earlier
                // documents removed.
                foreach (Document doc in documents)
                    exchangeHelper.RemoveDocument(doc.Id);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Удаляет все документы помченные данным штрихкодом
        /// </summary>
        /// <param name="barcode">Штрихкод для удаляемых документов</param>
        public void RemoveDocumentsByBarcode(string barcode)
        {
            try
            {
                // Server mode only: the barcode removal is done by the server client.
                CheckServerInitialization();

                DataStorage.RemoveDocumentsByBarcode(barcode);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// The server's licence text for the device's documents ("" when licensed); written from 097's driver, which
        /// shows it beside each document of the server.
        /// </summary>
        public string CheckLicenseForDevice(string deviceId)
        {
            try
            {
                // Fails with the server-mode message when the current database does not use the
                // data server.
                CheckServerInitialization();

                return DataStorage.CheckLicenseForDevice(deviceId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        #region SetInProccessDocument
        /// <summary>
        /// Устанавливает документ в режим выполняющегося - не предназначено для web доступа
        /// </summary>
        /// <param name="document">Устанавливаемый документ</param>
        [ComVisible(false)]
        public void SetInProcessDocument(Document document)
        {
            try
            {
                // Requires a selected database in any exchange mode.
                CheckCommonInitialization();
                // A null document is ignored without any error.
                if (document == null) return;
                exchangeHelper.SetInProcessDocument(document);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        #region CheckDocuments
        /// <summary>
        /// Проверяет документы на наличие необходимых атрибуций и корректоности генерируемых параметров
        /// </summary>
        /// <param name="documents"></param>
        [ComVisible(false)]
        public void CheckDocuments(DocumentCollection documents)
        {
             

            // Not wrapped in the logging try/catch, so validation failures reach the caller
            // without being logged.
            if (documents == null) throw new Exception(TR.Translate("AZ6q6g-154", "The document collection object cannot be empty."));

            // The server product list is cached in the static ProductsBook.InternalProducts and
            // filled on first need, so later checks reuse it.
            if (ProductsBook.InternalProducts == null)
                ProductsBook.InternalProducts = GetProductsList();


            // User-added products are fetched with replaced ones filtered out and act as a second
            // place to look up item products.
            ProductCollection userAddedProducts = GetUserAddedProducts();

            foreach (Document doc in documents)
            {
                // Each document needs a non-empty Id, Name and WarehouseId, and also a Barcode
                // when DistributeByBarcode is set; the first rule broken throws with its message.
                if (doc == null) throw new Exception(TR.Translate("AZ6q6Q-153", "The document object cannot be empty."));
                if (doc.Id == "") throw new Exception(TR.Translate("AZ6q6A-152", "The document must not have an empty Id."));
                if (doc.Name == "") throw new Exception(TR.Translate("AZ6q5w-151", "The document must not have an empty name."));
                if (doc.WarehouseId == "") throw new Exception(TR.Translate("AZ6q5g-150", "The document must not have an empty warehouse Id."));
                if (doc.DistributeByBarcode && doc.Barcode == "") throw new Exception(TR.Translate("AZ6q5A-149", "The document must not have an empty barcode if it is distributed by barcode."));

                // Line checks use the declared items, and only once they are loaded.
                DocumentItemCollection items = doc.GetDeclaredItems();
                if (items == null) return;
                if (!items.IsLoaded()) return;

                foreach (DocumentItem item in doc.DeclaredItems)
                {
                    // Items without a product id are skipped; they are not checked against the
                    // catalogue.
                    if (item.ProductId == null || item.ProductId == string.Empty)
                    {
                        continue;
                    }
                    // Each product id is looked up first in the cached server list, then among the
                    // user-added products; a miss in both throws with the id.
                    Product product = ProductsBook.InternalProducts.FindById(item.ProductId, null);
                    if (product == null) product = userAddedProducts.FindById(item.ProductId);
                    if (product == null) throw new Exception(string.Format(TR.Translate("AZ6q4w-148", "Product not found by Id: {0}"), item.ProductId));
                    // Every item with a product also needs a packing id that exists in that
                    // product's packings.
                    if (item.PackingId == null || item.PackingId == string.Empty) throw new Exception(TR.Translate("AZ6q4Q-147", "The package Id must not be empty."));
                    Packing packing = product.Packings.FindById(item.PackingId);
                    if (packing == null) throw new Exception(string.Format(TR.Translate("AZ6q3w-146", "Package not found by Id: {0}"), item.PackingId));
                }
            }
        }
        #endregion

        #region UserAddedProducts
        /// <summary>
        /// Получить пользовательские добавленные продукты
        /// </summary>
        /// <param name="filterReplaced">Указывает на то, нужно ли фильтровать продукты которые были заменены по штрихкоду</param>
        /// <returns></returns>
        public ProductCollection GetUserAddedProducts(bool filterReplaced)
        {
            try
            {
                // A null exchanger throws the no-database message; otherwise the exchanger returns
                // the list, with or without replaced products.
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                return exchangeHelper.GetUserAddedProducts(filterReplaced);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Обновление новых продуктов по штрихкодам
        /// </summary>
        /// <param name="barcodes">штрихкоды которые надо обновить</param>

        public void UpdateNewProducts(StringCollection barcodes)
        {
            try
            {
                // The barcodes name which user-added products the exchanger refreshes.
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                exchangeHelper.UpdateUserAddedProducts(barcodes);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        #region hTables
      /// <summary>
      /// Возвращает экземпляр объекта для работы с таблицами
      /// </summary>
        internal ITableExchanger TableExchanger
        {
            get
            {
                // Built once from the exchange factory and reused until OnAppChanged or Disconnect
                // clears it.
                if (tableExchanger != null) return tableExchanger;
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                tableExchanger = exchangeFactory.CreateTableExchanger();
                return tableExchanger;
            }
        }

        /// <summary>
        /// Получение доступа к таблице через объект <see cref="TableAccessor"/>
        /// </summary>
        /// <param name="tableName">Имя доступной таблицы</param>
        /// <returns>Объект доступа к таблице</returns>

        [ReflectionAlias("ПолучитьДоступКТаблице")]
        public TableAccessor GetTableAccessor(string tableName)
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Every accessor shares the one cached table exchanger of the current database.
                return new TableAccessor(tableName, TableExchanger);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }

        }

        /// <summary>
        /// Получить версию таблицы
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        [ComVisible(false)]
        public string GetTableVersion(string tableName)
        {
            try
            {
                string result = string.Empty;
                // The accessor is disposed when the block ends; a null accessor leaves the result
                // as an empty string.
                using (TableAccessor ta = GetTableAccessor(tableName))
                {
                    if ((ta) != null)
                    {
                        result = ta.GetVersion();
                    }
                }
                return result;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #region COM

        /// <summary>
        /// Быстрый вариант выгрузки таблиц для COM - метод инициализации выгрузки.
        /// </summary>
        /// <param name="schema">типизированный массив наименований полей</param>
        /// <param name="tableName">Имя выгружаемой таблицы</param>
        /// <param name="overwrite">Режим перезаписи существующей таблицы</param>
        [ComVisible(false)]
        public void BeginUploadTableArr(string[] schema, string tableName, bool overwrite)
        {
            // Bulk table upload through StorageProvider: BeginUploadTableArr, then
            // AddRowToUploadTableArr per row, then EndUploadTableArr; these calls are not logged
            // here.
            StorageProvider.BeginUploadTableArr(schema, tableName, overwrite);
        }
        /// <summary>
        /// Быстрый вариант выгрузки таблиц - метод для добавления строки в режим буфера запросов.
        /// </summary>
        /// <param name="values">Массив строку для добавления</param>
        [ComVisible(false)]
        public void AddRowToUploadTableArr(object[] values)
        {
            // Each array is one row, with values in the schema order given at the start.
            StorageProvider.AddRowToUploadTableArr(values);
        }
        /// <summary>
        /// Быстрый вариант выгрузки таблиц - метод отсылки запросов на сервер
        /// </summary>
        /// <returns>True - в случае успешного выполнения.</returns>
        [ComVisible(false)]
        public bool EndUploadTableArr()
        {
            // Returns the provider's success flag for sending the buffered rows.
            return StorageProvider.EndUploadTableArr();
        }
        #endregion

        #endregion
        #region cells


        #region Cell
        /// <summary>
        /// Возвращает экземпляр объекта для работы с Ячейками
        /// </summary>
        internal ICellExchanger CellExchanger
        {
            get
            {
                // Created once per selected database; OnAppChanged resets it to null.
                if (cellExchanger != null) return cellExchanger;
                // Without a factory there is no selected database, so the no-database message is
                // thrown.
                if (exchangeFactory == null) throw new Exception(NO_EXCHANGE_HELPER);
                cellExchanger = exchangeFactory.CreateCellExchanger();
                return cellExchanger;
            }
        }

        /// <summary>
        /// Возвращает ячейки склада
        /// </summary>
        /// <param name="strWarehouseId">ИД склада</param>
        /// <returns>Набор строк с данными</returns>
        [ReflectionAlias("ПолучитьЯчейки")]
        [Obsolete("GetCells is deprecated, please use GetCEllsAccessor instead.")]
        public CellCollection GetCells(string strWarehouseId)
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Returns the cells for the warehouse id from the shared cell exchanger.
                return CellExchanger.GetCells(strWarehouseId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Возвращает объект доступа к ячейкам
        /// </summary>
        /// <param name="strWarehouseId">ИД склада который надо открыть</param>
        /// <returns>Объект доступа к ячейкам склада</returns>
        [ReflectionAlias("ПолучитьДоступКЯчейкам")]
        public CellsAccessor GetCellsAccesor(string strWarehouseId)
        {
            // Delegates with no extra where condition.
            return GetCellsAccesor(strWarehouseId, null);
        }
       /// <summary>
       /// Открывает объект доступа к ячейкам для указанного склада
       /// </summary>
       /// <param name="strWarehouseId"></param>
       /// <param name="whereQuery"></param>
       /// <returns></returns>
        [ComVisible(false)]
        public CellsAccessor GetCellsAccesor(string strWarehouseId, string whereQuery)
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // The accessor receives the shared cell exchanger and the optional where
                // condition.
                return new CellsAccessor(strWarehouseId, CellExchanger, whereQuery);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Начинает выгрузку ячеек.
        /// </summary>
        /// <param name="warehouseId">Склад ячеек</param>
        /// <param name="overwrite">Перезаписывать существующие?</param>
        [ReflectionAlias("НачатьВыгрузкуЯчеек")]
        public void BeginUploadCells(string warehouseId, bool overwrite)
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Opens a cell upload for one warehouse; UploadCells may follow any number of
                // times, then EndUploadCells or ResetUploadCells.
                CellExchanger.BeginUploadCells(warehouseId, overwrite);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Процедура закачки ячеек
        /// </summary>
        /// <param name="cellsCollection"></param>
        [ReflectionAlias("ДобавитьВВыгрузкуЯчеек")]
        public void UploadCells(CellCollection cellsCollection)
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Adds one batch to the cell upload that is open on the shared cell exchanger.
                CellExchanger.UploadCells(cellsCollection);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Завершает процесс выгрузки ячеек
        /// </summary>
        [ReflectionAlias("ЗавершитьВыгрузкуЯчеек")]
        public void EndUploadCells()
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Completes the upload started by BeginUploadCells.
                CellExchanger.EndUploadCells();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Прерывает выгрузку ячеек
        /// </summary>
        [ReflectionAlias("ПрерватьВыгрузкуЯчеек")]
        public void ResetUploadCells()
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Abandons the upload started by BeginUploadCells.
                CellExchanger.ResetUploadCells();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Быстрый вариант выгрузки ячеек для COM - метод инициализации выгрузки.
        /// </summary>
        /// <param name="schema">типизированный массив наименований полей</param>
        /// <param name="overwrite">Режим перезаписи существующей таблицы</param>
        [ComVisible(false)]
        public void BeginUploadCellsArr(string[] schema, bool overwrite)
        {
            // Bulk cell upload through StorageProvider: BeginUploadCellsArr, then
            // AddCellToUploadArr per cell, then EndUploadCellsArr.
            StorageProvider.BeginUploadCellsArr(schema,  overwrite);
        }
        /// <summary>
        /// Быстрый вариант выгрузки ячеек - метод для добавления строки в режим буфера запросов.
        /// </summary>
        /// <param name="values">Массив строку для добавления</param>
        [ComVisible(false)]
        public void AddCellToUploadArr(object[] values)
        {
            // Each array holds one cell's values, in the schema order given at the start.
            StorageProvider.AddCellToUploadArr(values);
        }
        /// <summary>
        /// Быстрый вариант выгрузки ячеек - метод отсылки запросов на сервер
        /// </summary>
        /// <returns>True - в случае успешного выполнения.</returns>
        [ComVisible(false)]
        public bool EndUploadCellsArr()
        {
            // Returns the provider's success flag for the buffered cells.
            return StorageProvider.EndUploadCellsArr();
        }
        #endregion
        #endregion
        /// <summary>
        /// Получение версии настроек для обновления устройств
        /// </summary>
        /// <returns>Версия окружения</returns>
        [ComVisible(false)]
        public long GetEnvironmentVersion()
        {
            // Reads the Version of the environment update info; with no selected database the
            // inner call logs and throws.
            return GetEnvironmentUpdateInfo().Version;
        }
        #region Base
        /// <summary>
        /// Выгружает всю базу
        /// </summary>
        [ReflectionAlias("ВыгрузитьБазу")]
        public void UploadBase()
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // The exchanger performs the whole-database upload in whatever exchange mode is
                // current.
                exchangeHelper.UploadBase();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Выгружает только лицензии
        /// </summary>
        [ReflectionAlias("ВыгрузитьЛицензии")]
        public void UploadLicenses()
        {
            try
            {
                if (exchangeHelper == null) throw new Exception(NO_EXCHANGE_HELPER);
                // Only the licences go through this exchanger call.
                exchangeHelper.UploadLicenses();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion
        /// <summary>
        /// Возвращает объект в котором хранятся глобальные переменные ZalvaVik
        /// </summary>
        /// <returns></returns>
        [ReflectionAlias("ПолучитьГлобальныеПеременные")]
        public GlobalVars GetGlobalVars()
        {
            try
            {
                CheckCommonInitialization();
                // The global variables come from the exchanger of the current mode.
                return exchangeHelper.GetGlobalVars();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Устанавливает глобальные переменные
        /// </summary>
        /// <param name="globalVars"></param>
        [ReflectionAlias("УстановитьГлобальныеПеременные")]
        public void SetGlobalVars(GlobalVars globalVars)
        {
            try
            {
                CheckCommonInitialization();
                // The object is handed to the exchanger as given.
                exchangeHelper.SetGlobalVars(globalVars);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #region AppManagement

#region mdsConnection
        /// <summary>
        /// Идентификатор или строка подключения текущей базы ZalvaVik
        /// </summary>
        [ReflectionAlias("ИдПодключеннойБазы")]
        public string CurrentAppId
        {
            get
            {
                // Returns the raw id or connection string given to the last successful selection,
                // or "" when nothing is selected.
                return this.currentAppId;
            }
        }

        /// <summary>
        /// Настройки текущей базы ZalvaVik
        /// </summary>
        [ReflectionAlias("НастройкиТекущейБазы")]
        public AppInstanceSettings CurrentAppSettings
        {
            get
            {
                // Returns the cached settings without any check; GetCurrentAppSettings is the
                // checked version.
                return this.currentAppSettings;
            }
        }
        /// <summary>
        /// Функция возвращает массив имеющихся в системе баз ZalvaVik
        /// </summary>
        /// <returns>Массив имеющихся баз</returns>
        [ReflectionAlias("ПолучитьСписокБаз")]
        public AppInstanceCollection GetAppsList(string appIdfilter)
        {
            try
            {
                // An empty filter lists every registered database, with true passed as the
                // manager's flag.
                if (string.IsNullOrEmpty(appIdfilter)) return this.appsManager.GetAppInstances(true);
                // A non-empty filter is split on '|', so "a|b" asks for the two databases "a" and
                // "b".
                string[] filterArr = appIdfilter.Split('|');
                return this.appsManager.GetAppInstances(filterArr);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        /// <summary>
        /// Функция возвращает ссылку на информацию о базе ZalvaVik по заданному идентификатору
        /// </summary>
        /// <param name="id">Идентификатор базы</param>
        [ReflectionAlias("ПолучитьБазуСМАРТСПоИД")]
        public AppInstance GetAppById(string id)
        {
            try
            {
                // Looks up by id first and falls back to treating the text as a connection string;
                // if both fail, it throws with the text it was given.
                AppInstance app = this.appsManager.FindById(id);
                if (app == null) app = this.appsManager.FindByConnectionString(id, true);
                if (app == null) throw new Exception(string.Format(TR.Translate("AZ6qug-140", "The ZalvaVik database with the specified Id '{0}' was not found."), id));
                return app;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Функция возвращает информацию о базе ZalvaVik по строке подключения
        /// </summary>
        [ReflectionAlias("ПолучитьБазуСМАРТСПоСтрокеПодключения")]
        public AppInstance GetAppByConnectionString(string conString)
        {
            try
            {
                // Unlike GetAppById, a miss returns null here and the lookup passes false as its
                // second flag.
                AppInstance app = this.appsManager.FindByConnectionString(conString, false);               
                return app;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает описательную часть текущей установленной базы
        /// </summary>
        [ReflectionAlias("ПолучитьТекущуюБазуСМАРТС")]
        public AppInstance GetCurrentApp()
        {
            try
            {
                // Returns null rather than throwing when no database is selected.
                if (string.IsNullOrEmpty(this.currentAppId)) return null;
                // Resolves afresh on every call, first by id, then by connection string, because
                // currentAppId may hold either.
                AppInstance currentApp = this.appsManager.FindById(this.currentAppId);
                if (currentApp == null) currentApp = this.appsManager.FindByConnectionString(this.currentAppId, true);
                return currentApp;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает установки текущей установленной базы ZalvaVik
        /// </summary>
        /// <returns>Информация об установках базы ZalvaVik</returns>
        [ReflectionAlias("ПолучитьНастройкиТекущейБазыСМАРТС")]
        public AppInstanceSettings GetCurrentAppSettings()
        {
            try
            {
                // Throws when no database is selected, or when the selected one has no settings
                // loaded.
                if (string.IsNullOrEmpty(this.currentAppId)) throw new Exception(NO_CURRENT_DATABASE);
                if (currentAppSettings == null) throw new Exception(TR.Translate("AZ6qtQ-139", "The current database settings are not available."));

                return this.currentAppSettings;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Сохранение установок текущей базы ZalvaVik
        /// </summary>
        /// <param name="settings">Сохраняемые установки</param>
        [ReflectionAlias("СохранитьНастройкиТекущейБазыСМАРТС")]
        public void SaveCurrentAppSettings(AppInstanceSettings settings)
        {
            try
            {
                // The database must still be registered; it is resolved the same way GetCurrentApp
                // does, and an unknown one throws with the stored id.
                if (string.IsNullOrEmpty(this.currentAppId)) throw new Exception(NO_CURRENT_DATABASE);
                AppInstance currentApp = this.appsManager.FindById(this.currentAppId);
                if (currentApp == null) currentApp = this.appsManager.FindByConnectionString(this.currentAppId, true);
                if (currentApp == null) throw new Exception(string.Format(CURRENT_DATABASE_NOT_EXISTS, currentAppId));

                // The new settings are stored before OnAppChanged, so the exchange factory is
                // chosen from the new mode. A null settings object clears them, leaves no
                // exchanger and saves nothing.
                currentAppSettings = settings;
                OnAppChanged(currentApp);
                // Settings are written to the database's storage only after the exchangers have
                // been rebuilt.
                if (this.currentAppSettings != null) currentApp.SaveSettings(settings);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Функция устанавливает текущую базу ZalvaVik по идентификатору или строке подключения
        /// </summary>
        /// <param name="appIdOrConString">Идентификатор базы или строка подключения</param>
        /// <returns>Описательная ссылка выбранной базы</returns>
        [ReflectionAlias("УстановитьПодключениеСБазойСМАРТС")]
        public AppInstance SelectCurrentApp(string appIdOrConString)
        {
            // The public selection always attempts authentication; SelectCurrentAppWithoutAuth is
            // the variant that skips it.
            return SelectCurrentApp(appIdOrConString, true);
        }
        /// <summary>
        /// Функция устанавливает текущую базу ZalvaVik без авторизации
        /// </summary>
        /// <param name="appIdOrConString">Идентификатор базы или строка подключения</param>
        /// <returns>Описательная ссылка выбранной базы</returns>
        [ReflectionAlias("УстановитьТекущуюБазуСМАРТСБезАвт")]
        public AppInstance SelectCurrentAppWithoutAuth(string appIdOrConString)
        {
            // Skips Logout and the login form; credentials embedded in a server connection string
            // are still applied.
            return SelectCurrentApp(appIdOrConString, false);
        }

        /// <summary>
        /// Resolves the text as a database id first, then as a connection string. Settings are
        /// loaded before OnAppChanged builds the exchangers, and authentication runs only after
        /// that.
        /// </summary>
        protected AppInstance SelectCurrentApp(string appIdOrConString, bool withAuth)
        {
            try
            {
                // An empty id or connection string is rejected before any lookup.
                if (string.IsNullOrEmpty(appIdOrConString)) throw new ArgumentException(EMPTY_APPID_CODE, "appIdOrConString");

                AppInstance currentApp = null;
                // A plain id match never parses a URI, so credentials can only come from a
                // connection string.
                currentApp = this.appsManager.FindById(appIdOrConString);
                Uri dataUri = null;
                if (currentApp == null)
                {
                    // The second lookup treats the same text as a connection string; an unknown
                    // one throws.
                    currentApp = this.appsManager.FindByConnectionString(appIdOrConString, true);
                    if (currentApp == null) throw new Exception(string.Format(CURRENT_DATABASE_NOT_EXISTS, appIdOrConString));
                    // For server-mode databases the connection string is parsed as a URI so that
                    // user info before '@' can supply the login.
                    if (currentApp.CacheSettings.ServerMode)
                    {
                        try
                        {
                            dataUri = new Uri(appIdOrConString);
                        }
                        catch (Exception exp)
                        {
                            // A server connection string that is not a valid URI is logged and the
                            // selection fails.
                            Log.Write(string.Format(TR.Translate("AZ6qsw-138", "Invalid connection string '{0}'"), appIdOrConString), exp);
                            throw;
                        }
                    }
                }

                if (currentApp == null) throw new Exception(string.Format(CURRENT_DATABASE_NOT_EXISTS, appIdOrConString));

                // Settings are read before the id is stored and before OnAppChanged, which chooses
                // the exchange factory from them.
                this.currentAppSettings = currentApp.GetSettings();
                // The original text is stored, not the resolved app Id, so CurrentAppId returns
                // what the caller passed.
                this.currentAppId = appIdOrConString;
                // Rebuilds the factory, exchanger, events manager and singleton for this database.
                OnAppChanged(currentApp);

                // Credentials embedded in the URI are applied without the login form.
                if ((dataUri != null) && (!string.IsNullOrEmpty(dataUri.UserInfo)))
                {
                    // The user info is split on ':'; "u:p" gives login "u" and password "p", while
                    // "u" alone gives login "u" and an empty password.
                    string[] userParts = dataUri.UserInfo.Split(':');
                    string login = userParts.Length > 0 ? userParts[0] : "";
                    string password = userParts.Length > 1 ? userParts[1] : "";

                    SetLoginAndPassword(login, password);
                }
                else
                {
                    // With no embedded credentials and authentication requested, any previous
                    // login is dropped first.
                    if (withAuth)
                    {
                        Logout();
                        
                        // The login form appears only when automatic authentication was enabled at
                        // construction; a failed or cancelled login clears the authentication
                        // again.
                        if (this.tryAutoAutenticate)
                        {
                            bool isAuthed;
                            DoAuthentification(out isAuthed);
                            if (!isAuthed) Logout();
                        } 
                    }
                }

                // Writes system information into this database's own log folder, tagged with its
                // Id.
                string logFile = currentApp.Folders.GetMainLogFilePath(FolderInfo.LogFunction.SystemInfo);
               SystemInfo.SaveSystemInfoFromSC(logFile, currentApp.Id);

                return currentApp;
            }
            catch (Exception exp)
            {
                // Any failure clears the selected id and settings, so CurrentAppId and
                // GetCurrentApp report no database, then logs and rethrows.
                this.currentAppId = "";
                this.currentAppSettings = null;
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Does nothing outside server mode, where AuthenticateClient is null.
        /// </summary>
        private void SetLoginAndPassword(string login, string password)
        {
            var authClient = AuthenticateClient;
            if (authClient != null)
            {
                // The data server address of the current database is the address the
                // authentication object is bound to.
                string serverUri = GetCurrentApp().GetSettings().GetDataServerAddress();
                var clientAuth = authClient.ClientAuth;
                // Reuses the existing authentication object when it fits this server, otherwise
                // creates one with a token source factory and this connector as the device id
                // source.
                clientAuth = DefaultClientAuthenticate.CreateAuthIfNeed(clientAuth, serverUri, () => new TokenSource(), this);
                // Credentials are set with false as the third flag.
                clientAuth.SetCredentials(login, password, false);
                // Assigns the object back, because CreateAuthIfNeed may have returned a new one.
                authClient.ClientAuth = clientAuth;
            }
        }

        /// <summary>
        /// Авторизоваться с заранее принятым токеном вместо логина и пароля.
        /// </summary>
        /// <param name="login"></param>
        /// <param name="token"></param>
        [ReflectionAlias("АвторизоватьсяПоТокену")]
        public string LoginByToken(string login, string token)
        {
            try
            {
                // Outside server mode there is no authentication client, and the method returns
                // "".
                var authClient = AuthenticateClient;
                if (authClient != null)
                {
                    string serverUri = GetCurrentApp().GetSettings().GetDataServerAddress();
                    var clientAuth = authClient.ClientAuth;
                    // Builds or reuses the authentication object for the current server address,
                    // as SetLoginAndPassword does.
                    clientAuth = DefaultClientAuthenticate.CreateAuthIfNeed(clientAuth, GetCurrentApp().GetSettings().GetDataServerAddress(), () => new TokenSource(), this);
                    // The token replaces the password for this login.
                    clientAuth.SetToken(login, token);
                    // The auth object is assigned back to the client as in SetLoginAndPassword.
                    authClient.ClientAuth = clientAuth;
                    // A connection check with the token applied; if the server rejects it, the
                    // exception is logged and rethrown instead of the token being returned.
                    this.DataStorage.CheckConnection(string.Empty);
                    // On success the caller gets back the same token it passed in.
                    return token;
                }
                return string.Empty;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Авторизоваться на многопользовательской базе под выбранным пользователем.
        /// </summary>
        /// <param name="login">Имя пользователя</param>
        /// <param name="password">Пароль пользователя</param>
        [ReflectionAlias("АвторизоватьсяПоЛогину")]
        public string Login(string login, string password)
        {
            try
            {
                // Credentials are stored on the client first, so the Authenticate call below runs
                // with them.
                SetLoginAndPassword(login, password);
                if (AuthenticateClient != null)
                {
                    // The server's answer is returned, with null turned into ""; outside server
                    // mode the method returns "" without contacting anything.
                    string result = DataStorage.Authenticate(login, password, null, null, false);
                    return result == null ? "" : result;
                }
                return "";
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Сброс авторизации пользователя
        /// </summary>
        [ReflectionAlias("СброситьАвторизацию")]
        public void Logout()
        {
            try
            {
                if (AuthenticateClient != null)
                {
                    // Clearing ClientAuth drops the stored credentials or token; nothing happens
                    // outside server mode.
                    AuthenticateClient.ClientAuth = null;
                }
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        [ComVisible(false)]
        private string DoAuthentification(out bool isAuthed)
        {
            // The login form is built from the current database folder.
            AppInstance currentApp = GetCurrentApp();

            Alnotor.Warehouse.Com.Security.UserAuthFileForm authForm = new Alnotor.Warehouse.Com.Security.UserAuthFileForm(currentApp.Folder);

            // Authentication requires the DatabaseManager role; the true flag is passed on to the
            // form.
            isAuthed = authForm.Authenticate(this, RoleUserGroup.DatabaseManager, true);

            // Returns the trimmed login on success and "" otherwise; SelectCurrentApp reads only
            // isAuthed.
            return isAuthed && !string.IsNullOrEmpty(authForm.CurrentLogin) ? authForm.CurrentLogin.Trim() : string.Empty;
        }
        #endregion mdsConnection

        /// <summary>
        /// Отключение от базы ZalvaVik
        /// </summary>
        [ReflectionAlias("ОтключитьсяОтБазыСМАРТС")]
        public void Disconnect()
        {
            // Forgets the selected database and its exchangers.
            this.currentAppId = "";
            this.currentAppSettings = null;
            this.exchangeFactory = null;
            this.exchangeHelper = null;
            this.tableExchanger = null;
            // Clearing the singleton means the next Instance read builds a fresh, unconnected
            // connector.
            StorageConnector.Instance = null;
            // The cached environment belongs to the old database, so it is cleared too.
            Alnotor.Warehouse.Environment.Instance = null;
        }
        #endregion



        /// <summary>
        /// Описание выбранного режима обмена данными
        /// </summary>
        public string ModeFactoryInfo
        {
            // Human-readable name of the exchange mode chosen by the last OnAppChanged; it keeps
            // its previous text when that call stopped early because the settings were null.
            get { return modeFactoryInfo; }
        }


        /// <summary>
        /// Starts empty until a database with settings has been selected.
        /// </summary>
        private string modeFactoryInfo = "";
        /// <summary>
        /// Обработчик события изменения текущей базы СМАРТС
        /// </summary>
        /// <param name="currentApp"></param>
        private void OnAppChanged(AppInstance currentApp)
        {
            // Everything built for the previous database is dropped first, so no call can reach
            // the old database through a cached exchanger.
            exchangeFactory = null;
            exchangeHelper = null;
            tableExchanger = null;
            cellExchanger = null;
            // Reading Instance may create a default connector; when its selected id differs from
            // the new database's Id, the singleton and the environment cache are cleared.
            StorageConnector sc = Instance;
            if (sc == null || sc.CurrentAppId != currentApp.Id)
            {
                Instance = null;
                Alnotor.Warehouse.Environment.Instance = null;
            }
            // Connectors registered for the old database are detached before a new, empty events
            // manager replaces it.
            if (eventsManager != null) eventsManager.ClearConnections();
            eventsManager = new ServerEventsStrategyBase();
            // The host's database, which the events' application match (and the model's caches) read.
            Main.AppInstance = currentApp;

            // Without settings no exchange factory is chosen, so the connector stays without an
            // exchanger.
            if (currentAppSettings == null) return;

            // подготовка работы с сервером
            if (currentAppSettings.Mode == AppInstanceMode.DataServer)
            {
                // Data server mode always uses the server factory, even in control-panel mode.
                exchangeFactory = new ServerExchangeFactory(currentApp, this);
                modeFactoryInfo = TR.Translate("AZ6qrg-137", "Work with server");
            }
            else if (currentAppSettings.Mode == AppInstanceMode.Folder || IsControlPanel)
            {
                //подготовка обмена через техническое окружение
                exchangeFactory = new FolderExchangeFactory(currentApp, this);
                // Folder databases, and any non-server database opened by the control panel, use
                // folder exchange.
                modeFactoryInfo = TR.Translate("AZ6qrQ-136", "Forced work with a folder");
                // The control panel works on the database's main data folder directly.
                if (IsControlPanel) this.ExchangeFolder = currentApp.Folders.MainDataFolder;
            }
            else if (currentAppSettings.Mode == AppInstanceMode.Device)
            {
                // Device mode priority: forced device mode, then a forced folder, then a remote
                // desktop session, which falls back to folder exchange, and otherwise the device.
                if (currentAppSettings.GetForcedDeviceMode())
                {
                    exchangeFactory = new DeviceExchangeFactory(currentApp, this);
                    // Forced device mode uses device exchange even inside a remote desktop
                    // session.
                    modeFactoryInfo = TR.Translate("AZ6qrA-135", "Forced to work with device");
                }
                else
                {
                    string forcedFolder = currentAppSettings.GetForcedFolderMode();
                    if (! string.IsNullOrEmpty(forcedFolder))
                    {
                        exchangeFactory = new FolderExchangeFactory(currentApp, this);
                        // A non-empty forced folder setting switches device mode to folder
                        // exchange; the text names that folder.
                        modeFactoryInfo = string.Format(TR.Translate("AZ6qrA-134", "Forced work with the '{0}'folder"), forcedFolder);                        
                    }
                    else if (Win.Utils.IsRDPSession())
                    {
                        exchangeFactory = new FolderExchangeFactory(currentApp, this);
                        // Inside a remote desktop session the device is not used, and folder
                        // exchange is chosen instead.
                        modeFactoryInfo = TR.Translate("AZ6qqw-133", "RDP session: working with a folder");
                    }
                    else
                    {
                        exchangeFactory = new DeviceExchangeFactory(currentApp, this);
                        // Default for device mode: direct exchange with the device.
                        modeFactoryInfo = TR.Translate("AZ6qqQ-132", "Working with device");
                    }
                }
            }
            if (this.DataStorage != null)
                DataStorage.SetInternalDataStorageInstance(null);
            // The cached server client is dropped so the DataStorage property fetches the new
            // database's client on next access.
            dataStorage = null;

            // The common exchanger that the public methods check and forward to is created from
            // the chosen factory.
            exchangeHelper = exchangeFactory.CreateCommonExchanger();
            // This connector becomes the process-wide Instance for the selected database.
            Instance = this;
            // Document connectors from the database folder are loaded only for folder and device
            // modes, and not in the control panel.
            if (CurrentAppSettings.Mode != AppInstanceMode.DataServer && (!IsControlPanel)) FillDocumentConnectors();
        }

        private void FillDocumentConnectors()
        {
            // Add-ins live in the Desktop\Connectors\bin folder below the database folder.
            string dir = Path.Combine(GetCurrentApp().Folder, DocumentConnectorsFolder);
            // Loading the DLLs first adds their types to this serializer and to the shared add-in
            // list, before the events book is read.
            Type[] documentConnectorTypes = LoadConnectorAddinsForFolder(dir);
            // The events book comes from the exchanger; it is read again below when taking its
            // connector list.
            ServerEvents serverEventsBook = exchangeHelper.GetServerEventsBook();
            // Each link of the chain is checked, because a database may have no events book, no
            // connectivity manager or no connector list.
            if (serverEventsBook != null && serverEventsBook.ConnectivityManager != null &&
                serverEventsBook.ConnectivityManager.Connectors != null && eventsManager != null)
            {
                ConnectorCollection connectors = exchangeHelper.GetServerEventsBook().ConnectivityManager.Connectors;
                foreach (Alnotor.Connectivity.IConnectivityBase c in connectors)
                {
                    // Only ordered connectors are registered with the events manager, in the
                    // book's order, and each one is initialised right after it is added.
                    if (c != null && c is OrderedConnector)
                    {
                        OrderedConnector cc = c as OrderedConnector;
                        eventsManager.AddConnector(cc);
                        cc.Initialize();
                    }
                }
            }
        }
        /// <summary>
        /// Проверяет, нужна ли аутентификация для работы с с этим компонентом.
        /// </summary>
        /// <returns>Нуждается ли в аутентификации или нет.</returns>
        public bool NeedAuthenticate()
        {
            try
            {

                // A successful connection check means no login is needed and the method returns
                // false.
                this.DataStorage.CheckConnection(string.Empty);
                return false;
            }
            catch (System.Net.WebException exp)
            {
                // When the server cannot be reached or the request was cancelled, the method
                // returns false, because there is no answer saying a login is required.
                if (exp.Status == System.Net.WebExceptionStatus.ConnectFailure || exp.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    return false;
                System.Net.HttpWebResponse res = exp.Response as System.Net.HttpWebResponse;
                if (res != null)
                {
                    // Only an HTTP 401 reply returns true; every other web error is rethrown.
                    if (res.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        return true;
                    }
                }
                throw;
            }
            catch (Exception)
            {

                // Errors that are not web errors are rethrown unchanged and are not logged here.
                throw;
            }
        }
        /// <summary>
        /// Возвращает имя владельца из реестра.
        /// Если значение в реестре отсутствует, возвращается имя текущего пользователя операционной системы.
        /// </summary>
        /// <returns>Имя владельца или пользователя операционной системы.</returns>
        private string GetOwnerUserName()
        {
            string res = null;
            try
            {
                // Reads the CompanyName value from the vendor key in the 64-bit view first and
                // then from the 32-bit view under Wow6432Node; registry errors are ignored.
                res = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Alnotor Soft", "CompanyName", "") as string;
                if (string.IsNullOrEmpty(res))
                    res = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Alnotor Soft", "CompanyName", "") as string;
            }
            catch { }
            // Falls back to the Windows user name when neither registry value holds text.
            if (string.IsNullOrEmpty(res)) res = System.Environment.UserName;
            return res;
        }


        private void LoadConnectorAddins()
        {
            // CodeBase is a URI, so it is converted to a local path before the folder name is
            // taken.
            string strPath = this.GetType().Assembly.CodeBase;
            Uri pth = new Uri(strPath);
            strPath = pth.LocalPath;
            strPath = Path.GetDirectoryName(strPath);

           // First source: the AddIns folder beside this assembly.
           string dir = Path.Combine(strPath, "AddIns");
            LoadConnectorAddinsForFolder(dir);

            try
            {
                // Second source: the database's Control Panel\Addins folder; errors here,
                // including when no database is selected, are ignored.
                AppInstance ai = GetCurrentApp();
                if (ai != null)
                {
                    dir = Path.Combine(ai.Folder, "Control Panel\\Addins");
                    LoadConnectorAddinsForFolder(dir);
                }
            }
            catch
            {
            }
        }

        private Type[] LoadConnectorAddinsForFolder(string addinsFolder)
        {
            List<Type> connectorAddins = new List<Type>();
            // A missing folder yields an empty array, not an error.
            if (Directory.Exists(addinsFolder))
            {
                foreach (string file in Directory.GetFiles(addinsFolder, "*.dll"))
                {
                    try
                    {
                        // Each DLL is loaded from its exact path and added to this serializer and
                        // to the shared list, so connectors created later also know its types.
                        Assembly addinAssembly = Assembly.LoadFile(file);
                        ((XmlSerializerBase)serializer).TypeProvider.AddAssembly(addinAssembly);
                        ExtensionAssemblies.Add(addinAssembly);
                        // GetTypes can fail on a DLL whose dependencies are missing; each file has
                        // its own try/catch, so one bad file is logged and the rest still load.
                        Type[] types = addinAssembly.GetTypes();
                        foreach (Type type in types)
                        {
                            // Types assignable to IConnector count as connector add-ins, and their
                            // namespace is added once to the namespaces tried for short type
                            // names.
                            if (typeof(IConnector).IsAssignableFrom(type))
                            {
                                if (!SerializationContext.TryOutNamespaces.Contains(type.Namespace))
                                    SerializationContext.TryOutNamespaces.Add(type.Namespace);
                                connectorAddins.Add(type);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        Log.Write(TR.Translate("AZ6reg-191", "Error loading the library ") + file, exp);
                    }
                }
            }

            // Returns every connector type found in the folder.
            return connectorAddins.ToArray();
        }

        private string GetProgId(Type type)
        {
            Type progIdAttType = typeof(ProgIdAttribute);
            object[] attrs = type.GetCustomAttributes(progIdAttType, false);
            // Only a ProgId attribute declared on the type itself counts, since inheritance is not
            // searched; without one the result is null.
            if (attrs == null || attrs.Length == 0) return null;

            ProgIdAttribute pid = attrs[0] as ProgIdAttribute;
            return pid.Value;
        }

        #region UpgradeConnector

        /// <summary>
        /// Обновление всех продуктов на сервере
        /// </summary>
        public void UpdateAll()
        {
            try
            {
                // Server mode only: the server client performs the update of all products.
                CheckServerInitialization();

                DataStorage.UpdateAll();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Проверяет подключение к базе данных
        /// </summary>
        /// <returns>Возвращает результат проверки соединения</returns>
        public bool CheckConnection()
        {
            try
            {
                // A missing database still throws and is logged.
                CheckCommonInitialization();

                // Any error from the connection test itself becomes false rather than an
                // exception.
                try
                {
                    return this.exchangeHelper.CheckConnection();
                }
                catch
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        public Picture CreatePicture(string path)
        {
            // Builds a Picture for the given path; the Picture constructor decides what it does
            // with that path.
            return new Picture(path);
        }

        #endregion

        #region Специфичское для мобильного носимого терминала

        /// <summary>
        /// Вернуть информацию о сервер сессии по ее идентификатору
        /// </summary>
        /// <param name="sessionId">ид сервер сессии</param>
        /// <returns>Информация о сессии сервера</returns>
        public ServerSession GetServerSession(string sessionId)
        {
            try
            {
                // Server mode only, since the session text comes from the server client.
                CheckServerInitialization();
                string sessText = DataStorage.GetServerSession(sessionId);
                // An empty or null reply means no such session and yields null.
                if (sessText == "" || sessText == null) return null;
                // The reply is deserialized, and a result that is not a ServerSession also yields
                // null.
                return LoadObjectFromString(sessText) as ServerSession;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        #region Reflection


        [ComVisible(false)]
        public StringCollection GetComponentNames()
        {
            try
            {
                // Includes non-public types of this assembly as well.
                Type[] allTypes = this.GetType().Assembly.GetTypes();
                StringCollection types = new StringCollection();
                foreach (Type type in allTypes)
                {
                    // Only business objects and business object collections that carry a non-empty
                    // ProgId are listed.
                    if (!typeof(BusinessObject).IsAssignableFrom(type) && !typeof(BusinessObjectCollection).IsAssignableFrom(type))
                    {
                        continue;
                    }
                    string progId = GetProgId(type);
                    if (progId == null || progId == string.Empty)
                    {
                        continue;
                    }
                    types.Add(progId);
                }
                return types;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #endregion

        #region Коннекторы

        /// <summary>
        /// Получает состояние коннектора по ид коннектора
        /// </summary>
        /// <param name="connectorId">ид коннектора</param>
        /// <returns>Состояние коннектора</returns>
        public ConnectorState GetConnectorState(string connectorId)
        {
            try
            {
                CheckCommonInitialization();
                // The connector state comes through the exchanger, so every exchange mode can
                // answer.
                return exchangeHelper.GetConnectorState(connectorId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Переводит коннектор в состояние ConnectorState.Initialized
        /// </summary>
        /// <param name="connectorId">ид коннектора</param>
        public void InitializeConnector(string connectorId)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the server client changes the connector's state.
                DataStorage.InitializeConnector(connectorId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Переводит коннектор в состояние ConnectorState.Uninitialized
        /// </summary>
        /// <param name="connectorId">ид коннектора</param>
        public void DeinitializeConnector(string connectorId)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only, like the other connector state changes.
                DataStorage.DeinitializeConnector(connectorId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Переводит коннектор в состояние ConnectorState.Enabled
        /// Коннектор в рабочем состоянии
        /// </summary>
        /// <param name="connectorId">ид коннектора</param>
        public void EnableConnector(string connectorId)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only; the id is passed as given.
                DataStorage.EnableConnector(connectorId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Добавляет коннектор.
        /// </summary>
        /// <param name="connector"></param>
        public void AddConnector(IConnectivityBase connector)
        {
            try
            {
                CheckServerInitialization();
                // The connector object is serialized to XML with this connector's serializer and
                // sent with true as the second argument.
                string connXml = ToXml(connector);
                DataStorage.AddConnector(connXml, true);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Переводит коннектор в состояние ConnectorState.Disabled
        /// </summary>
        /// <param name="connectorId">ид коннектора</param>
        public void DisableConnector(string connectorId)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only; the id is passed as given.
                DataStorage.DisableConnector(connectorId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        #endregion

        #region Environment

        /// <summary>
        /// Задает окружение, пользователей и группы пользователей для текущей базы.
        /// </summary>
        /// <param name="environment">Окружение</param>
        public void SetEnvironment(Environment environment)
        {
            try
            {
                CheckCommonInitialization();
                // Users and groups are written through their own setters before the environment
                // itself. Those setters log their own errors, so a failure is logged there and
                // again here.
                if (environment.users != null && environment.groups != null)
                    SetUsersAndGroups(environment.users, environment.groups);
                else if (environment.users != null)
                    SetUsers(environment.users);
                else if (environment.groups != null)
                    SetUserGroups(environment.groups);

                // The whole environment object is then handed to the exchanger.
                exchangeHelper.SetEnvironment(environment);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает загруженную версию настроек
        /// </summary>
        /// <returns>Объект окружения</returns>
        public Environment GetEnvironment()
        {
            try
            {
                CheckCommonInitialization();
                Environment environment = exchangeHelper.GetEnvironment();
                // The fetched environment, even null, becomes the process-wide
                // Environment.Instance, and a non-null one gets this connector back as its
                // reference.
                Environment.Instance = environment;
                if (environment != null) environment.intSetStorageConnector(this);
                return environment;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает окружение.
        /// В случае появления какой либо ошибки или отсутствия окружения возвращает null.
        /// </summary>
        /// <returns>Окружение в случае ошибки-null.</returns>

        [ComVisible(false)]
        internal Environment intGetEnvironmentSafe()
        {
            try
            {
                // Returns null instead of throwing when no database is selected; other errors are
                // logged and also return null.
                if (exchangeHelper == null) return null;
                Environment environment = exchangeHelper.GetEnvironment();
                Environment.Instance = environment;
                if (environment != null) environment.intSetStorageConnector(this);
                return environment;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
               return null;
            }
        }
        /// <summary>
        /// Получит информацию об обновлениях окружения
        /// </summary>
        /// <returns></returns>
        public EnvironmentUpdateInfo GetEnvironmentUpdateInfo()
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger of the current mode supplies the update info;
                // GetEnvironmentVersion reads its Version.
                return exchangeHelper.GetEnvironmentUpdateInfo();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задаёт тип документа
        /// </summary>
        /// <param name="docType">Тип документа</param>
        /// <param name="sourceDocTypeName">Имя исходного типа документа</param>
        [ComVisible(false)]
        public void SetDocumentType(DocumentType docType, string sourceDocTypeName)
        {
            try
            {
                CheckCommonInitialization();
                // The source name is passed with the new document type, so the exchanger can match
                // it to an existing type.
                exchangeHelper.SetDocumentType(docType, sourceDocTypeName);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задаёт схему продуктов.
        /// </summary>
        /// <param name="productSchema">Схема продуктов</param>
        [ComVisible(false)]
        public void SetProductSchema(ProductSchema productSchema)
        {
            try
            {
                CheckCommonInitialization();
                // The product schema is stored through the exchanger of the current mode.
                exchangeHelper.SetProductSchema(productSchema);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        /// <summary>
        /// Задаёт операцию
        /// </summary>
        /// <param name="operation">Операция</param>
        /// <param name="sourceOperationName">Имя исходной операции</param>
        [ComVisible(false)]
        public void SetOperation(Operation operation, string sourceOperationName)
        {
            try
            {
                CheckCommonInitialization();
                // The source name is passed with the operation, so the exchanger can match it to
                // an existing operation.
                exchangeHelper.SetOperation(operation, sourceOperationName);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает настройки авторизации текущей базы
        /// </summary>
        /// <returns>Настройки авторизации</returns>
        [ComVisible(false)]
        public Authorization GetAuthorization()
        {
            try
            {
                CheckCommonInitialization();
                // Returns whatever the exchanger holds, which may be null when nothing is stored
                // yet.
                return exchangeHelper.GetAuthorization();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        [ComVisible(false)]
        public void SetAuthorization(Authorization authorization)
        {
            try
            {
                CheckCommonInitialization();
                // The authorization object is stored as given.
                exchangeHelper.SetAuthorization(authorization);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задает пользователей для текущий базы.
        /// </summary>
        /// <param name="users">Массив пользователей</param>
        public void SetUsers(UserCollection users)
        {
            try
            {
                CheckCommonInitialization();
                // Users are validated before anything is changed, so a user without a name or
                // password leaves the stored users untouched.
                CheckUsers(users);

                // When nothing is stored yet, a new authorization object is used.
                Authorization am = exchangeHelper.GetAuthorization();
                if (am == null) am = new Authorization();
                // Refills the static Authorization.Users list from the given users, then stores
                // the authorization object.
                Authorization.Users.Clear();
                foreach (User user in users) Authorization.Users.Add(user);
                exchangeHelper.SetAuthorization(am);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает набор всех пользователей заданных в текущий базе.
        /// </summary>
        /// <returns>A user collection.</returns>
        public UserCollection GetUsers()
        {
            try
            {
                CheckCommonInitialization();
                Authorization am = exchangeHelper.GetAuthorization();
                // Returns null when the exchanger holds no authorization; otherwise it returns the
                // static Authorization.Users list.
                if (am == null) return null;

                return Authorization.Users;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задает группы пользователей для текущий базы.
        /// </summary>
        /// <param name="userGroups">Набор групп пользователей</param>
        public void SetUserGroups(UserGroupCollection userGroups)
        {
            try
            {
                CheckCommonInitialization();

                // When nothing is stored yet, a new authorization object is used.
                Authorization am = exchangeHelper.GetAuthorization();
                if (am == null) am = new Authorization();
                // Refills the static Authorization.Groups list from the given groups, then stores
                // the authorization object.
                Authorization.Groups.Clear();
                foreach (UserGroup group in userGroups) Authorization.Groups.Add(group);
                exchangeHelper.SetAuthorization(am);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает набор всех групп пользователей заданных в текущий базе.
        /// </summary>
        /// <returns>Набор групп пользователей</returns>
        public UserGroupCollection GetUserGroups()
        {
            try
            {
                CheckCommonInitialization();
                Authorization am = exchangeHelper.GetAuthorization();
                // Returns null when the exchanger holds no authorization; otherwise it returns the
                // static Authorization.Groups list.
                if (am == null) return null;

                return Authorization.Groups;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задаёт пользователей и группы пользователей для текущей базы.
        /// </summary>
        /// <param name="users">Набор пользователей</param>
        /// <param name="userGroups">Набор групп пользователей</param>
        public void SetUsersAndGroups(UserCollection users, UserGroupCollection userGroups)
        {
            try
            {
                CheckCommonInitialization();
                // The users are checked before either static list is cleared.
                CheckUsers(users);

                // The users and groups (the authorization's static lists) are replaced by the given
                // ones before the authorization is stored; the given ones are copied first, as the
                // designer gives the static lists themselves.
                Authorization am = new Authorization();
                ArrayList givenUsers = new ArrayList(users), givenGroups = new ArrayList(userGroups);
                Authorization.Users.Clear();
                Authorization.Groups.Clear();
                foreach (User user in givenUsers) Authorization.Users.Add(user);
                foreach (UserGroup group in givenGroups) Authorization.Groups.Add(group);
                exchangeHelper.SetAuthorization(am);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задаёт состав складов в рамках ZalvaVik
        /// </summary>
        /// <param name="warehouses">Состав складов</param>
        public void SetWarehouses(WarehouseCollection warehouses)
        {
            try
            {
                CheckCommonInitialization();
                // The warehouse collection is passed to the exchanger as given.
                exchangeHelper.SetWarehouses(warehouses);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Проверяет корректность данных окружения
        /// </summary>
        /// <param name="environment"></param>
        private void CheckEnvironment(Environment environment)
        {
            // Rules: the environment must exist and have an exit password, and each document type
            // needs a name, a display alias and at least one action.
            if (environment == null) throw new Exception(TR.Translate("AZ6rdg-190", "An environment object cannot be empty."));
            if (environment.ExitPassword == null || environment.ExitPassword == "") throw new Exception(TR.Translate("AZ6rdQ-189", "The password to the output of the system can not be empty."));
            foreach (DocumentType doc in environment.DocumentTypes)
            {
                if (doc.Name == "") throw new Exception(TR.Translate("AZ6rcw-188", "The document type must not have an empty name."));
                if (doc.Alias == "") throw new Exception(TR.Translate("AZ6rcw-187", "The document type must not have an empty display name."));
                if (doc.Actions.Count == 0) throw new Exception(string.Format(TR.Translate("AZ6rcg-186", "The number of actions for the '{0}' document type must be greater than zero."), doc.Name));
            }
        }

        /// <summary>
        /// Проверяет массив пользователей на наличие ошибок
        /// </summary>
        /// <param name="users">Массив пользователей</param>
        private void CheckUsers(UserCollection users)
        {
            // Position counter used in the messages, starting at 0, so a third user without a
            // password is reported as index 2.
            int i = 0;

            foreach (User user in users)
            {
                // A user needs a non-empty Name and Password; the first one missing either throws
                // an ArgumentException for "users".
                if (user.Name == null || user.Name.Length == 0)
                    throw new ArgumentException(string.Format(TR.Translate("AZ6rbQ-185", "The user with the index '{0}' does not have a name set."), i), "users");
                if (user.Password == null || user.Password.Length == 0)
                    throw new ArgumentException(string.Format(TR.Translate("AZ6rbA-184", "The user with the index '{0}' does not have a password set."), i), "users");

                i++;
            }
        }
        #endregion

        #region ServerEvents

        /// <summary>
        /// Задёт список событий
        /// </summary>
        /// <param name="book">список событий</param>
        public void SetServerEvents(ServerEvents book)
        {
            try
            {
                CheckCommonInitialization();
                // The events book is stored through the exchanger of the current mode.
                exchangeHelper.SetServerEventsBook(book);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Вернуть список событий
        /// </summary>
        /// <returns>список событий</returns>
        public ServerEvents GetServerEvents()
        {
            try
            {
                CheckCommonInitialization();
                // Connector add-ins are loaded before the book is read, so connector types inside
                // it can be deserialized.
                if (!connectorAddinsInitialized) LoadConnectorAddins();
                ServerEvents ret = exchangeHelper.GetServerEventsBook();
                // The method never returns null; a missing book becomes an empty one.
                if (ret == null) ret = new ServerEvents();
                return ret;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Сохраняет связку типа события и имени метода вызываемого в случае создания такого события
        /// </summary>
        /// <param name="eventName">тип события</param>
        /// <param name="eventCall">свзяываемый метод</param>
        public void SetServerEvent(string eventName, string eventCall)
        {
            try
            {
                // Server mode only: the event-to-method binding is stored on the server.
                CheckServerInitialization();
                DataStorage.SetServerEvent(eventName, eventCall);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #endregion

        #region Product

        /// <summary>
        /// Задает продукты для текущий базы.
        /// </summary>
        /// <param name="products">Продукты</param>
        public void SetProducts(ProductCollection products)
        {

            // A null or empty collection returns at once, even before the initialisation check.
            if (products == null || products.Count == 0) return;
            try
            {
                CheckCommonInitialization();
                // Every product is validated before the upload starts, so one invalid product
                // sends nothing.
                CheckProducts(products);
                // Opens the upload with anyway set to true and no overwriting or full-text data.
                this.exchangeHelper.BeginUploadProducts(true, false, false);
                // специальная разбивка на порции для предотвращения ошибки web сервера
                // по таймауту и нехватке памяти
                if (products.Count <= 1000) exchangeHelper.UploadProducts(products);
                else
                {
                    ProductCollection tempProd = new ProductCollection();
                    foreach (Product product in products)
                    {
                        // Batches of 1000: 2500 products are sent as 1000, 1000 and 500; exactly
                        // 1000 take the single-call branch above.
                        if ((tempProd.Count >= 1000))
                        {
                            exchangeHelper.UploadProducts(tempProd);
                            tempProd = new ProductCollection();
                        }
                        tempProd.Add(product);
                    }
                    // Sends the last, possibly shorter batch.
                    exchangeHelper.UploadProducts(tempProd);
                }
                // Commits the upload; an error in any batch skips this call and is rethrown.
                exchangeHelper.EndUploadProducts();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Способ одиночного сохранения продуктов
        /// </summary>
        /// <param name="product">Обрабатываемый продукт</param>
        public void SetProduct(Product product)
        {
            ProductCollection prodlist = new ProductCollection();
            prodlist.Add(product);
            // A single product goes through the full validated, batched upload.
            SetProducts(prodlist);
        }

        /// <summary>
        /// Отдельно проверяет продукт
        /// </summary>
        /// <param name="product">Обрабатываемый продукт</param>
        private void CheckProduct(Product product)
        {
            // Rules: a non-empty Id and Name, at least one packing, a base packing id that exists
            // among the packings, and, when a quantity policy is set, at least one policy packing,
            // each of which must exist.
            if (product == null) throw new Exception(TR.Translate("AZ6rTA-179", "The product object cannot be empty."));
            if (product.Id == "") throw new Exception(TR.Translate("AZ6rSg-178", "The product must not have an empty Id."));
            if (product.Name == "") throw new Exception(string.Format(TR.Translate("AZ6rWg-183", "Product id = '{0}' must not have an empty name."), product.Id));
            if (product.Packings.Count == 0) throw new Exception(string.Format(TR.Translate("AZ6rSA-177", "Product id = '{0}' must have at least one package."), product.Id));
            if (product.BasePackingId == "" || product.Packings.FindById(product.BasePackingId) == null) throw new Exception(string.Format(TR.Translate("AZ6rVg-182", "The product id = '{0}' is missing the basic packaging."), product.Id));
            if (product.QuantityPolicy != null)
            {
                if (product.QuantityPolicy.PackingIds.Count == 0) throw new Exception(string.Format(TR.Translate("AZ6rRA-175", "The quantity management policy for product id = '{0}' must specify at least one package."), product.Id));
                foreach (string packingId in product.QuantityPolicy.PackingIds)
                {
                    if (product.Packings.FindById(packingId) == null) throw new Exception(string.Format(TR.Translate("AZ6rUg-181", "The quantity management policy indicates a package with Id = '{0}' that does not exist for product id = {1}."), packingId, product.Id));
                }
            }
        }
        /// <summary>
        /// Проверка набора продуктов.
        /// </summary>
        /// <param name="products"></param>
        [ComVisible(false)]
        public static void CheckProducts(ProductCollection products)
        {
            // Static, so it can validate a collection without a connector instance or a selected
            // database.
            if (products == null) throw new Exception(TR.Translate("AZ6rUA-180", "The product collection object cannot be empty."));

            // Policies already checked are kept here, so a policy shared by many products is
            // checked only once.
            QuantityPolicyCollection policiesList = new QuantityPolicyCollection();
            foreach (Product product in products)
            {
                if (product == null) throw new Exception(TR.Translate("AZ6rTA-179", "The product object cannot be empty."));
                if (product.Id == "") throw new Exception(TR.Translate("AZ6rSg-178", "The product must not have an empty Id."));
                if (product.Packings.Count == 0) throw new Exception(string.Format(TR.Translate("AZ6rSA-177", "Product id = '{0}' must have at least one package."), product.Id));
                // Unlike CheckProduct, this method does not require a name and does not look up
                // the base packing among the packings.
                if (product.BasePackingId == "") throw new Exception(string.Format(TR.Translate("AZ6rRw-176", "The product id = '{0}', Name= '{1}' has no basic packaging."), product.Id, product.Name));
                if (product.QuantityPolicy != null && !policiesList.Contains(product.QuantityPolicy))
                {
                    if (product.QuantityPolicy.PackingIds.Count == 0) throw new Exception(string.Format(TR.Translate("AZ6rRA-175", "The quantity management policy for product id = '{0}' must specify at least one package."), product.Id));
                    foreach (string packingId in product.QuantityPolicy.PackingIds)
                    {
                        // The shared policy's packings are checked against the packings of the
                        // first product that carries it.
                        if (product.Packings.FindById(packingId) == null) throw new Exception(string.Format(TR.Translate("AZ6rQQ-174", "The quantity management policy indicates a package with Id = '{0}' that does not exist for product id = {1}."), packingId, product.Id));
                    }
                    policiesList.Add(product.QuantityPolicy);
                }
            }
        }

        /// <summary>
        /// Удалить продукт по Id
        /// </summary>
        /// <param name="productId">идентификатор продукта</param>
        public void RemoveProduct(string productId)
        {
            try
            {
                CheckCommonInitialization();
                // An empty id is ignored after the initialisation check.
                if (string.IsNullOrEmpty(productId)) return;
                exchangeHelper.RemoveProduct(productId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Удалить продукты
        /// </summary>
        /// <param name="products">список продуктов</param>
        public void RemoveProducts(ProductCollection products)
        {
            try
            {
                CheckCommonInitialization();
                // The whole collection goes to the exchanger in one call.
                exchangeHelper.RemoveProducts(products);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Удаление всех продуктов
        /// </summary>
        public void ClearProducts()
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger removes all products of the current database.
                exchangeHelper.ClearProducts();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Вернуть всю информацию о продуктах
        /// </summary>
        /// <returns>список продуктов</returns>
        public ProductsBook GetProducts()
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger returns the whole product book.
                return exchangeHelper.GetProducts();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Количество продуктов на сервере
        /// </summary>
        /// <returns>количество продуктов</returns>
        public int GetProductsCount()
        {
            try
            {
                CheckCommonInitialization();
                // The count comes from the exchanger of the current mode.
                return exchangeHelper.GetProductsCount();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        /// <summary>
        /// Получить продукты, начиная с определенной позиции
        /// </summary>
        /// <param name="startIndex">начальная позиция</param>
        /// <param name="count">количество продуктов</param>
        /// <returns>список продуктов</returns>
        [ComVisible(false)]
        public ProductCollection GetProducts(int startIndex, int count)
        {
            try
            {
                CheckCommonInitialization();
                // Returns up to count products starting at startIndex; the exchanger interprets
                // the range.
                return exchangeHelper.GetProducts(startIndex, count);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        /// <summary>
        /// Получить продукт по индексу
        /// </summary>
        /// <param name="index">индекс продукта</param>
        /// <returns>продукт</returns>
        public Product GetProductByIndex(int index)
        {
            try
            {
                CheckCommonInitialization();
                // The index is passed to the exchanger unchanged.
                return exchangeHelper.GetProductByIndex(index);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получить индекс продукта по Id
        /// </summary>
        /// <param name="productId">идентификатор продукта</param>
        /// <returns>индекс</returns>
        public int GetProductIndexById(string productId)
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger maps the id to its position in the product list.
                return exchangeHelper.GetProductIndexById(productId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получить продукт по Id
        /// </summary>
        /// <param name="id">идентификатор продукта</param>
        /// <returns>продукт</returns>
        public Product GetProductById(string id)
        {
            try
            {
                CheckCommonInitialization();
                // Passes null as the document id; GetProductByIdExtended passes a real one.
                return exchangeHelper.GetProductById(id, null);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        /// <summary>
        /// Получить продукт по заданному идентификатору с учетом документа.
        /// </summary>
        /// <param name="id">идентификатор продукта</param>
        /// <param name="docId">идентификатор документа</param>
        /// <returns>продукт</returns>
        public Product GetProductByIdExtended(string id, string docId)
        {
            try
            {
                CheckCommonInitialization();
                // The document id lets the exchanger take that document into account.
                return exchangeHelper.GetProductById(id, docId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получить продукт по имени
        /// </summary>
        /// <param name="name">имя продукта</param>
        /// <returns>продукт</returns>
        public Product GetProductByName(string name)
        {
            try
            {
                CheckCommonInitialization();
                IList obj = exchangeHelper.FindProductsByName(name);
                // No match gives null; otherwise only the first result is used, and a packed
                // product is unwrapped to its product.
                if (obj == null || obj.Count == 0) return null;
                if (obj[0] is Product) return obj[0] as Product;
                if (obj[0] is PackedProduct) return (obj[0] as PackedProduct).Product;
                return null;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Поиск продуктов по имени
        /// </summary>
        /// <param name="name">имя продукта</param>
        /// <returns></returns>
        [ComVisible(false)]
        public ProductCollection FindProductsByName(string name)
        {
            try
            {
                CheckCommonInitialization();

                IList obj = exchangeHelper.FindProductsByName(name);
                // No match gives null rather than an empty collection.
                if (obj == null || obj.Count == 0) return null;
                ProductCollection result = new ProductCollection();
                // The type of the first element decides how the whole list is read: plain products
                // are copied, while packed products are unwrapped.
                if (obj[0] is Product)
                {
                    foreach (Product prod in obj)
                    {
                        result.Add(prod);

                    }
                }
                else if (obj[0] is PackedProduct)
                {
                    foreach (PackedProduct packedProd in obj)
                    {
                        result.Add(packedProd.Product);

                    }
                }
                return result;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Поиск продуктов по маркировке.
        /// </summary>
        /// <param name="marking">маркировка продукта</param>
        /// <returns>коллекция продуктов</returns>
        [ComVisible(false)]
        public ProductCollection FindProductsByMarking(string marking)
        {
            try
            {
                CheckCommonInitialization();
                IList obj = exchangeHelper.FindProductsByMarking(marking);
                // No match gives null rather than an empty collection.
                if (obj == null || obj.Count == 0) return null;
                ProductCollection result = new ProductCollection();
                // As in FindProductsByName, the first element's type decides how the list is read.
                if (obj[0] is Product)
                {
                    foreach (Product prod in obj)
                    {
                        result.Add(prod);

                    }
                }
                else if (obj[0] is PackedProduct)
                {
                    foreach (PackedProduct packedProd in obj)
                    {
                        result.Add(packedProd.Product);

                    }
                }
                return result;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получить продукт по маркировке
        /// </summary>
        /// <param name="marking">маркировка продукта</param>
        /// <returns>продукт</returns>
        public Product GetProductByMarking(string marking)
        {
            try
            {
                CheckCommonInitialization();
                IList obj = exchangeHelper.FindProductsByMarking(marking);
                // No match gives null; only the first result is used, and a packed product is
                // unwrapped.
                if (obj == null || obj.Count == 0) return null;
                if (obj[0] is Product) return obj[0] as Product;
                if (obj[0] is PackedProduct) return (obj[0] as PackedProduct).Product;
                return null;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Получить список найденных продуктов по штрихкоду.
        /// </summary>
        /// <param name="barcode">Штрихкод</param>
        /// <returns>Список продуктов</returns>
        [ComVisible(false)]
        public ProductCollection FindProductsByBarcode(string barcode)
        {
            try
            {
                CheckCommonInitialization();

                IList obj = exchangeHelper.FindProductsByBarcode(barcode);
                // No match gives null rather than an empty collection.
                if (obj == null || obj.Count == 0) return null;
                ProductCollection result = new ProductCollection();
                if (obj[0] is Product)
                {
                    foreach (Product prod in obj)
                    {
                        result.Add(prod);

                    }
                }
                else if (obj[0] is PackedProduct)
                {
                    // Packed results are unique per product Id: two packings of one product found
                    // by the same barcode give one product.
                    HashSet<string> existed = new HashSet<string>();
                    foreach (PackedProduct packedProd in obj)
                    {
                        Product prod = packedProd.Product;
                        if (!existed.Contains(prod.Id))
                        {
                            result.Add(prod);
                            existed.Add(prod.Id);
                        }
                    }
                }
                return result;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Поиск по любому полю, слово в любой позиции
        /// </summary>
        /// <param name="word">Слово поиска</param>
        /// <returns></returns>
        public ProductCollection FindProductsAnyPropContainsWord(string word)
        {
            // Goes straight to the exchanger, without the initialisation check or the logging
            // wrapper.
            return exchangeHelper.FindProductsAnyPropContainsWord(word);
        }

        /// <summary>
        /// Поиск по значению свойства
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public ProductCollection FindProductsByProp(string propName, object value)
        {
            // Goes straight to the exchanger, like FindProductsAnyPropContainsWord.
            return exchangeHelper.FindProductsByProp(propName, value);
        }

        /// <summary>
        /// Получить упакованный продукт по штрихкоду
        /// </summary>
        /// <param name="barcode">штрихкод</param>
        /// <returns>упакованный продукт</returns>
        public PackedProduct GetProductByBarcode(string barcode)
        {
            try
            {
                CheckCommonInitialization();
                IList obj = exchangeHelper.FindProductsByBarcode(barcode);
                if (obj == null || obj.Count == 0) return null;
                // A bare product is wrapped in a PackedProduct with a null packing, so callers
                // always get the packed form.
                if (obj[0] is Product) return new PackedProduct(obj[0] as Product, null);
                if (obj[0] is PackedProduct) return obj[0] as PackedProduct;
                return null;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получает продукты по идентифицирующей строке.
        /// </summary>
        /// <param name="identity">Строка анализа - идентификатор</param>
        /// <param name="ignoreBaseBarcodes">Игнорировать ли базовые штрихкоды</param>
        /// <param name="quickSearch">Быстрый поиск - только прямые совпадения</param>
        /// <param name="inclClassIds">Список ID классов, в которых искать</param>
        /// <param name="exclClassIds">Список ID классов, которые исключаются из поиска</param>
        /// <param name="deviceInfo">описание устройства делающего запрос</param>
        /// <returns>Результат поиска</returns>
        [ComVisible(false)]
        public object GetProductsByIdentity(string identity, bool ignoreBaseBarcodes, bool quickSearch, StringCollection inclClassIds, StringCollection exclClassIds, DeviceInfo deviceInfo)
        {
            try
            {
                // Server mode only: the identity search runs on the server.
                CheckServerInitialization();

                string inclClassIdsXml = null;
                // The class id lists are sent as XML only when they are non-empty; otherwise null
                // is sent.
                if (inclClassIds != null && inclClassIds.Count > 0) inclClassIdsXml = SaveObjectToString(inclClassIds);
                string exclClassIdsXml = null;
                if (exclClassIds != null && exclClassIds.Count > 0) exclClassIdsXml = SaveObjectToString(exclClassIds);
                string strDeviceInfoXml = null;
                // The device description is sent as XML when one is given.
                if (deviceInfo != null) strDeviceInfoXml = SaveObjectToString(deviceInfo);
                string resxml = DataStorage.GetProductsByIdentity(identity, ignoreBaseBarcodes, quickSearch, inclClassIdsXml, exclClassIdsXml, strDeviceInfoXml);
                // The result type depends on the server's reply; an empty reply gives null.
                return LoadObjectFromString(resxml);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получает продукт по Id и по Id упаковки.
        /// </summary>
        /// <param name="id">ид продукта</param>
        /// <param name="packingId">ид упаковки</param>
        /// <returns>Продукт</returns>
        public Product GetProductByIds(string id, string packingId)
        {
            try
            {
                CheckServerInitialization();

                // Passes null as the third argument, and the reply is deserialized; a result that
                // is not a Product gives null.
                string resxml = DataStorage.GetProductByIds(id, packingId, null);
                return LoadObjectFromString(resxml) as Product;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Возвращает версию продуктов
        /// </summary>
        /// <returns></returns>
        public string GetProductsVersion()
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger returns the version text of the current product data.
                return exchangeHelper.GetProductsVersion();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает объект для быстрого доступа к продуктам.
        /// </summary>
        /// <param name="reload">Пересоздать объект</param>
        /// <returns>Объект с данными о продуктах</returns>
        [ComVisible(false)]
        public ServerProductsList GetProductsList(bool reload)
        {
            try
            {
                // reload drops the static cache shared by every connector in the process.
                if (reload) ProductsBook.InternalProducts = null;
                if (ProductsBook.InternalProducts == null)
                {
                    // The fast product list is built for this connector.
                    ServerProductsList products = new ServerProductsList(this);
                    // It is stored only if nothing has filled the cache while it was being built.
                    if (ProductsBook.InternalProducts == null) ProductsBook.InternalProducts = products;
                }

                return ProductsBook.InternalProducts;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        [ComVisible(false)]
        public ServerProductsList GetProductsList()
        {
            // Reuses the cached list when there is one.
            return GetProductsList(false);
        }

        #endregion

        #region Printers

        /// <summary>
        /// Возвращает список имен принтеров, установленных в системе
        /// </summary>
        /// <returns>Список имен принтеров</returns>
        public StringCollection GetSystemPrinterNames()
        {
            try
            {
                // Server mode only: the names are the printers installed on the server's system.
                CheckServerInitialization();

                string resXml = DataStorage.GetSystemPrinterNames();
                // An empty reply yields null rather than an empty collection.
                if (string.IsNullOrEmpty(resXml)) return null;
                StringCollection result = LoadObjectFromString(resXml) as StringCollection;
                return result;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Функция возвращает информация по принтерам сервера
        /// </summary>
        /// <returns>Описание принтеров сервера</returns>
        public PrintersBook GetPrintersBook()
        {
            try
            {
                CheckCommonInitialization();
                // The method never returns null; a missing book becomes an empty one.
                PrintersBook book = exchangeHelper.GetPrintersBook();
                if (book == null) book = new PrintersBook();
                return book;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Функция сохраняет информацию по принтерам сервера
        /// </summary>
        /// <param name="printersBook">Описание принтеров сервера</param>
        public void SetPrintersBook(PrintersBook printersBook)
        {
            try
            {
                CheckCommonInitialization();
                // A null book is ignored.
                if (printersBook == null) return;
                // The static PrintersBook.UpdateVersion runs before the book is stored.
                PrintersBook.UpdateVersion();
                exchangeHelper.SetPrintersBook(printersBook);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Сохраняет ключи реестра с настройками принтеров на локальном сервере.
        /// <see cref="Alnotor.Warehouse.StorageConnector.GetPrintersBook">Cm. StorageConnector.GetPrintersBook</see>
        /// </summary>
        [ComVisible(false)]
        public bool SaveRegistryKeyForPrinters()
        {
            // Returns false when no database is selected.
            AppInstance currentApp = GetCurrentApp();
            if (currentApp == null) return false;
            AppInstanceSettings settings = currentApp.GetSettings();
            // Device and folder modes return true without saving any registry data.
            if (settings != null &&
               (
               settings.Mode == AppInstanceMode.Device
               || settings.Mode == AppInstanceMode.Folder)
               ) return true;  //для device / folder режимов работы не сохраняем реестр принетров

            // Other modes that are not the data server return false, and so does a data server
            // that is not local.
            if (!(settings != null && settings.Mode == AppInstanceMode.DataServer)) return false;

            if (!settings.LocalServerMode) return false;

            byte[] devices, portDevices, windows, printers;

            // Backs up four printer registry sections to XML bytes; only the last call passes
            // true, for the default printer name.
            devices = RegistryExtension.RegistryKeyExtensions.BackupRegistryForPrintersXml("Devices", false);
            portDevices = RegistryExtension.RegistryKeyExtensions.BackupRegistryForPrintersXml("PrinterPorts", false);
            windows = RegistryExtension.RegistryKeyExtensions.BackupRegistryForPrintersXml("Windows", false);
            printers = RegistryExtension.RegistryKeyExtensions.BackupRegistryForPrintersXml("Printers",true);       //название принтера по умолчанию

            // The server stores the four backups, and its answer is returned.
            return DataStorage.SaveRegistryKeyForPrinters(devices, portDevices, windows, printers);
        }

        #endregion

        #region CashRegisters

        /// <summary>
        /// Получить конфигурацию фискальных регистраторов
        /// </summary>
        /// <returns>параметры</returns>
        public CashRegistersBook GetCashRegistersBook()
        {
            try
            {
                CheckCommonInitialization();
                // The method never returns null; a missing book becomes an empty one.
                CashRegistersBook book = exchangeHelper.GetCashRegistersBook();
                if (book == null) book = new CashRegistersBook();
                return book;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задать конфигурацию фискальных регистраторов
        /// </summary>
        /// <param name="cashRegistersBook">параметры</param>
        public void SetCashRegistersBook(CashRegistersBook cashRegistersBook)
        {
            try
            {
                CheckCommonInitialization();
                // A null book is ignored.
                if (cashRegistersBook == null) return;
                // The static CashRegistersBook.UpdateVersion runs before the book is stored.
                CashRegistersBook.UpdateVersion();
                exchangeHelper.SetCashRegistersBook(cashRegistersBook);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #endregion

        #region Pallet

        /// <summary>
        /// Задание паллет
        /// </summary>
        /// <param name="palletsBook"></param>
        public void SetPallets(PalletsBook palletsBook)
        {
            try
            {
                CheckCommonInitialization();
                // The pallets book is stored through the exchanger of the current mode.
                exchangeHelper.SetPallets(palletsBook);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Вернуть описание паллет
        /// </summary>
        /// <returns>описания</returns>
        public PalletsBook GetPallets()
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger returns the pallets book, which may be null.
                return exchangeHelper.GetPallets();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #endregion

        #region Devices

        /// <summary>
        /// Получить информацию об устройствах
        /// </summary>
        /// <returns>Информация об устройствах</returns>
        public DeviceInfoCollection GetDevices()
        {
            try
            {
                CheckCommonInitialization();
                // Devices known to the exchanger are listed first.
                DeviceInfoCollection result = exchangeHelper.GetDevices();
                try
                {
                    // Then the directly connected terminal, if there is one, is added when its
                    // device id is not listed yet; any error in this step is ignored, so the list
                    // is still returned.
                    ITerminal currTerm = DeviceExchangeHelper.GetTerminal(GetCurrentApp());
                    if (currTerm != null)
                    {
                        string deviceId = currTerm.GetDeviceId();
                        if (!string.IsNullOrEmpty(deviceId))
                        {
                            // The collection is created here if the exchanger returned none and a
                            // connected device was found.
                            if (result == null) result = new DeviceInfoCollection();
                            DeviceInfo devInfo = result.FindByDeviceId(deviceId);
                            if (devInfo == null)
                            {
                                devInfo = new DeviceInfo();
                                devInfo.DeviceId = deviceId;
                                result.Add(devInfo);
                            }
                        }
                    }
                }
                catch { }
                return result;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Изменить имя устройства
        /// </summary>
        /// <param name="deviceId">Ид устройства</param>
        /// <param name="name">новое имя</param>
        public void ChangeDeviceName(string deviceId, string name)
        {
            try
            {
                CheckServerInitialization();

                // Server mode only: the server stores the new name.
                DataStorage.ChangeDeviceName(deviceId, name);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Удалить устройство по Id
        /// </summary>
        /// <param name="deviceId">идентификтор устройства</param>
        public void RemoveDevice(string deviceId)
        {
            try
            {
                CheckServerInitialization();

                // Removing a device unregisters it on the server.
                DataStorage.UnregisterDevice(deviceId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает идентификатор текущего устройства, подключенного к ПК.
        /// </summary>
        /// <returns>идентификатор устройства</returns>
        public string GetConnectedDeviceId()
        {
            ITerminal term = null;
            try
            {
                // Opens a direct connection to the terminal of the current database; "" is
                // returned when none answers.
                term = DeviceExchangerBase.ConnectWithDevice(GetCurrentApp());
                if (term == null) return "";
                return term.GetDeviceId();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
            finally
            {
                // The terminal connection is always closed, including after an error.
                if (term != null)
                    DeviceExchangerBase.CloseTerminalConnection(term);
            }
        }

        /// <summary>
        /// Получить параметр терминала
        /// </summary>
        /// <param name="settingName">имя параметра</param>
        /// <returns>значение параметра</returns>
        public string GetTerminalSetting(string settingName)
        {
            try
            {
                CheckCommonInitialization();
                // A new device exchanger is created for each call whatever the current exchange
                // mode; it only requires a selected database.
                DeviceExchangeHelper exchanger = new DeviceExchangeHelper(GetCurrentApp(), this);
                return exchanger.GetTerminalSetting(settingName);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задает параметры терминала
        /// </summary>
        /// <param name="settingName">Имя параметра</param>
        /// <param name="settingValue">Значение параметра</param>
        public void SetTerminalSetting(string settingName, object settingValue)
        {
            try
            {
                CheckCommonInitialization();
                DeviceExchangeHelper exchanger = new DeviceExchangeHelper(GetCurrentApp(), this);
                // Each call uses its own new device exchanger, as GetTerminalSetting does.
                exchanger.SetTerminalSetting(settingName, settingValue);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        #region LicenseFunctions

        /// <summary>
        /// Загружает информацию о лицензии из файла
        /// </summary>
        /// <param name="filePath">Путь к файлу лицензии</param>
        /// <returns>Информация о лицензии</returns>
        public LicensingInfo LoadLicenseFile(string filePath)
        {
            try
            {
                // Only reads the file; nothing is copied or registered.
                LicensingInfo licInfo = LicenseManager.GetLicensingInfo(filePath);
                return licInfo;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Загружает информацию о лицензии из XML
        /// </summary>
        /// <param name="licXml">XML-описание лицензии</param>
        /// <returns>Информация о лицензии</returns>
        public LicensingInfo LoadLicenseFromXML(string licXml)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Invalid XML throws here, before the licence is read.
                xmlDoc.LoadXml(licXml);

                LicensingInfo licInfo =
                   LicenseManager.GetLicensingInfo(xmlDoc);
                return licInfo;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        /// <summary>
        /// Проверяет существует ли файл лицензии
        /// </summary>
        /// <param name="uid">Уникальный идентификатор лицензии</param>
        /// <returns>Существует ли файл лицензии</returns>
        public bool LicenseFileExists(string uid)
        {
            try
            {
                StringCollection dirs = new StringCollection();

                AppInstance app = GetCurrentApp();

                // Without a selected database only the platform licence folder is searched.
                if (app != null)
                {
                    AppInstanceSettings settings = app.GetSettings();
                    // For a data server database the server answers the question.
                    if (settings.Mode == AppInstanceMode.DataServer)
                    {
                        DataStorage dataStorage = app.GetDataStorage();
                        return dataStorage.LicenseFileExists(uid);
                    }
                    else
                    {
                        // лицензии лежат в папках платформы
                        string strDir = FolderInfo.GetPlatformLicenseDir();
                        // In other modes the platform folder and the database's licence folder are
                        // searched, each only if it exists.
                        if (!string.IsNullOrEmpty(strDir) && Directory.Exists(strDir))
                        {
                            dirs.Add(strDir);
                        }

                        strDir = app.Folders.LicenseFolder;
                        if (!string.IsNullOrEmpty(strDir) && Directory.Exists(strDir))
                        {
                            dirs.Add(strDir);
                        }
                    }
                }
                else
                {
                    // лицензии лежат в папках платформы
                    string strDir = FolderInfo.GetPlatformLicenseDir();
                    if (Directory.Exists(strDir))
                    {
                        dirs.Add(strDir);
                    }
                }


                if (dirs.Count > 0)
                {
                    // Each licence file is read, and the Uid is compared ignoring case; unreadable
                    // files are logged and skipped.
                    List<string> licenseFiles = LicenseManager.GetLicenseFiles(dirs.ToArray());
                    foreach (string licFile in licenseFiles)
                    {
                        try
                        {
                            LicensingInfo licInfo = LicenseManager.GetLicensingInfo(licFile);
                            if (licInfo != null)
                            {
                                if (String.Compare(licInfo.Uid, uid, true) == 0)
                                    return true;
                            }
                        }
                        catch (Exception exp)
                        {
                            Log.Write(TR.Translate("AZ6rOA-173", "Error loading a license from a file: ") + licFile, exp);
                        }
                    }
                }

                // False when no folder exists or no file matches.
                return false;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }


        /// <summary>
        /// Добавляет файл лицензии.
        /// Если файл с таким именем существует и перезапись не разрешена - к имени добавляется идентификатор лицензии
        /// </summary>
        /// <param name="filePath">Имя файла</param>
        /// <param name="licenseXML">содержимое файла лицензии</param>
        /// <param name="overwrite">перезаписывать существующий файл</param>
        public void AddLicenseFile(string filePath, string licenseXML, bool overwrite)
        {
            try
            {
                string fileName = System.IO.Path.GetFileName(filePath);
                // Names not starting with "license" in any case get the "license_" prefix, so
                // "abc.xml" becomes "license_abc.xml".
                if (!fileName.ToLower().StartsWith("license")) fileName = "license_" + fileName;

                XmlDocument xmlDoc = new XmlDocument();
                // The XML is parsed here so the licence Uid is available for naming.
                xmlDoc.LoadXml(licenseXML);
                LicensingInfo licInfo =
                   LicenseManager.GetLicensingInfo(xmlDoc);

                // хранение лицензии в папках платформы
                string strDir = FolderInfo.GetPlatformLicenseDir();
                // The platform licence folder is created when it is missing.
                if (!Directory.Exists(strDir)) Directory.CreateDirectory(strDir);

                string strFile = System.IO.Path.Combine(strDir, fileName);

                // When the file exists and overwriting is off, a new name is built from the
                // original name without its extension plus "_" and the Uid, so "abc.xml" becomes
                // "abc_<uid>.xml".
                if (!overwrite && File.Exists(strFile))
                {
                    string strFileTemp = System.IO.Path.GetFileNameWithoutExtension(filePath);
                    strFile = System.IO.Path.Combine(strDir, strFileTemp + "_" + licInfo.Uid + ".xml");
                }
                // Saves, retrying under a shorter name when the path is too long; the name
                // actually used becomes the name for the copies below.
                strFile = SaveLicFileOneMoreForPathToLong(xmlDoc, licInfo, strDir, strFile);
                fileName = System.IO.Path.GetFileName(strFile);
                //сохранение лицензии в папке приложения
                AppInstance account = GetCurrentApp();
                if (account != null)
                {
                    // A second copy goes to the database's licence folder, but only if that folder
                    // exists.
                    strDir = account.Folders.LicenseFolder;
                    if (!string.IsNullOrEmpty(strDir) && Directory.Exists(strDir))
                    {
                        strFile = System.IO.Path.Combine(strDir, fileName);

                        if (!overwrite && File.Exists(strFile))
                        {
                            string strFileTemp = System.IO.Path.GetFileNameWithoutExtension(filePath);
                            strFile = System.IO.Path.Combine(strDir, strFileTemp + "_" + licInfo.Uid + ".xml");
                        }

                        strFile = SaveLicFileOneMoreForPathToLong(xmlDoc, licInfo, strDir, strFile);
                        fileName = System.IO.Path.GetFileName(strFile);
                    }
                    // For data server databases the licence text is also sent to the server as
                    // UTF-8 bytes, under the final file name.
                    if (account.GetSettings().Mode == AppInstanceMode.DataServer)
                    {
                        DataStorage store = account.GetDataStorage();
                        store.AddLicense(fileName, System.Text.Encoding.UTF8.GetBytes(licenseXML));
                    }
                }
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Saves the licence under licFile and returns the path used. When the path is too long, it
        /// saves again as "license_&lt;uid&gt;.xml" in the same folder.
        /// </summary>
        private static string SaveLicFileOneMoreForPathToLong(XmlDocument xmlDoc, LicensingInfo licInfo, string licDir, string licFile)
        {
            string licenseNewPrefix = "license_";
            bool tooLongFile = false;
            try
            {
                // Other I/O errors from this save propagate to the caller.
                SaveLic(xmlDoc, licFile);
            }
            catch (System.IO.PathTooLongException)
            {
                tooLongFile = true;
            }
            catch (DirectoryNotFoundException)
            {
                // A missing directory counts as a too-long path only when the path has 260 or more
                // characters, the classic Windows path limit.
                if (!String.IsNullOrEmpty(licFile) && licFile.Length >= 260)
                {
                    tooLongFile = true;
                }                
            }
            if (tooLongFile)
            {
                licFile = System.IO.Path.Combine(licDir, licenseNewPrefix + licInfo.Uid + ".xml");
                SaveLic(xmlDoc, licFile);
            }
            return licFile;
        }

        private static void SaveLic(XmlDocument xmlDoc, string licFile)
        {
            // The file is saved first, and access rights are granted on the saved file afterwards.
            xmlDoc.Save(licFile);
            IOHelper.GrantAccess(licFile);          // т.к. может быть вызван из SMARTS и запущен от имени пользователя WINDOWS
        }

        /// <summary>
        /// Получить лицензионную информацию для мобильного приложения с идентификатором appId
        /// </summary>
        /// <param name="appId">Идентификатор мобильного приложения</param>
        /// <returns>Лицензионная информация для данного приложения</returns>
        public LicensingInfo GetLicenseInfoForApp(string appId)
        {
            try
            {
                // An empty app id is rejected at once.
                if (string.IsNullOrEmpty(appId)) throw new System.ArgumentNullException("appId");

                StringCollection dirs = new StringCollection();

                //папки платформы
                string strDir = FolderInfo.GetPlatformLicenseDir();
                // Platform licences are searched first, then the database's licence folder.
                if (Directory.Exists(strDir))
                {
                    dirs.Add(strDir);
                }

                //папки приложения
                AppInstance account = GetCurrentApp();
                if (account != null)
                {
                    strDir = account.Folders.LicenseFolder;
                    if (!string.IsNullOrEmpty(strDir))
                    {
                        dirs.Add(strDir);
                    }
                }

                //формируем сводное описание по лицензиям относящимся к данному приложению
                List<LicensingInfo> licInfoSet = new List<LicensingInfo>();
                List<string> licenseFiles = LicenseManager.GetLicenseFiles(dirs.ToArray());
                foreach (string licFile in licenseFiles)
                {
                    try
                    {
                        LicensingInfo licInfo = LicenseManager.GetLicensingInfo(licFile);
                        // Local licences count when they carry app data and are compatible with
                        // the app id.
                        if (licInfo != null && licInfo.AppLicenceData != null && licInfo.IsCompatibleByAppId(appId))
                        {
                            licInfoSet.Add(licInfo);
                        }
                    }
                    catch (Exception exp)
                    {
                        Log.Write(TR.Translate("AZ6rOA-173", "Error loading a license from a file: ") + licFile, exp);
                    }
                }

                if (account != null)
                {
                    AppInstanceSettings settings = account.GetSettings();
                    // The server is asked only when no local licence matched and the database is a
                    // remote data server, not a local one.
                    if (licInfoSet.Count == 0 && (settings != null && settings.Mode == AppInstanceMode.DataServer && (!settings.LocalServerMode)))
                    {
                        string[] rsContents = null;
                        try
                        {
                            DataStorage dataStorage = account.GetDataStorage();
                            rsContents = dataStorage.GetLicenseInfoForApp(appId);
                        }
                        catch (Exception exp)
                        {
                            // A server error is logged and treated as no server licences.
                            Log.Write(TR.Translate("AZ6rNw-172", "Error when getting licenses from the server."), exp);
                        }

                        if (rsContents != null)
                        {
                            foreach (string rsContent in rsContents)
                            {
                                try
                                {
                                    XmlDocument xmlDoc = new XmlDocument();
                                    xmlDoc.LoadXml(rsContent);
                                    LicensingInfo licInfo =
                                       LicenseManager.GetLicensingInfo(xmlDoc);

                                    // Server licences must carry app data whose Id equals the app
                                    // id, ignoring case.
                                    if (licInfo != null && licInfo.AppLicenceData != null && String.Compare(licInfo.AppLicenceData.Id, appId, true) == 0)
                                    {
                                        licInfoSet.Add(licInfo);
                                    }

                                }
                                catch (Exception exp)
                                {
                                    Log.Write(TR.Translate("AZ6rNQ-171", "Error loading the license from the server. License content: ") + rsContent, exp);
                                }
                            }
                        }
                    }
                }

                // Null when no licence applies to the app.
                if (licInfoSet.Count == 0) return null;

                LicensingInfo resLicInfo = new LicensingInfo();
                string appName = null;
                string company = null;
                int clientsCount = 0;
                DateTime? minDate = DateTime.MinValue;
                DateTime? minSupportDate = DateTime.MinValue;

                LicenseAppData licApp = new LicenseAppData();
                Dictionary<string, string> existedUid = new Dictionary<string, string>();
                foreach (LicensingInfo licInfo in licInfoSet)
                {
                    // Licences already merged under the same Uid, compared ignoring case, are
                    // skipped so their features are not counted twice.
                    if (!String.IsNullOrEmpty(licInfo.Uid) && existedUid.ContainsKey(licInfo.Uid.ToLower()))
                        continue;

                    // Despite the variable names, the later end and support dates are kept;
                    // DateTime.MaxValue dates are not taken.
                    if (licInfo.EndDate != null && licInfo.EndDate != DateTime.MaxValue && (minDate == null || licInfo.EndDate > minDate)) minDate = licInfo.EndDate;
                    if (licInfo.SupportUntilDate != null && licInfo.SupportUntilDate != DateTime.MaxValue && (minSupportDate == null || licInfo.SupportUntilDate > minSupportDate)) minSupportDate = licInfo.SupportUntilDate;
                    // The first non-empty application name and company name are kept.
                    if (string.IsNullOrEmpty(appName) && !string.IsNullOrEmpty(licInfo.Application)) appName = licInfo.Application;
                    if (string.IsNullOrEmpty(company) && !string.IsNullOrEmpty(licInfo.CompanyName)) company = licInfo.CompanyName;
                    // The largest client count wins: licences for 5 and 10 clients merge to 10.
                    if (licInfo.MaxClients > clientsCount) clientsCount = licInfo.MaxClients;

                    // Features from all merged licences are appended into one app data object.
                    foreach (LicenseFeature feature in licInfo.AppLicenceData.Features)
                        licApp.Features.Add(feature);

                    if (!String.IsNullOrEmpty(licInfo.Uid))
                        existedUid[licInfo.Uid.ToLower()] = null;
                }

                licApp.Name = appName;
                licApp.Id = appId;

                // Dates still at DateTime.MinValue, meaning no licence set one, become null in the
                // merged result.
                resLicInfo = new LicensingInfo(
                    application: appName,
                    companyName: company,
                    maxClients: clientsCount,
                    endDate: (minDate == null || minDate == DateTime.MinValue ? (DateTime?)null : minDate),
                    supportUntilDate: (minSupportDate == null || minSupportDate == DateTime.MinValue ? (DateTime?)null : minSupportDate),
                    appData: licApp
                    );

                return resLicInfo;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
            finally
            {
            }
        }


        [ComVisible(false)]
        public void SetExternalSystemInfo(LicenseExternalSystem info)
        {
            // A null description is ignored, so an earlier one stays in place.
            if (info == null)
                return;
            ConnectedExtSystem = info;
        }
        #endregion

        #region Labels

        /// <summary>
        /// Получить доступные имена предопределенных ярлыков
        /// </summary>
        /// <returns>список имен</returns>
        public StringCollection GetAvailableLabelNames()
        {
            try
            {
                CheckCommonInitialization();
                StringCollection labelNames = exchangeHelper.GetAvailableLabelNames();
                // The method never returns null; a missing list becomes an empty one.
                if (labelNames == null) labelNames = new StringCollection();
                return labelNames;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Удалить ярлык
        /// </summary>
        /// <param name="name">имя ярлыка</param>
        public void RemoveLabel(string name)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the label is removed on the server.
                DataStorage.RemoveLabel(name);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получить шаблон ярлыка (определенного пользователем)
        /// </summary>
        /// <param name="name">имя ярлыка</param>
        /// <returns>шаблон</returns>
        public LabelTemplate GetLabelTemplate(string name)
        {
            try
            {
                CheckCommonInitialization();
                LabelTemplate printTemplate = exchangeHelper.GetLabelTemplate(name);
                // An unknown name yields a new template with that name and empty template code
                // rather than null.
                if (printTemplate == null)
                {
                    printTemplate = new LabelTemplate();
                    printTemplate.Name = name;
                    printTemplate.TemplateCode = string.Empty;
                }
                return printTemplate;
            }

            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задать шаблон ярлыка (определенного пользователем)
        /// </summary>
        /// <param name="template"> шаблон</param>
        public void SetLabelTemplate(LabelTemplate template)
        {
            try
            {
                CheckServerInitialization();
                // The template is sent to the server as XML.
                string templateXml = SaveObjectToString(template);
                DataStorage.SetLabelTemplate(templateXml);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Сохранить пользовательские шаблоны ярлыков
        /// </summary>
        /// <param name="templates">шаблоны</param>
        /// <param name="isFoolCollection">передана полная коллекция шаблонов</param>
        public void SetLabelTemplates(LabelTemplateCollection templates, bool isFoolCollection)
        {
            try
            {
                CheckCommonInitialization();
                // The data server gets the templates as XML; other modes pass the collection to
                // the exchanger.
                if (exchangeHelper.Mode == AppInstanceMode.DataServer)
                {
                    string templatesXml = SaveObjectToString(templates);
                    DataStorage.SetLabelTemplates(templatesXml, isFoolCollection);
                }
                else
                {
                    exchangeHelper.SetLabelTemplates(templates, isFoolCollection);
                }
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Печать ярлыка пользователя по шаблону
        /// </summary>
        /// <param name="printerId">ид принтера</param>
        /// <param name="templateName">имя шаблона</param>
        /// <param name="user">пользователь</param>
        public void PrintUserLabel(string printerId, string templateName, User user)
        {
            try
            {
                CheckServerInitialization();

                // Values and names match by position: the user's name, barcode, description and
                // group id are sent as UserName, UserBarcode, UserDescription and UserGroupName.
                string[] values = new string[] { user.Name, user.Barcode, user.Description, user.GroupId };
                string[] names = new string[] { "UserName", "UserBarcode", "UserDescription", "UserGroupName" };

                // One copy is printed.
                DataStorage.PrintLabel(printerId, templateName, names, values, 1);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Печать произвольного ярлыка
        /// </summary>
        /// <param name="printerId">ид принтера</param>
        /// <param name="label">ярлык</param>
        /// <param name="copies">количество копий</param>
        public bool PrintLabel(string printerId, Label label, int copies)
        {
            try
            {
                CheckServerInitialization();

                // Field names and values are matched by position, so both lists of the label must
                // keep the same order.
                string[] names = label.FieldNames.ToArray(typeof(string)) as string[];

                object[] values = label.FieldValues.ToArray(typeof(object)) as object[];

                // Returns the server's result for the print request.
                return DataStorage.PrintLabel(printerId, label.TemplateName, names, values, copies);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #endregion

        #region Added Products

        /// <summary>
        /// Возвращает список добавленных пользователями продуктов
        /// </summary>
        /// <returns>Возвращает пользовательские продукты с фильтрацией замененных</returns>
        public ProductCollection GetUserAddedProducts()
        {
            // The parameterless form filters out products that were replaced.
            return GetUserAddedProducts(true);
        }

        /// <summary>
        /// Задает добавленные пользователями продукты
        /// </summary>
        /// <param name="products">Коллекция продуктов</param>
        public void SetUserAddedProducts(ProductCollection products)
        {
            try
            {
                CheckServerInitialization();
                // The products are sent to the server as XML.
                string prodsXml = SaveObjectToString(products);
                DataStorage.SetUserProducts(prodsXml);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получение замен ИД для пользовательских продуктов которые ранее были заменены
        /// </summary>
        /// <returns>Список замен ИД для продуктов</returns>
        public IdReplacementCollection GetIdReplacementsForUserAddedProducts()
        {
            try
            {
                CheckServerInitialization();
                string replsXml = DataStorage.GetIdReplacementsForUserAddedProducts();
                // The server's XML reply is deserialized; any other result type gives null.
                return LoadObjectFromString(replsXml) as IdReplacementCollection;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Сохранение замен ИД для пользовательских продуктов
        /// </summary>
        /// <param name="replacements">Список замен</param>
        public void SetReplacementsForUserAddedProduct(IdReplacementCollection replacements)
        {
            try
            {
                CheckServerInitialization();
                // The replacements are sent to the server as XML.
                string replsXml = SaveObjectToString(replacements);
                DataStorage.SetReplacementIds(replsXml);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        #region ServerTasks
        /// <summary>
        /// Возвращает список серверных заданий.
        /// </summary>
        /// <returns>список серверных заданий</returns>
        public ServerTasks GetServerTasks()
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger returns the server tasks book.
                return exchangeHelper.GetServerTasksBook();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Сохраняет набор серверных заданий
        /// </summary>
        /// <param name="serverTasks">серверные задания</param>
        public void SetServerTasks(ServerTasks serverTasks)
        {
            try
            {
                CheckCommonInitialization();
                // The tasks book is stored through the exchanger of the current mode.
                exchangeHelper.SetServerTasksBook(serverTasks);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Выполняет серверное задание на сервере немедленно
        /// </summary>
        /// <param name="serverTaskId"> ид выполняемого серверного задания</param>
        public void RunServerTask(string serverTaskId)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the task is started on the server at once.
                DataStorage.RunServerTask(serverTaskId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Активирует серверное задание
        /// </summary>
        /// <param name="serverTaskId">ид активируемого задания</param>
        public void EnableServerTask(string serverTaskId)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the server enables the task.
                DataStorage.EnableServerTask(serverTaskId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        
        /// <summary>
        /// Деактивирует серверное задание
        /// </summary>
        /// <param name="serverTaskId">ид деактивируемого задания</param>
        public void DisableServerTask(string serverTaskId)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the server disables the task.
                DataStorage.DisableServerTask(serverTaskId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion ServerTasks

        #region Логи
        /// <summary>
        /// Возвращает log-файл с ошибками сервера
        /// </summary>
        /// <returns>log-файл с ошибками сервера</returns>
        [ComVisible(false)]
        public string GetServerErrorsLog()
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger returns the server error log text.
                return exchangeHelper.GetServerErrorsLog();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Возвращает log-файл с ошибками коннектора
        /// </summary>
        /// <returns>log-файл с ошибками коннектора</returns>
        [ComVisible(false)]
        public string GetStorageConnectorLog()
        {
            try
            {
                // Returns "" when the connector log file does not exist; otherwise the whole file
                // is read into one string.
                if (!File.Exists(Log.FilePath)) return "";
                using (StreamReader rsr = new StreamReader(Log.FilePath))
                {
                    return rsr.ReadToEnd();
                }
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает список имен лог-файлов устройств
        /// </summary>
        /// <returns>список имен лог-файлов</returns>
        [ComVisible(false)]
        public StringCollection GetClientLogNames()
        {
            try
            {
                CheckCommonInitialization();
                // The exchanger lists the device log file names.
                return exchangeHelper.GetClientLogNames();
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Возвращает содержимое лог-файла устройства
        /// </summary>
        /// <param name="logFileName">имя лог-файла</param>
        /// <returns>содержимое лога</returns>
        [ComVisible(false)]
        public string GetClientLog(string logFileName)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the log content comes from the server.
                return DataStorage.GetClientLog(logFileName);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #endregion


        [ComVisible(false)]
        public string InvokeRemoteMethod(string methodPath, string invokeArgs)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the method path and arguments are passed on, with "" as the
                // third argument.
                return DataStorage.InvokeRemoteMethod(methodPath, invokeArgs, "");
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        [ComVisible(false)]
        public string InvokeServerEvent(string eventType, string invokeArgs)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the event type and arguments are passed on, with "" as the
                // third argument.
                return DataStorage.InvokeServerEvent(eventType, invokeArgs, "");
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #region Tables
        /// <summary>
        /// Записывает таблицу.
        /// </summary>
        /// <param name="table">таблица с данными</param>
        [Obsolete("Use GetTableAccessor and it's methods")]
        public void SetTable(DocumentTable table)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the table is sent as XML.
                DataStorage.SetTable(SaveObjectToString(table));
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        /// <summary>
        /// Возвращает таблицу
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>Возвращает таблицу с данными</returns>
        [Obsolete("Use GetTableAccessor and it's methods")]
        public DocumentTable GetTable(string tableName)
        {
            try
            {
                CheckCommonInitialization();
                // Any exchange mode can read a table through the cached table exchanger.
                return TableExchanger.GetTable(tableName);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Удалить таблицу по имени
        /// </summary>
        /// <param name="tableName">имя таблицы</param>
        public void RemoveTable(string tableName)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the server deletes the table.
                DataStorage.RemoveTable(tableName);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Задает таблицы для текущий базы.
        /// </summary>
        /// <param name="tables">Таблицы</param>
        /// <param name="completeReplace">Полная замена</param>
        [Obsolete("Use GetTableAccessor and it's methods")]
        public void SetTables(DocumentTableCollection tables, bool completeReplace)
        {
            try
            {
                CheckCommonInitialization();
                // completeReplace is passed to the table exchanger, which decides whether other
                // tables are kept.
                TableExchanger.SetTables(tables, completeReplace);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Добавляет строки в таблицу
        /// </summary>
        /// <param name="tableName">имя таблицы</param>
        /// <param name="rows">список строк</param>
        [Obsolete("Use GetTableAccessor and it's methods")]
        public void AddTableLines(string tableName, RowCollection rows)
        {
            try
            {
                CheckServerInitialization();
                string strRows = SaveObjectToString(rows);
                // Server mode only: the rows are sent as XML.
                DataStorage.AddTableLines(tableName, strRows);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Добавляет строку в таблицу
        /// </summary>
        /// <param name="tableName">имя таблицы</param>
        /// <param name="row">строка</param>
        [Obsolete("Use GetTableAccessor and it's methods")]
        public void AddTableLine(string tableName, Row row)
        {
            // A single row goes through the same path as a list of rows.
            RowCollection rows = new RowCollection();
            rows.Add(row);
            AddTableLines(tableName, rows);
        }

        /// <summary>
        /// Удаляет строки таблицы
        /// </summary>
        /// <param name="tableName">имя таблицы</param>
        /// <param name="rows">список строк</param>
        /// <returns>количество удаленных строк</returns>
        [Obsolete("Use GetTableAccessor and it's methods")]
        public int RemoveTableLines(string tableName, RowCollection rows)
        {
            try
            {
                CheckServerInitialization();
                string strRows = SaveObjectToString(rows);
                // Returns the number of removed rows reported by the server.
                return DataStorage.RemoveTableLines(tableName, strRows);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Удаляет строку таблицы
        /// </summary>
        /// <param name="tableName">имя таблицы</param>
        /// <param name="row">строка</param>
        /// <returns>количество удаленных строк</returns>
        [Obsolete("Use GetTableAccessor and it's methods")]
        public int RemoveTableLine(string tableName, Row row)
        {
            // A single row goes through the same path as a list of rows.
            RowCollection rows = new RowCollection();
            rows.Add(row);
            return RemoveTableLines(tableName, rows);
        }

        /// <summary>
        /// Очищает таблицу
        /// </summary>
        /// <param name="tableName">имя таблицы</param>
        /// <returns>количество удаленных строк</returns>
        [Obsolete("Use GetTableAccessor and it's methods")]
        public int ClearTable(string tableName)
        {
            try
            {
                CheckServerInitialization();
                // Makes the same server call as RemoveTableLines, with null in place of the rows.
                return DataStorage.RemoveTableLines(tableName, null);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Задает метаинформацию таблиц
        /// </summary>
        /// <param name="infos"></param>
        public void SetTablesInfo(DocumentTableInfoCollection infos)
        {
            try
            {
                CheckCommonInitialization();
                // For the data server the infos are sent as XML; other modes give them to the
                // exchanger directly.
                if (exchangeHelper.Mode == AppInstanceMode.DataServer)
                {
                    CheckServerInitialization();
                    string tablesXml = SaveObjectToString(infos);
                    DataStorage.SetTablesInfo(tablesXml);
                }
                else
                {
                    exchangeHelper.SetTablesInfo(infos);
                }
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Переименование таблицы
        /// </summary>
        /// <param name="oldName">старое имя</param>
        /// <param name="newName">новое имя</param>
        public void RenameTable(string oldName, string newName)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the server renames the table.
                DataStorage.RenameTable(oldName, newName);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        #region Create
        /// <summary>
        /// Создать экземпляр DocumentTable
        /// </summary>
        /// <returns></returns>
        public DocumentTable CreateDocumentTable()
        {
            // Each Create method returns a new, empty model object, so a COM client can obtain
            // model instances through this connector.
            return new DocumentTable();
        }
        /// <summary>
        /// Создать экземпляр DocumentTableCollection
        /// </summary>
        /// <returns></returns>

        public DocumentTableCollection CreateDocumentTableCollection()
        {
            return new DocumentTableCollection();
        }
        /// <summary>
        /// Создать экземпляр DocumentTableInfo
        /// </summary>
        /// <returns></returns>
        public DocumentTableInfo CreateDocumentTableInfo()
        {
            return new DocumentTableInfo();
        }
        /// <summary>
        /// Создать экземпляр DocumentTableInfoCollection
        /// </summary>
        /// <returns></returns>
        public DocumentTableInfoCollection CreateDocumentTableInfoCollection()
        {
            return new DocumentTableInfoCollection();
        }
        /// <summary>
        /// Создать экземпляр Row
        /// </summary>
        /// <returns></returns>
        public Row CreateRow()
        {
            return new Row();
        }
        /// <summary>
        /// Создать экземпляр RowCollection
        /// </summary>
        /// <returns></returns>
        public RowCollection CreateRowCollection()
        {
            return new RowCollection();
        }

        public Label CreateLabel()
        {
            return new Label();
        }
        public LabelCollection CreateLabelCollection()
        {
            return new LabelCollection();
        }
        public StringCollection CreateStringCollection()
        {
            return new StringCollection();
        }
        public Cell CreateCell()
        {
            return new Cell();
        }
        public CellCollection CreateCellCollection()
        {
            return new CellCollection();
        }
        public Document CreateDocument()
        {
            return new Document();
        }
        public DocumentCollection CreateDocumentCollection()
        {
            return new DocumentCollection();
        }
        public DocumentItem CreateDocumentItem()
        {
            return new DocumentItem();
        }
        public DocumentItemCollection CreateDocumentItemCollection()
        {
            return new DocumentItemCollection();
        }
        public FieldInfo CreateFieldInfo()
        {
            return new FieldInfo();
        }
        public FieldInfoCollection CreateFieldInfoCollection()
        {
            return new FieldInfoCollection();
        }
        public FieldValue CreateFieldValue()
        {
            return new FieldValue();
        }
        public FieldValueCollection CreateFieldValueCollection()
        {
            return new FieldValueCollection();
        }
        public IdReplacement CreateIdReplacement()
        {
            return new IdReplacement();
        }
        public IdReplacementCollection CreateIdReplacementCollection()
        {
            return new IdReplacementCollection();
        }
        public InvokeResult CreateInvokeResult()
        {
            return new InvokeResult();
        }
        public LabelTemplate CreateLabelTemplate()
        {
            return new LabelTemplate();
        }
        public LabelTemplateCollection CreateLabelTemplateCollection()
        {
            return new LabelTemplateCollection();
        }
        public Packing CreatePacking()
        {
            return new Packing();
        }
        public PackingCollection CreatePackingCollection()
        {
            return new PackingCollection();
        }
        public Pallet CreatePallet()
        {
            return new Pallet();
        }
        public PalletCollection CreatePalletCollection()
        {
            return new PalletCollection();
        }
        public PalletsBook CreatePalletsBook()
        {
            return new PalletsBook();
        }
        public Printer CreatePrinter()
        {
            return new Printer();
        }
        public PrinterCollection CreatePrinterCollection()
        {
            return new PrinterCollection();
        }
        public PrinterMapping CreatePrinterMapping()
        {
            return new PrinterMapping();
        }

        public PrinterMappingCollection CreatePrinterMappingCollection()
        {
            return new PrinterMappingCollection();
        }
        public PrintersBook CreatePrintersBook()
        {
            return new PrintersBook();
        }
        public Product CreateProduct()
        {
            return new Product();
        }
        public PackedProduct CreatePackedProduct()
        {
            return new PackedProduct();
        }
        public PackedProductCollection CreatePackedProductCollection()
        {
            return new PackedProductCollection();
        }
        public ProductsUpdate CreateProductsUpdate()
        {
            return new ProductsUpdate();
        }
        public ProductCollection CreateProductCollection()
        {
            return new ProductCollection();
        }
        public ProductsBook CreateProductsBook()
        {
            return new ProductsBook();
        }
        public QuantityPolicy CreateQuantityPolicy()
        {
            return new QuantityPolicy();
        }
        public QuantityPolicyCollection CreateQuantityPolicyCollection()
        {
            return new QuantityPolicyCollection();
        }
        public User CreateUser()
        {
            return new User();
        }
        public UserCollection CreateUserCollection()
        {
            return new UserCollection();
        }
        public UserGroup CreateUserGroup()
        {
            return new UserGroup();
        }
        public UserGroupCollection CreateUserGroupCollection()
        {
            return new UserGroupCollection();
        }
        public Warehouse CreateWarehouse()
        {
            return new Warehouse();
        }
        public WarehouseCollection CreateWarehouseCollection()
        {
            return new WarehouseCollection();
        }


        #endregion

        #region SrvData

        #region Общее

        internal string SaveObjectToString(object obj)
        {
            // Null serializes to "", and LoadObjectFromString turns "" back into null, so a null
            // round-trips.
            if (obj == null) return "";
            return this.serializer.Serialize(obj);
        }

        internal object LoadObjectFromString(string objectXml)
        {
            // Null or "" gives null without calling the serializer.
            if (objectXml == null || objectXml == "") return null;
            return this.serializer.Deserialize(objectXml);
        }
        #endregion

        /// <summary>
        /// Десериализация объекта из xml.
        /// Десериализация выполняется в отдельном потоке с ограничением времени ожидания.
        /// </summary>
        /// <param name="xml">Исходный xml</param>
        /// <returns>Результирующий объект в случае отсутствия ошибки.</returns>
        public object FromXml(string xml)
        {
            object res;
            // Null or empty XML gives null.
            if(string.IsNullOrEmpty(xml)) return null;

            // The wait limit in milliseconds is twice the XML length, but at least 5000: 1000
            // characters wait 5000 ms, and 4000 characters wait 8000 ms.
            int size = xml.Length*2;
            if (size < 5000) size = 5000;
              res = null;       // десериализация выполняется в другом потоке - если
              // поток не заканчивается вовремя, он прерывается
            Exception exl=null;
            // Deserialization runs on its own thread so a hang cannot block the caller past the
            // limit.
            Thread t = new Thread(()=>{
                try
                {
                    res = this.serializer.Deserialize(xml);
                }
                catch (ThreadAbortException)
                {
                    // An abort from the timeout path below is reset inside the thread, so it ends
                    // quietly.
                    Thread.ResetAbort();
                }
                catch (Exception exp)
                {
                    Log.Write(string.Format(TR.Translate("AZ6rLw-170", "Deserialization error = '{0}'"), xml), exp, Log.LogType.Info);
                    // The error is kept and rethrown on the calling thread once the wait ends.
                    exl=exp;
                }
                });
            // A background thread does not keep the process alive if it never finishes.
            t.IsBackground=true;
            t.Start();
            // Join returns false when the limit passes before the thread finishes.
            bool inTime = t.Join(size);
            // An error from the worker is rethrown before the timeout check, so a parse error is
            // reported as itself.
            if(exl!=null) 
                throw exl;

            if (!inTime)
            {
                Log.Write(string.Format(TR.Translate("AZ6rLQ-169", "Deserialization thread may be hanging! xml = {0}"), xml), Log.LogType.Info);
                try
                {
                    // попытка выявить проблему зависания потока
                    t.Suspend();
                    // The hung thread is suspended so its stack can be logged before it is
                    // aborted.
                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(t, true);
                    Log.Write(string.Format(TR.Translate("AZ6rKA-168", "Stream StackTrace = {0}"), GetStackTrace(st)), Log.LogType.Info);
                    t.Abort();
                }
                catch (Exception exp)
                {
                    Log.Write(TR.Translate("AZ6rJA-167", "Thread abort error"), exp, Log.LogType.Info);
                }
                // A timeout always ends in an exception, even when the abort succeeded.
                throw new Exception(TR.Translate("AZ6rHw-166", "It looks like the flow is frozen"));
            }
            // The deserialized object from the worker thread, or null when the XML produced
            // nothing.
            return res;
        }
        /// <summary>
        /// Returns the string for the stack trace
        /// </summary>
        /// <returns>String with the information</returns>
        private static String GetStackTrace(System.Diagnostics.StackTrace st = null)
        {
            // Builds "Type::Method" entries joined by ", " from the given trace, or from the
            // current one when none is given.
            string res = "";
            try
            {
                System.Diagnostics.StackTrace stackTrace;
                if (st == null)
                {
                    stackTrace = new System.Diagnostics.StackTrace();
                }
                else
                {
                    stackTrace = st;
                }
                foreach (var frame in stackTrace.GetFrames())
                {
                    var method = frame.GetMethod();
                    // Frames of this helper and of any ProcessMessage method are left out.
                    if ((method.Name.Equals("GetStackTrace")) || (method.Name.Equals("ProcessMessage")))
                    {
                        continue;
                    }
                    string text = string.Format("{0}::{1}", method.ReflectedType != null ? method.ReflectedType.Name : string.Empty, method.Name);
                    res = res + text + ", ";
                }
            }
            catch { }
            // The trailing ", " is trimmed, so two frames give "A::B, C::D"; errors while walking
            // the frames leave the partial text.
            res = res.TrimEnd(new char[]{' ', ','});
            return res;
        }


        public object FromXmlFile(string filename)
        {
            // Reads the file through the same serializer as FromXml, but on the calling thread and
            // without a time limit.
            return this.serializer.DeserializeFile(filename);
        }

        /// <summary>
        /// Десериализация InvokeArgs из xml.
        /// </summary>
        /// <param name="xml">Исходный xml</param>
        /// <returns>InvokeArgs</returns>
        public InvokeArgs InvokeArgsFromXml(string xml)
        {
            // Goes through the time-limited FromXml; a result that is not InvokeArgs becomes null.
            return this.FromXml(xml) as InvokeArgs;
        }

        public string ToXml(object obj)
        {
            // Serializes with this connector's serializer, so the XML can name the registered
            // model and add-in types.
            return this.serializer.Serialize(obj);
        }

        public void ToXmlFile(object obj, string filename)
        {
            // Writes the serialized object straight to the given file.
            this.serializer.Serialize(obj, filename);
        }

        #endregion

        #region COMServices
        public void BringWindowToTop(string windowName, bool wait)
        {
            // Thin wrappers around the window helpers, found by window name, parent name or
            // handle.
            Util.BringWindowToTop(windowName, wait);
        }
        public void BringWindowToTopByParrent(string parentWindowName, bool wait)
        {
            Util.BringWindowToTopByParrent(parentWindowName, wait);
        }
        public void BringWindowToTop(IntPtr hwnd, bool wait)
        {
            Util.BringWindowToTop(hwnd, wait);
        }


        public IntPtr GetHWND(string windowName)
        {
            // Returns the handle the helper finds for the window name.
            return Util.GetHWND(windowName);
        }

        #endregion

        #region Messages
		/// <summary>
        /// Посылает сообщение для доставки всем устройствам.
        /// Сообщение доставляется автоматически при первом подключении устройства.
        /// </summary>
        /// <param name="text">текст сообщения</param>
        /// <param name="sender">отправитель</param>
        /// <param name="appointment">назначение</param>
        public void SendMessage(string text, string sender, string appointment)
        {
            // Sends a message that is not an error and has DateTime.MaxValue as its time to live.
            SendMessageFull(text, sender, appointment, false, DateTime.MaxValue);
        }

        /// <summary>
        /// Посылает сообщение для доставки всем устройствам.
        /// Сообщение доставляется автоматически при первом подключении устройства.
        /// </summary>
        /// <param name="text">текст сообщения</param>
        /// <param name="sender">отправитель</param>
        /// <param name="appointment">назначение</param>
        /// <param name="isError">признак ошибки</param>
        /// <param name="ttl"></param>
        public void SendMessageFull(string text, string sender, string appointment, bool isError, DateTime ttl)
        {
            try
            {
                // Server mode only: messages are queued on the server.
                CheckServerInitialization();
                DataStorage.SendMessage(text, sender, appointment, isError, ttl);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получить сообщения для заданного пользователя.
        /// </summary>
        /// <param name="forUserId">Имя пользователя</param>
        /// <returns>Набор сообщений</returns>
        [ComVisible(false)]
        public MessageCollection GetMessages(string forUserId)
        {
            try
            {
                CheckServerInitialization();
                // Asks the server for client data as a device with this user id and an empty
                // device id.
                DeviceInfo devInfo = new DeviceInfo();
                devInfo.UserId = forUserId;
                devInfo.DeviceId = "";
                string messagesText = DataStorage.GetClientDataMini(SaveObjectToString(devInfo));
                // An empty reply gives an empty collection rather than null.
                if (string.IsNullOrEmpty(messagesText)) return new MessageCollection();
                MessageCollection messages = LoadObjectFromString(messagesText) as MessageCollection;
                return messages;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Отмечает сообщение пользователя как прочитанное.
        /// </summary>
        /// <param name="userId">идентификатор пользователя</param>
        /// <param name="messageId">идентификатор сообщения</param>
        [ComVisible(false)]
        public void MessageReaded(string userId, string messageId)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the read mark is stored on the server.
                DataStorage.MessageReaded(userId, messageId);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Регистрирует уведомления о доставке сообщений пользователю на устройство.
        /// </summary>
        /// <param name="userId">идентификатор пользователя</param>
        /// <param name="messageIds">массив идентификаторов полученных сообщений</param>
        [ComVisible(false)]
        public void MessageDelivered(string userId, string[] messageIds)
        {
            try
            {
                CheckServerInitialization();
                // Server mode only: the server records the ids as delivered to this user.
                DataStorage.MessagesDelivered(userId, messageIds);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
        #endregion

        #region Необходимое для терминала

        /// <summary>
        /// Получить список доступных системных полей типа
        /// </summary>
        /// <returns>Список полей</returns>
        private FieldInfoCollection GetTypeBaseFields(Type type)
        {
            FieldInfoCollection result = new FieldInfoCollection();
            // Only public instance properties are examined.
            PropertyInfo[] pi = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            Dictionary<string, string> fieldsTable = ReflectionAliases.GetPropertiesTable(type);
            Dictionary<string, string> propsTable = new Dictionary<string, string>();
            // The alias table maps field names to property names; it is inverted here to find a
            // field name by property name.
            foreach (KeyValuePair<string, string> pair in fieldsTable) propsTable[pair.Value] = pair.Key;

            foreach (PropertyInfo info in pi)
            {
                object[] propAttrs = info.GetCustomAttributes(typeof(ComVisibleAttribute), false);
                // Properties marked ComVisible(false) are left out.
                if (propAttrs.Length > 0)
                {
                    ComVisibleAttribute cva = propAttrs[0] as ComVisibleAttribute;
                    if (!cva.Value) continue;
                }
                string strFieldName = "";
                // A ReflectionAlias attribute on the property gives the field name; otherwise the
                // inverted table is used, and properties with neither are skipped.
                object[] atts = info.GetCustomAttributes(typeof(ReflectionAliasAttribute), false);
                if (atts.Length > 0)
                {
                    ReflectionAliasAttribute raa = atts[0] as ReflectionAliasAttribute;
                    strFieldName = raa.Alias;
                }
                if (string.IsNullOrEmpty(strFieldName))
                {
                    if (propsTable.ContainsKey(info.Name)) strFieldName = propsTable[info.Name];
                }
                if (string.IsNullOrEmpty(strFieldName))
                {
                    continue;
                }
                FieldInfo fi = new FieldInfo();
                fi.FieldName = strFieldName;
                fi.Alias = info.Name;
                // A property without a setter is reported as read-only.
                fi.ReadOnly = !info.CanWrite;
                // The type is stored as its TypeCode name, such as "String", "Int32" or
                // "DateTime"; class types give "Object".
                fi.FieldType = Type.GetTypeCode(info.PropertyType).ToString();
                result.Add(fi);
            }
            return result;
        }

        /// <summary>
        /// Получить список доступных системных полей документа по умолчанию
        /// </summary>
        /// <returns>Список полей документа</returns>
        [ReflectionAlias("ПолучитьСписокОсновныхПолейДокумента")]
        public FieldInfoCollection GetDocumentBaseFields()
        {
            // Lists the base fields of the Document type.
            return GetTypeBaseFields(typeof(Document));
        }

        /// <summary>
        /// Получить список доступных системных полей строки документа по умолчанию
        /// </summary>
        /// <returns>Список полей строки документа</returns>
        [ReflectionAlias("ПолучитьСписокОсновныхПолейСтрокиДокумента")]
        public FieldInfoCollection GetDocumentItemBaseFields()
        {
            // Lists the base fields of the DocumentItem type.
            return GetTypeBaseFields(typeof(DocumentItem));
        }

        /// <summary>
        /// Получить список пользовательских полей документа указанного типа
        /// </summary>
        /// <param name="documentTypeName">Имя типа документа для получения списка пользовательских полей</param>
        /// <param name="excludeCalculable">Исключить вычисляемые поля</param>
        /// <returns>Список полей документа в случае существования документа</returns>
        [ReflectionAlias("ПолучитьСписокДополнительныхПолейДокумента")]
        public FieldInfoCollection GetDocumentCustomFields(string documentTypeName, bool excludeCalculable)
        {
            try
            {
                CheckCommonInitialization();

                // The cached environment is used when present; otherwise it is fetched, which also
                // sets the cache.
                Environment environment = Environment.Instance;
                if (environment == null) environment = GetEnvironment();
                if (environment == null) throw new Exception(TR.Translate("AZ6rGQ-165", "Couldn't get the environment object."));
                DocumentType docType = environment.DocumentTypes.FindByName(documentTypeName);

                // An unknown document type gives null.
                if (docType == null) return null;

                // Without filtering, the document type's own Fields collection is returned, not a
                // copy.
                if (!excludeCalculable) return docType.Fields;

                FieldInfoCollection result = new FieldInfoCollection();
                foreach (FieldInfo info in docType.Fields)
                {
                    // Read-only fields are treated as calculated and left out.
                    if (info.ReadOnly) continue;
                    result.Add(info);
                }

                return result;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получить список пользовательских полей строки документа указанного типа
        /// </summary>
        /// <param name="documentTypeName">Имя типа документа для получения списка пользовательских полей</param>
        /// <param name="excludeCalculable">Исключить вычисляемые поля</param>
        /// <returns>Список полей документа в случае существования документа</returns>
        [ReflectionAlias("ПолучитьСписокДополнительныхПолейСтрокиДокумента")]
        public FieldInfoCollection GetDocumentItemCustomFields(string documentTypeName, bool excludeCalculable)
        {
            try
            {
                CheckCommonInitialization();

                // Same lookup as for document fields, but the item fields come from the type's
                // Columns.
                Environment environment = Environment.Instance;
                if (environment == null) environment = GetEnvironment();
                if (environment == null) throw new Exception(TR.Translate("AZ6rGQ-165", "Couldn't get the environment object."));
                DocumentType docType = environment.DocumentTypes.FindByName(documentTypeName);

                // An unknown document type gives null.
                if (docType == null) return null;

                // Without filtering, the type's own Columns collection is returned, not a copy.
                if (!excludeCalculable) return docType.Columns;

                FieldInfoCollection result = new FieldInfoCollection();
                foreach (FieldInfo info in docType.Columns)
                {
                    // Read-only columns are treated as calculated and left out.
                    if (info.ReadOnly) continue;
                    result.Add(info);
                }

                return result;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Получить все доступные поля документа указанного типа
        /// </summary>
        /// <param name="documentTypeName">Имя типа документа для получения списка полей</param>
        /// <param name="excludeCalculable">Исключить вычисляемые поля</param>
        /// <returns>Список полей документа</returns>
        [ReflectionAlias("ПолучитьСписокВсехПолейДокумента")]
        public FieldInfoCollection GetDocumentAllFields(string documentTypeName, bool excludeCalculable)
        {
            // The base list is built fresh on each call, so appending the custom fields changes
            // nothing shared.
            FieldInfoCollection baseFields = GetDocumentBaseFields();
            FieldInfoCollection customFields = GetDocumentCustomFields(documentTypeName, excludeCalculable);

            // A null custom list, for an unknown type, leaves only the base fields.
            if (customFields != null)
                foreach (FieldInfo info in customFields) baseFields.Add(info);

            return baseFields;
        }

        /// <summary>
        /// Получить все доступные поля строки документа указанного типа
        /// </summary>
        /// <param name="documentTypeName">Имя типа документа для получения списка полей</param>
        /// <param name="excludeCalculable">Исключить вычисляемые поля</param>
        /// <returns>Список полей строки документа</returns>
        [ReflectionAlias("ПолучитьСписокВсехПолейСтрокиДокумента")]
        public FieldInfoCollection GetDocumentItemAllFields(string documentTypeName, bool excludeCalculable)
        {
            // Base item fields first, followed by the custom columns of the document type.
            FieldInfoCollection baseFields = GetDocumentItemBaseFields();
            FieldInfoCollection customFields = GetDocumentItemCustomFields(documentTypeName, excludeCalculable);

            if (customFields != null)
                foreach (FieldInfo info in customFields) baseFields.Add(info);

            return baseFields;
        }


        [ComVisible(false)]
        public bool EnableProductsSearch()
        {
            // Returns false when no database is selected.
            if (this.exchangeHelper == null) return false;

            try
            {
                // Preloads the product data for searching; a failure is logged and reported as
                // false.
                this.exchangeHelper.PreloadProducts();
                return true;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                return false;
            }
        }

        public void InitializeServerConnection(string connectionString)
        {
            // Delegates to the proxy variant with an empty proxy name and port 0.
            InitializeProxyServerConnection(connectionString, "", 0);
        }

        public void InitializeSecureServerConnection(string connectionString, string user, string password, string proxyName, int port)
        {
            try
            {
                // An empty connection string is rejected with its own message before selection.
                if (connectionString == null || connectionString == string.Empty)
                    throw new Exception(TR.Translate("AZ6qnQ-131", "The connection string cannot be empty."));


                // Selects the database with authentication, exactly as SelectCurrentApp does.
                SelectCurrentApp(connectionString);
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }

        }

        public void InitializeProxyServerConnection(string connectionString, string proxyName, int port)
        {
            // Delegates to the secure variant with empty user and password.
            InitializeSecureServerConnection(connectionString, "", "", proxyName, port);
        }

        /// <summary>
        /// Возвращает информацию о лицензированных устройствах
        /// </summary>
        /// <returns>Коллекция описаний устройств</returns>
        public DeviceInfoCollection GetLicensedDevices()
        {
            try
            {
                // The server's licence reply is deserialized; any other result type gives null.
                DeviceInfoCollection devInfo = LoadObjectFromString(DataStorage.GetLicenseInfo()) as DeviceInfoCollection;
                return devInfo;
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }

        /// <summary>
        /// Проверяет связь с устройством. В случае невозможности связаться - возбуждает
        /// исключение.
        /// </summary>
        [ComVisible(false)]
        public void CheckDirectConnectionWithDevice()
        {
            ITerminal term = null;
            try
            {
                // Opens a direct connection to the terminal; it throws when no terminal answers or
                // the terminal is not connected.
                term = DeviceExchangerBase.ConnectWithDevice(GetCurrentApp());
                if (term == null || !term.Connected) throw new Exception(TR.Translate("AZ6qmg-130", "Device is not connected."));

            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
            finally
            {
                // The terminal connection is always closed, whether the check passed or not.
                if (term != null) DeviceExchangerBase.CloseTerminalConnection(term);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Written from its caller (026's TerminalConnector uploading to the server): the units book goes to the data server
        /// (SetUnitsBook, whose completion event the SOAP client declares).
        /// </summary>
        public void SetUnits(UnitsBook units)
        {
            try
            {
                // The guard needs only a selected database, but the units book is sent as XML
                // through the server client.
                CheckCommonInitialization();
                DataStorage.SetUnitsBook(ToXml(units));
            }
            catch (Exception exp)
            {
                ProcessException(exp);
                throw;
            }
        }
    }
    #endregion
}
