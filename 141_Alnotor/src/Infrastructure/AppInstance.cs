/*
 * Represents one installed database instance: its identity, display name, working folder and the
 * settings and application description files kept in that folder. CreateFromTemplate and
 * CreateRemoteConnection build a new instance and its settings object but do not write settings
 * files; the caller persists them through SaveSettings. TemplateProcessingForRemoteConnection then
 * fetches or loads the description and hands off to InstallByRemoteConnection. Settings and
 * description are cached in fields shared by several members and cleared by Refresh. Other members
 * build network info for clients and copy or remove service files in the instance folder.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using Alnotor.Reflect;
using Alnotor.Common;
using MultiLang;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Exposed to COM with a fixed GUID and ProgId; the AutoDual class interface publishes public
    /// members, except those marked ComVisible(false), which COM clients cannot see.
    /// </summary>
    [ComVisible(true), Guid("9BAA26E4-E08E-4E30-BCB7-19E482B7E1BA"),
    ProgId("Alnotor.Infrastructure.AppInstance"),
    ClassInterface(ClassInterfaceType.AutoDual), ReflectionAlias("БазаСМАРТС")]
    public class AppInstance : ReflectBase, INotifyPropertyChanged
    {
        #region Initialize
        /// <summary>
        /// Folders and Urls receive this instance so they can derive their paths from it. Id gets a
        /// fresh GUID here, so every instance has an identifier even before a factory method
        /// assigns one.
        /// </summary>
        public AppInstance()
        {
            Folders = new FolderInfo(this);
            Urls = new UrlInfo(this);

            this.Id = System.Guid.NewGuid().ToString();
        }

        #region Version 2
        /// <summary>
        /// Returns null when the user declines the compatibility warning, and settings is then
        /// null. Otherwise it returns an instance with an id, a unique name and a chosen folder
        /// path. Settings come from the template, or from local-database defaults. Nothing is
        /// created on disk here. A template without a description throws before any prompt.
        /// </summary>
        public static AppInstance CreateFromTemplate(AppsManager mgr, AppDescriptionTemplateReference template, out AppInstanceSettings settings)
        {
            var descr = template.AppDescription;
            if (descr == null)
            {
                throw new Exception(TR.Translate("Инициализация_нет_описания_в_шаблоне", "No description in the application template."));
            }

            // Assigned before the prompt so the early return below leaves the caller with null
            // settings rather than an unassigned out value.
            settings = null;

            try
            {
                // Only NotSupportedException is caught, so a version check failure becomes a
                // question to the user; any other exception from the version lookup propagates.
                CheckRequirements(descr);
            }
            catch (NotSupportedException exc)
            {
                // Any answer other than Yes cancels creation.
                if (MessageBox.Show(string.Format(TR.Translate("Инициализация_предупреждение_о_несовместимости", "{0}\r\nIt may cause incorrect database operation!\r\nContinue anyway?"), exc.Message),
                    TR.Translate("Инициализация_заголовок_предупреждения", "Install ZalvaVik database"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return null;
                }
            }

            var newInstance = new AppInstance();
            newInstance.AppId = descr.AppId;
            newInstance.Id = System.Guid.NewGuid().ToString();
            if (mgr == null)
            {
                mgr = new AppsManager();
            }

            // Existing instances are compared case-insensitively by Id. On the first match a new
            // GUID is drawn and the scan ends at that match.
            var insts = mgr.GetAppInstances(true);
            foreach (AppInstance inst in insts)
            {
                if (inst.Id.ToLower() == newInstance.Id.ToLower())
                {
                    newInstance.Id = System.Guid.NewGuid().ToString();
                    break;
                }
            }

            // The manager derives a name from the application name that differs from existing
            // instance names.
            newInstance.Name = mgr.GenerateUniqueAppInstanceName(descr.AppName);

            // Folder choice falls through three candidates under the platform's default bases
            // directory: the sanitized name, then the sanitized id, then a new random GUID. For
            // example, name "Store" maps to <bases>\Store; if that exists, <bases>\<id> is tried.
            // The path is only assigned; the directory is not created.
            var workDir = Path.Combine(newInstance.Folders.PlatformDefaultBasesDir, newInstance.Name.CleanForFileName());
            if (!Directory.Exists(workDir))
            {
                newInstance.Folder = workDir;
            }
            else
            {
                workDir = Path.Combine(newInstance.Folders.PlatformDefaultBasesDir, newInstance.Id.CleanForFileName());
                if (!Directory.Exists(workDir))
                {
                    newInstance.Folder = workDir;
                }
                else
                {
                    newInstance.Folder = Path.Combine(newInstance.Folders.PlatformDefaultBasesDir, Guid.NewGuid().ToString());
                }
            }

            // Template defaults take precedence; without them, settings for a local database are
            // built from the description.
            settings = template.DefaultSettings;
            if (settings == null)
            {
                settings = AppInstanceSettings.CreateNewForLocalDB(descr);
            }

            return newInstance;
        }

        public static void CheckRequirements(AppDescription descr)
        {
            Version v = PlatformComponents.GetMsiPlatformVersion();
            if (v.Build == 35 || v.Build == 0)
            {
                if (v < descr.MinPlatform35Version)
                {
                    throw new NotSupportedException(string.Format(TR.Translate("Инициализация_неподходящая_35_версия_платформы", "The installed platform version '{1}' is lower than the one that is recommended for this application '{0}'."), descr.MinPlatform35Version, v));
                }
            }
            else if (v < descr.MinPlatformVersion)
            {
                throw new NotSupportedException(string.Format(TR.Translate("Инициализация_неподходящая_2_версия_платформы", "The installed platform version '{1}' is lower than the one that is recommended for this application '{0}'."), descr.MinPlatformVersion, v));
            }
        }

        /// <summary>
        /// Builds an instance for a database hosted on another machine. The URI host must not be
        /// local unless allowLocal is set. The URI path carries the server-side instance id, and
        /// the server must report Server mode. When withTemplateWork is true, template processing
        /// runs silently, so template failures are only logged.
        /// </summary>
        public static AppInstance CreateRemoteConnection(AppsManager mgr, Uri remoteConnectionUri, out AppInstanceSettings settings, bool withTemplateWork = true, bool allowLocal = false)
        {
            // Lower-cased so the checks against "localhost" and the machine name ignore case; the
            // machine name is lowered as well.
            var host = remoteConnectionUri.Host.ToLower();
            if (!allowLocal)
            {
                if (host == "localhost" || host == "127.0.0.1" || host == Environment.MachineName.ToLower())
                {
                    throw new Exception(string.Format(TR.Translate("RemoteFail_CantPoint_LocalBase", "Cannot create remote connection. Connection string '{0}' points to local database."),
                        remoteConnectionUri.ToString()));
                }
            }

            var appInstanceId = remoteConnectionUri.AbsolutePath.Trim(new[] { '/' });
            if (string.IsNullOrEmpty(appInstanceId))
            {
                throw new Exception(string.Format(TR.Translate("RemoteFail_IdNotFoundUsingConnectString", "Cannot create remote connection. Connection string '{0}' does not contain ID of the database for connection."), 
                    remoteConnectionUri.ToString()));
            }

            if (mgr == null)
            {
                mgr = new AppsManager();
            }

            var newInstance = new AppInstance();
            newInstance.Id = Guid.NewGuid().ToString();
            string strXml;
            try
            {
                // Only WebException is wrapped into a message naming the connection string; other
                // exceptions from the service call propagate unchanged.
                var ms = ManagerService.CreateManagerService(remoteConnectionUri.ToString());
                ms.Timeout = 10 * 1000;
                strXml = ms.GetServerAppInstanceById(appInstanceId);
            }
            catch (System.Net.WebException ex)
            {
                throw new Exception(string.Format(TR.Translate("RemoteFail_Using_connectionString", "Cannot create remote connection using connection string '{0}'."),
                    remoteConnectionUri.ToString()), ex);
            }
            // A null or empty reply means the server has no instance with that id.
            if (string.IsNullOrEmpty(strXml))
            {
                throw new Exception(string.Format(TR.Translate("RemoteFail_No_RemotDB_forConnectString", "Cannot create remote connection. Remote database for connection string '{0}' not found."),
                        remoteConnectionUri.ToString()));
            }

            var serverAppInstanceInfo = AppInstanceInfo.Deserialize(strXml);
            // A server database switched out of Server mode cannot be reached remotely, so the
            // connection is refused.
            if (serverAppInstanceInfo.AppMode != AppInstanceMode.Server)
            {
                throw new Exception(string.Format(TR.Translate("RemoteFail_Bad_RemoteDB_forConnectString", "Cannot create remote connection using string '{0}'. Database switched to serverless direct operation mode."),
                        remoteConnectionUri.ToString()));
            }
            // This AppId is what TemplateProcessingForRemoteConnection later matches against
            // installed templates.
            newInstance.AppId = serverAppInstanceInfo.AppId;

            // The name is "Connecting to <server instance name>", made unique by the manager.
            newInstance.Name = mgr.GenerateUniqueAppInstanceName(string.Format("{0} {1}", TR.Translate("notification_proccess_Название_процесса_подключение_к", "Connecting to"), serverAppInstanceInfo.Name));

            // Folder fallback chain: the sanitized name, then the name with a "ddMMyyyy_HHss"
            // timestamp suffix, then the instance id, then a random GUID. Only the first three are
            // checked for existence. The directory is created later, if at all, by template
            // processing.
            var workDir = Path.Combine(newInstance.Folders.PlatformDefaultBasesDir, newInstance.Name.CleanForFileName());
            if (Directory.Exists(workDir))
            {
                workDir = Path.Combine(newInstance.Folders.PlatformDefaultBasesDir, string.Format("{0}_{1}", newInstance.Name.CleanForFileName(), DateTime.Now.ToString("ddMMyyyy_HHss")));

                if (Directory.Exists(workDir))
                {
                    workDir = Path.Combine(newInstance.Folders.PlatformDefaultBasesDir, newInstance.Id.CleanForFileName());
                    if (Directory.Exists(workDir))
                    {
                        workDir = Path.Combine(newInstance.Folders.PlatformDefaultBasesDir, Guid.NewGuid().ToString());
                    }
                }
            }
            
            newInstance.Folder = workDir;

            settings = AppInstanceSettings.CreateNewForRemoteConnection();
            settings.MSServerAddress = !string.IsNullOrEmpty(serverAppInstanceInfo.MSServerAddress) ? serverAppInstanceInfo.MSServerAddress : 
                string.Format("{0}://{1}:{2}", remoteConnectionUri.Scheme, remoteConnectionUri.Host, remoteConnectionUri.Port);
            settings.ServerAppInstanceId = appInstanceId;
            settings.ServerAppInstanceName = serverAppInstanceInfo.Name;
            settings.HasServerAuth = serverAppInstanceInfo.HasServerAuth;

            // Without template work nothing touches the disk; the caller can run
            // TemplateProcessingForRemoteConnection later with the same instance and settings.
            if (!withTemplateWork)
            {
                return newInstance;
            }
            TemplateProcessingForRemoteConnection(newInstance, settings, true);
            return newInstance;
        }

        /// <summary>
        /// Obtains the application description, first from the instance folder, else by downloading
        /// it from the server and writing it as AppDescription.xml. It then installs the first
        /// installed template whose AppId and AppVersion both match. No matching template is not an
        /// error; the method just returns. When silent is true, any failure, including a
        /// description that could not be obtained, is logged at Info level and swallowed. When
        /// silent is false, it is rethrown.
        /// </summary>
        public static void TemplateProcessingForRemoteConnection(AppInstance newInstance, AppInstanceSettings settings, bool silent)
        {
            var ms = ManagerService.CreateManagerService(settings.MSServerAddress);
            ms.Timeout = 30 * 1000;

            AppDescription descr = null;
            try
            {
                // Any failure to load from the folder, including a missing folder or file, falls
                // through to the server download.
                descr = AppDescription.LoadFromFolder(newInstance.Folder);
            }
            catch
            {
                try
                {
                    var binFile = ms.GetServerAppDescriptionFileById(settings.ServerAppInstanceId);
                    if ((binFile != null) && (binFile.Length > 0))
                    {
                        // Created here because CreateRemoteConnection only assigned the path.
                        if (!Directory.Exists(newInstance.Folder))
                        {
                            Directory.CreateDirectory(newInstance.Folder);
                        }

                        // FileMode.Create overwrites an existing file. The same bytes are then
                        // parsed from memory, so the saved file and the loaded description are
                        // identical.
                        using (var stream = new FileStream(Path.Combine(newInstance.Folder, "AppDescription.xml"), FileMode.Create))
                        {
                            stream.Write(binFile, 0, binFile.Length);
                        }
                        using (var ms2 = new MemoryStream(binFile))
                        {
                            descr = AppDescription.LoadFromStream(ms2);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Download or parse errors are only logged; descr stays null and the check
                    // below turns that into the "failed to download" exception.
                    Log.Write(exc);
                }
            }

            try
            {
                if (descr == null)
                {
                    throw new Exception(TR.Translate("Ошибка_звгрузки_файла_описания_шаблона_с_сервера", "Failed to download AppDescription from server"));
                }

                // A new manager is used here, independent of any manager the creating call
                // received.
                var appsMgr = new AppsManager();
                var templates = appsMgr.GetAppTemplateList();
                foreach (AppDescriptionTemplateReference templ in templates)
                {
                    // newInstance.AppId reads through CurrentAppDescription. If this is its first
                    // read, the description is loaded from the folder, so once AppDescription.xml
                    // is present the id comes from that file rather than from the value set from
                    // the server.
                    if ((templ.AppDescription.AppId == newInstance.AppId)
                        && (templ.AppDescription.AppVersion == descr.AppVersion))
                    {
                        // The first match is installed and ends processing; the bool returned by
                        // the install step is not examined.
                        InstallByRemoteConnection(newInstance, settings, templ);
                        return;
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Write(TR.Translate("Тело_уведомления_сообщения_об_обработке_шаблона_инициализации_при_создании_подключения", "Processing application template for remote connection"), exc, Log.LogType.Info);
                if (!silent)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The template assembly may supply a callback. OnBeforeInstall, called with false for a
        /// remote install, can veto: with an error it throws that error, without one the method
        /// returns false and nothing is extracted. Otherwise the files listed by
        /// OnRemoteInstall.xml in the template are extracted into the instance folder, and
        /// OnAfterInstall runs last.
        /// </summary>
        static bool InstallByRemoteConnection(AppInstance appInstance, AppInstanceSettings appSettings, AppDescriptionTemplateReference appTemplate)
        {
            var templateCallback = AppTemplateFile.GetTemplateInstallCallbackFromAssembly(appTemplate.TemplateFileName);
            if (templateCallback != null)
            {
                Exception err;
                if (!templateCallback.OnBeforeInstall(appInstance, appSettings, false, out err))
                {
                    if (err != null)
                    {
                        throw err;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            AppTemplateFile.ExtractByXml(appTemplate.TemplateFileName, "OnRemoteInstall.xml", appInstance.Folder, templateCallback);

            if (templateCallback != null)
            {
                templateCallback.OnAfterInstall(appInstance, appSettings, false);
            }
            return true;
        }

        /// <summary>
        /// Runs only the pre-install callback, with true for a folder-based install, and extracts
        /// nothing. It returns true when the template has no callback or the callback approves,
        /// false when it vetoes without an error, and throws the error when it supplies one.
        /// </summary>
        public static bool InstallByFolder(AppInstance appInstance, AppInstanceSettings appSettings, AppDescriptionTemplateReference appTemplate)
        {
            var templateCallback = AppTemplateFile.GetTemplateInstallCallbackFromAssembly(appTemplate.TemplateFileName);
            if (templateCallback != null)
            {
                Exception err;
                if (!templateCallback.OnBeforeInstall(appInstance, appSettings, true, out err))
                {
                    if (err != null)
                    {
                        throw err;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion

        #endregion

        #region Public properies
        /// <summary>
        /// Id has no change notification, unlike Name, Folder and Comment.
        /// </summary>
        string _strId;
        /// <summary>
        /// Returns application id
        /// </summary>
        [ReflectionAlias("Ид")]
        public string Id
        {
            get { return _strId; }
            set { _strId = value; }
        }

        string _strName;
        /// <summary>
        /// Gets application instance name
        /// </summary>
        [ReflectionAlias("Имя")]
        public string Name
        {
            get { return _strName; }
            set
            {
                _strName = value;
                OnPropertyChanged("Name");
            }
        }

        string _strFolder;
        /// <summary>
        /// Gets application installation folder
        /// </summary>
        [ReflectionAlias("РабочийКаталог")]
        public string Folder
        {
            get
            {
                return _strFolder;
            }
            set
            {
                _strFolder = value;

                OnPropertyChanged("Folder");
            }
        }

        /// <summary>
        /// Backing store shared with GetAppDescription and cleared by Refresh.
        /// </summary>
        AppDescription _currentAppDescription;
        /// <summary>
        /// Cleared after the first attempt whether or not loading succeeded, so a missing
        /// description is not retried on every access. Refresh resets only the backing field, not
        /// this flag, so after Refresh the property yields null until GetAppDescription reloads the
        /// field.
        /// </summary>
        bool _firstGetCurrentAppDescription = true;
        AppDescription CurrentAppDescription
        {
            // Load failures are swallowed here, unlike in GetAppDescription, so property getters
            // such as AppId and AppName never throw because of a missing description file.
            get
            {
                if (_firstGetCurrentAppDescription)
                {
                    try
                    {
                        _currentAppDescription = GetAppDescription();
                    }
                    catch
                    {
                    } // ignore any exception

                    _firstGetCurrentAppDescription = false;
                }

                return _currentAppDescription;
            }
        }

        string _strAppId;
        /// <summary>
        /// Gets id of the associated application
        /// </summary>
        [ReflectionAlias("ИдПриложения")]
        public string AppId
        {
            // A loaded description's AppId always wins; the stored value is used only when no
            // description could be loaded from the folder.
            get
            {
                if (CurrentAppDescription == null)
                {
                    return _strAppId;
                }

                return CurrentAppDescription.AppId;
            }
            set
            {
                _strAppId = value;
            }
        }

        /// <summary>
        /// Gets associated application install info
        /// </summary>
        [ReflectionAlias("Приложение")]
        public App App
        {
            // Looks up the installed application by this instance's AppId, passing the cached
            // description along.
            get { return Apps.FindById(this.AppId, CurrentAppDescription); }
        }

        /// <summary>
        /// Gets associated application name
        /// </summary>
        [ReflectionAlias("ИмяПриложения")]
        public string AppName
        {
            // Fallback chain: description name, then the installed application's name, then a
            // translated "Unknown".
            get
            {
                if (CurrentAppDescription != null)
                {
                    return CurrentAppDescription.AppName;
                }
                var app = this.App;
                if (app != null)
                {
                    return app.Name;
                }

                return TR.Translate("Неизвестное_приложение", "Unknown");
            }
        }

        string _strComment;
        /// <summary>
        /// Gets associated application comment
        /// </summary>
        [ReflectionAlias("Комментарий")]
        public string Comment
        {
            get { return _strComment; }
            set
            {
                _strComment = value;
                OnPropertyChanged("Comment");
            }
        }

        /// <summary>
        /// Written as an XML attribute and hidden from COM; the private setter means it is assigned
        /// only in the constructor.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        [ComVisible(false)]
        public FolderInfo Folders { get; private set; }

        [XmlSerializable(XmlSerializationType.Attribute)]
        [ComVisible(false)]
        public UrlInfo Urls { get; private set; }

        /// <summary>
        /// Created lazily on first use and kept for the object's lifetime; Refresh does not reset
        /// it.
        /// </summary>
        ConnectionBarcode barcode;
        /// <summary>
        /// Gets barcode for connection to this app instance
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        [ComVisible(false)]
        public ConnectionBarcode ConnectionBarcode
        {
            get
            {
                if (barcode == null)
                {
                    barcode = new ConnectionBarcode(this);
                }

                return barcode;
            }
        }

        [ReflectionAlias("СтрокаПодключения")]
        public string ConnectionString
        {
            // The connection string comes from the barcode object, so it reflects whatever that
            // object derives from this instance.
            get { return this.ConnectionBarcode.ConnectionString; }
        }
        #endregion

        #region Open / Save
        /// <summary>
        /// Gets app settings from the saved settings file
        /// </summary>
        /// <returns>Returns app settings loaded from file</returns>
        [ReflectionAlias("ПолучитьНастройки")]
        public AppInstanceSettings GetSettings()
        {
            // Validates that the folder and settings.xml exist, loads the settings and stamps this
            // instance's Id into them. Every failure is logged and rethrown, so callers see the
            // original exception.
            try
            {
                // check that directory exists
                if (!Directory.Exists(Folder))
                {
                    throw new ArgumentException(string.Format(TR.Translate("Указанный_каталог_приложения_не_существует", "Application directory '{0}' does not exist!"), Folder));
                }

                // check that file exists
                var fileName = Path.Combine(Folder, "settings.xml");
                if (!File.Exists(fileName))
                {
                    throw new Exception(string.Format(TR.Translate("В_каталоге_нет_файла_основных_настроек", "No application basic settings file '{0}'!"), fileName));
                }

                // load settings from file
                var settings = AppInstanceSettings.LoadSettings(Folder);
                if (settings != null)
                {
                    settings.InternalSetAppInstanceId(Id);
                }
                // Overwrites the cache on every call, even with null, so CacheSettings always sees
                // the latest read.
                _currentSettings = settings;
                return settings;
            }
            catch (Exception exc)
            {
                Log.Write(exc);
                throw;
            }
        }

        AppInstanceSettings _currentSettings;
        /// <summary>
        /// Возвращает кешированные текущие настройки. Если их еще нет в кеше, то выбираем из файла и затем помещаем в кеш.
        /// </summary>
        [ComVisible(false)]
        public AppInstanceSettings CacheSettings
        {
            // The first access reads from disk through GetSettings and therefore throws when the
            // folder or settings file is missing. A null load result is not retained, so the next
            // access reads again.
            get
            {
                if (_currentSettings == null)
                {
                    _currentSettings = GetSettings();
                }

                return _currentSettings;
            }
        }

        /// <summary>
        /// Returns application description from the installed folder
        /// </summary>
        /// <returns></returns>
        [ReflectionAlias("ПолучитьОписаниеПриложения")]
        public AppDescription GetAppDescription()
        {
            // Loads the description once into the field shared with CurrentAppDescription. A
            // failed load is logged and rethrown without caching anything, so the next call tries
            // again.
            try
            {
                if (_currentAppDescription == null)
                {
                    _currentAppDescription = AppDescription.LoadFromFolder(Folder);
                }
                return _currentAppDescription;
            }
            catch (Exception exc)
            {
                Log.Write(TR.Translate("Бфайл_описания_приложения", "Failed to get application description"), exc);
                throw;
            }
        }

        /// <summary>
        /// Saves application instance settings to the basic settings file
        /// </summary>
        /// <param name="settings">Object with the settings to be saved</param>
        [ReflectionAlias("СохранитьНастройки")]
        [Intellisense(false)]
        public void SaveSettings(AppInstanceSettings settings)
        {
            try
            {
                // The folder is created with full rights first, so the existence check that
                // follows fails only if that creation did not yield a directory.
                FolderInfo.CreateDirWithFullRights(Folder);

                // check that directory exists
                if (!Directory.Exists(Folder))
                {
                    throw new ArgumentException(string.Format(TR.Translate("Указанный_каталог_приложения_не_существует", "Application directory '{0}' does not exist!"), Folder));
                }

                // save settings to file
                AppInstanceSettings.SaveSettings(settings, Folder, true);
            }
            catch (Exception exc)
            {
                Log.Write(exc);
                throw;
            }
        }

        /// <summary>
        /// Saves application instance custom settings to the file
        /// </summary>
        /// <param name="settings">Object with the settings to be saved</param>
        [ComVisible(false)]
        [Intellisense(false)]
        public void SaveCustomSettings(AppInstanceSettings settings)
        {
            // Same folder preparation as SaveSettings, but the settings go through the
            // custom-settings writer; the cache is likewise left unchanged.
            try
            {
                FolderInfo.CreateDirWithFullRights(Folder);

                // check that directory exists
                if (!Directory.Exists(Folder))
                {
                    throw new ArgumentException(string.Format(TR.Translate("Указанный_каталог_приложения_не_существует", "Application directory '{0}' does not exist!"), Folder));
                }

                // save settings to file
                AppInstanceSettings.SaveCustomSettings(settings, Folder);
            }
            catch (Exception exc)
            {
                Log.Write(exc);
                throw;
            }
        }

        /// <summary>
        /// Удаляет сохраненные в памяти копии файлов, чтобы при следующем обращении произошло чтение настроек с диска.
        /// </summary>
        [ReflectionAlias("Обновить")]
        public void Refresh()
        {
            // Only the settings and description caches are cleared; Folders, Urls and the barcode
            // keep their state.
            _currentSettings = null;
            _currentAppDescription = null;
        }
        #endregion

        #region Common methods

        /// <summary>
        /// for debug
        /// </summary>
        /// <returns></returns>
        override public string ToString()
        {
            // For example, name "Store" and folder C:\Bases\Store give "Store ['C:\Bases\Store']".
            return _strName + " ['" + _strFolder + "']";
        }
        #endregion

        #region Serialization
        /// <summary>
        /// All three serialization members go through the shared AppsManager.Serializer.
        /// </summary>
        [ComVisible(false)]
        [Intellisense(false)]
        public string Serialize()
        {
            return AppsManager.Serializer.Serialize(this);
        }

        [Intellisense(false)]
        public static AppInstance Deserialize(string strXml)
        {
            return (AppInstance)AppsManager.Serializer.Deserialize(strXml);
        }

        [ComVisible(false)]
        [Intellisense(false)]
        public AppInstance Clone()
        {
            // The copy is produced by a serialize and deserialize round trip, so it carries
            // whatever the serializer writes and is a separate object from this one.
            var srtXml = AppsManager.Serializer.Serialize(this);

            return AppsManager.Serializer.Deserialize(srtXml) as AppInstance;
        }
        #endregion

        #region Network
        static AppInstanceInfo ReplaceHostNameWithIp(AppInstanceInfo info)
        {
            var res = new AppInstanceInfo();

            res.AppComment = info.AppComment;
            res.AppDescription = info.AppDescription;
            res.AppId = info.AppId;
            res.AppInstance = info.AppInstance;
            res.AppMode = info.AppMode;
            res.AppName = info.AppName;
            res.AppSettings = info.AppSettings;
            res.Comment = info.Comment;
            res.DataServerPort = info.DataServerPort;
            res.DataServerUseHttps = info.DataServerUseHttps;
            res.Id = info.Id;
            res.DataServerUrl = info.DataServerUrl;
            res.IsDataServerActive = info.IsDataServerActive;
            res.IsDataServerEnabled = info.IsDataServerEnabled;
            res.IsDemo = info.IsDemo;
            res.PrintServerUrl = info.PrintServerUrl;
            res.IsPrintServerActive = info.IsPrintServerActive;
            res.IsPrintServerEnabled = info.IsPrintServerEnabled;

            res.MSServerAddress = info.MSServerAddress;
            res.MSServerIp = info.MSServerIp;
            res.Name = info.Name;
            res.PrintServerPort = info.PrintServerPort;
            res.PrintServerUseHttps = info.PrintServerUseHttps;
            res.HasServerAuth = info.HasServerAuth;

            try
            {
                var uriMs = new Uri(res.MSServerAddress);
                if ((uriMs.HostNameType != UriHostNameType.IPv4))
                {
                    res.MSServerAddress = String.Format("{0}://{1}:{2}", uriMs.Scheme, res.MSServerIp, uriMs.Port);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                var uriDs = new Uri(res.DataServerUrl);
                if ((uriDs.HostNameType != UriHostNameType.IPv4))
                {
                    res.DataServerUrl = string.Format("{0}://{1}:{2}/{3}", uriDs.Scheme, res.MSServerIp, uriDs.Port, uriDs.PathAndQuery);
                }
            }
            catch (Exception)
            {
            }

            try
            {
                var uriPs = new Uri(res.PrintServerUrl);
                if ((uriPs.HostNameType != UriHostNameType.IPv4))
                {
                    res.PrintServerUrl = string.Format("{0}://{1}:{2}/{3}", uriPs.Scheme, res.MSServerIp, uriPs.Port, uriPs.PathAndQuery);
                }
            }
            catch (Exception)
            {
            }

            return res;
        }

        /// <summary>
        /// Builds the info clients use to reach this instance and reloads settings from disk, which
        /// also refreshes the settings cache. Mode and authentication come from settings. In local
        /// server mode, the HTTPS flags come from the service settings. URLs are filled only when
        /// fillUrls is set and the mode is Server. The remote branch asks the remote side for its
        /// addresses and falls back to the last saved snapshot file; the local branch picks a
        /// network adapter address.
        /// </summary>
        [ComVisible(false)]
        [Intellisense(false)]
        public AppInstanceInfo CreateAppInstanceInfo(bool fillUrls, bool replaceHostNamesWithIp = false)
        {
            var settings = GetSettings();

            var res = new AppInstanceInfo
            {
                Id = Id,
                Name = Name,
                Comment = Comment,
                AppId = AppId,
                AppName = AppName,
                AppInstance = this,
            };
            res.AppSettings = settings;

            res.MSServerAddress = settings.MSServerAddress;

            res.AppMode = settings.Mode;
            res.HasServerAuth = settings.HasServerAuth;

            if (settings.LocalServerMode)
            {
                res.DataServerUseHttps = settings.ServerSettings.DataService.UseHttps;
                if (settings.ServerSettings.PrintService.Enabled)
                {
                    res.PrintServerUseHttps = settings.ServerSettings.PrintService.UseHttps;
                }
            }

            if (fillUrls && (res.AppMode == AppInstanceMode.Server))
            {
                if (settings.RemoteServerMode)
                {
                    try
                    {
                        // Network or server errors anywhere in this block, except the snapshot
                        // write, send control to the snapshot fallback below.
                        var remoteInfo = settings.GetRemoteAppInstanceInfo();
                        if (remoteInfo != null)
                        {
                            res.MSServerIp = remoteInfo.MSServerIp;

                            res.DataServerPort = remoteInfo.DataServerPort;
                            res.DataServerUrl = remoteInfo.DataServerUrl;

                            res.PrintServerPort = remoteInfo.PrintServerPort;
                            res.PrintServerUrl = remoteInfo.PrintServerUrl;

                            // HTTPS is assumed when the remote flag says so or the URL begins with
                            // "https". For example, an https URL with the flag false still yields
                            // true.
                            res.DataServerUseHttps = remoteInfo.DataServerUseHttps || ((remoteInfo.DataServerUrl != null) && remoteInfo.DataServerUrl.StartsWith("https"));
                            res.PrintServerUseHttps = remoteInfo.PrintServerUseHttps || ((remoteInfo.PrintServerUrl != null) && remoteInfo.PrintServerUrl.StartsWith("https"));

                            if (replaceHostNamesWithIp)
                            {
                                res = ReplaceHostNameWithIp(res);
                            }
                        }

                        // Saves a snapshot to the instance folder so the fallback below has data
                        // when the remote side is unreachable; write errors are ignored.
                        try
                        {
                            var fn = Path.Combine(Folder, AppInstanceInfo.appInfoName);
                            AppsManager.Serializer.Serialize(res, fn);
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                        // With no snapshot file, res keeps only the locally filled fields. With
                        // one, the snapshot replaces res, but it takes the current instance,
                        // settings and mode.
                        var fn = Path.Combine(Folder, AppInstanceInfo.appInfoName);
                        if (File.Exists(fn))
                        {
                            var prevInfo = AppsManager.Serializer.DeserializeFile(fn) as AppInstanceInfo;
                            prevInfo.AppInstance = res.AppInstance;
                            prevInfo.AppSettings = res.AppSettings;
                            prevInfo.AppMode = res.AppMode;
                            res = prevInfo;
                        }
                    }
                }
                else
                {
                    // Skips "localhost" and 127.0.0.x addresses. A link-local 169.254.x address is
                    // kept but the search continues, and the first other address stops it. For
                    // example, adapters [loopback, link-local, routable] end with the routable
                    // address. If only link-local addresses exist, the last one seen remains.
                    foreach (NetworkAdapter nItem in NetworkAdapter.GetNetworkAdapters(true))
                    {
                        if ((nItem.IPAddress != "localhost") && (!nItem.IPAddress.StartsWith("127.0.0.")))
                        {
                            res.MSServerIp = nItem.IPAddress;
                            if (!nItem.IPAddress.StartsWith("169.254."))
                            {
                                break;
                            }
                        }
                    }
                }

                // URLs from settings overwrite those copied from the remote info. A getter that
                // throws marks the service as disabled instead of failing the whole call.
                try
                {
                    res.DataServerUrl = settings.GetDataServerAddress();
                    res.IsDataServerEnabled = true;
                }
                catch
                {
                    res.IsDataServerEnabled = false;
                }

                try
                {
                    res.PrintServerUrl = settings.GetPrintServerAddress();
                    res.IsPrintServerEnabled = true;
                }
                catch
                {
                    res.IsPrintServerEnabled = false;
                }

                // Applied to the final result, so it also covers snapshot data and the local
                // adapter address.
                if (replaceHostNamesWithIp)
                {
                    res = ReplaceHostNameWithIp(res);
                }
            }

            return res;
        }

        [ComVisible(false)]
        [Intellisense(false)]
        public DataStorage GetDataStorage()
        {
            // Reads settings from disk on every call rather than using CacheSettings.
            return GetSettings().GetDataStorage();
        }
        #endregion

        #region Server
        /// <summary>
        /// Requires the platform data service directory. It mirrors the platform's data service bin
        /// tree into the instance's bin path, creating directories before copying files so every
        /// copied file has a target folder. Target paths come from replacing the platform prefix in
        /// each path: &lt;pac&gt;\sub\a.dll becomes &lt;db&gt;\sub\a.dll. Existing files are
        /// overwritten. Finally, the top-level .asmx files are copied into the instance's data
        /// service path.
        /// </summary>
        [ComVisible(false)]
        [Intellisense(false)]
        public void BindDataServiceToDBFolder()
        {
            var fn = this.Folders.DataServicePath;

            if (!System.IO.Directory.Exists(Folders.PlatformDataServiceDir))
            {
                throw new Exception(TR.Translate("Работа_с_сервером_Отсутствует_или_повреждена_платформа", "Application not installed or installed incorrectly."));
            }

            var dirInPac = FolderInfo.GetPlatformDataServiceBinDir();
            var dirInDb = Folders.DataServiceBinPath;

            var dirs = System.IO.Directory.GetDirectories(dirInPac, "*", System.IO.SearchOption.AllDirectories);
            foreach (var i in dirs)
            {
                System.IO.Directory.CreateDirectory(i.Replace(dirInPac, dirInDb));
            }

            var files = System.IO.Directory.GetFiles(dirInPac, "*.*", System.IO.SearchOption.AllDirectories);
            foreach (var i in files)
            {
                System.IO.File.Copy(i, i.Replace(dirInPac, dirInDb), true);
            }

            var dirts = System.IO.Directory.GetFiles(FolderInfo.GetPlatformDataServiceDir(), "*.asmx");
            var dir = Folders.DataServicePath;

            foreach (var i in dirts)
            {
                System.IO.File.Copy(i, System.IO.Path.Combine(dir, System.IO.Path.GetFileName(i)), true);
            }
        }

        /// <summary>
        /// Deletes only the top-level .asmx files; the copied binaries stay, so binding again just
        /// restores the service files.
        /// </summary>
        [ComVisible(false)]
        [Intellisense(false)]
        public void UnbindDataServiceFromDBFolder()
        {
            var dir = Folders.DataServicePath;
            var files = System.IO.Directory.GetFiles(dir, "*.asmx");
            foreach (var i in files)
            {
                System.IO.File.Delete(i);
            }
        }

        /// <summary>
        /// Requires the platform print service directory. It copies only top-level .dll files from
        /// the platform print bin directory, with no subfolders, then the top-level .asmx files,
        /// overwriting existing ones. File.Copy throws if a target folder is missing, because this
        /// method creates none.
        /// </summary>
        [ComVisible(false)]
        [Intellisense(false)]
        public void BindPrintServiceToDBFolder()
        {
            var fn = this.Folders.PrintServicePath;

            if (!System.IO.Directory.Exists(Folders.PlatformPrintServiceDir))
            {
                throw new Exception(TR.Translate("Работа_с_сервером_Отсутствует_или_повреждена_платформа", "Application not installed or installed incorrectly."));
            }

            var dirts = System.IO.Directory.GetFiles(FolderInfo.GetPlatformPrintServiceBinDir(), "*.dll");
            var dir = Folders.PrintServiceBinPath;
            foreach (var i in dirts)
            {
                System.IO.File.Copy(i, System.IO.Path.Combine(dir, System.IO.Path.GetFileName(i)), true);
            }

            dirts = System.IO.Directory.GetFiles(FolderInfo.GetPlatformPrintServiceDir(), "*.asmx");
            dir = Folders.PrintServicePath;
            foreach (var i in dirts)
            {
                System.IO.File.Copy(i, System.IO.Path.Combine(dir, System.IO.Path.GetFileName(i)), true);
            }
        }

        /// <summary>
        /// Like the data service counterpart, removes only the .asmx entry files and leaves the
        /// copied .dll files in place.
        /// </summary>
        [ComVisible(false)]
        [Intellisense(false)]
        public void UnbindPrintServiceFromDBFolder()
        {
            var dir = Folders.PrintServicePath;
            var files = System.IO.Directory.GetFiles(dir, "*.asmx");
            foreach (var i in files)
            {
                System.IO.File.Delete(i);
            }
        }
        #endregion

        #region Auxiliary

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised by the Name, Folder and Comment setters; Id and AppId changes do not raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Обработка события изменения значения свойства
        /// </summary>
        /// <param name="name">Имя свойства, значение которого изменилось</param>
        protected void OnPropertyChanged(string name)
        {
            // Null when nobody has subscribed, in which case the change goes unannounced.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion
        #endregion
    }
}
