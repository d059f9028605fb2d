/*
 * Holds the settings of one database installation: its exchange mode, remote server address and
 * identifiers, proxy options and a tree of custom setting values inherited from SettingsValueBase.
 * Base settings are read from and written to settings.xml, with custom settings in a separate file
 * in the same directory. LocalServerMode and RemoteServerMode split Server mode by whether local
 * data-service settings exist and are enabled. In remote mode the overridden value accessors route
 * names that are not held locally to a proxy cache. That cache talks to a DataStorage web client
 * whose URL comes from server info fetched by GetRemoteAppInstanceInfo and cached for three
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Web;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Reflect;
using Alnotor.Common;
using Alnotor.Security;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Exposed to COM with an auto-dual class interface, and to scripts through the reflection
    /// aliases. Members marked ComVisible(false) stay usable from .NET but are hidden from COM
    /// clients.
    /// </summary>
    [ComVisible(true)]
    [Guid("27F62C10-AF45-4EC0-8B9C-8224E32E2A4B")]
    [ProgId("Alnotor.Infrastructure.AppInstanceSettings")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ReflectionAlias("НастройкиБазыСМАРТС")]
    public class AppInstanceSettings : SettingsValueBase
    {
        /// <summary>
        /// Class holding application launch mode parameters combining <see cref="AppInstanceMode"/> <see langword="enum"/> with additional boolean property determining direct-operation mode with remote server.
        /// </summary>
        public class AppModeView
        {
            /// <summary>
            /// Actual mode of data exchange.
            /// </summary>
            public AppInstanceMode Mode { get; set; }
            /// <summary>
            /// <see langword="true"/> if the application always works in a mode of interaction with a remote server. If this mode is activated, <see cref="AppInstanceSettings.GetDataStorage"/> method refers to a remote server instance directly.
            /// </summary>
            public bool Remote { get; set; }
            /// <summary>
            /// Alternative name of the mode.
            /// </summary>
            public string Description { get; set; }
            /// <summary>
            /// Name of the exchange mode.
            /// </summary>
            public string Alias { get; set; }

            /// <summary>
            /// View information about application operation mode by converting this object into a string.
            /// </summary>
            /// <returns>The <see cref="Alias"/> of the mode.</returns>
            public override string ToString() { return Alias; }
        }
        /// <summary>
        /// Access to additional settings of application installation as an object containing descriptions for modes of data exchange: <see cref="AppInstanceMode"/> <see langword="enum"/> and <see cref="Boolean"/> parameter determining availability of direct mode of operation with remote server.
        /// </summary>
        public AppModeView ModeView
        {
            get
            {
                // Built afresh on every read from the current Mode and RemoteServerMode, so it
                // always reflects the latest mode rather than a stored copy.
                return ModeViewHelper.GetModeView(Mode, RemoteServerMode);
            }
        }

        /// <summary>
        /// Obtain a list of mode views for all possible array combinations.
        /// </summary>
        /// <param name="full">
        /// <see langword="true"/> to receive the full modes list.
        /// <see langword="false"/> to receive the reduced modes list.
        /// </param>
        /// <returns>List of views for all possible system operation modes.</returns>
        public static List<AppModeView> GetModeViews(bool full = false)
        {
            // Delegates entirely to ModeViewHelper; the full flag only chooses which list that
            // helper returns.
            return ModeViewHelper.GetModeViews(full);
        }

        #region Accessors

        /// <summary>
        /// Empty until InternalSetAppInstanceId is called. Every lookup through AppsManager in this
        /// class returns an empty string or false while it is blank.
        /// </summary>
        public string appInstanceId = "";
        //Server fields
        private string msServerAddress = "";
        /// <summary>
        /// Read only in remote mode; with a local server, ServerAppInstanceId returns appInstanceId
        /// instead.
        /// </summary>
        private string serverAppInstanceId = "";
        private string _serverAppInstanceName = "";
        /// <summary>
        /// The same translated text is thrown by both the data and print address methods when a
        /// database does not use a server.
        /// </summary>
        private string SERVER_NOT_USED_FOR_APP = MultiLang.TR.Translate("AXsLHg-66", "Data server not used for this database.");
        private readonly string _protocolName_Http = "http";
        private readonly string _protocolName_Https = "https";
        private string PRINT_SERVER_NOT_USED = MultiLang.TR.Translate("AXsLLw-68", "Print server not used for this database.");
        /// <summary>
        /// Starts at DateTime.MinValue, so the first GetRemoteAppInstanceInfo call is always
        /// outside the three-second window and goes to the server.
        /// </summary>
        private DateTime cachingRemoteInfoTime = DateTime.MinValue;
        /// <summary>
        /// CreateNewForRemoteConnection replaces this with null, and that null is what makes
        /// IsLocalServerSettings false and the instance count as remote.
        /// </summary>
        private AppInstanceServerSettings _server = new AppInstanceServerSettings();
        private ConnectionIdentifyingRules connectionRules = new ConnectionIdentifyingRules();
        private List<ExchangeFolderSettings> exchangeFolders = new List<ExchangeFolderSettings>();
        /// <summary>
        /// Per-instance store for custom settings that live on the remote server. The overridden
        /// accessors use it only in RemoteServerMode.
        /// </summary>
        private readonly IAppInstanceSettingsProxyCache _appInstanceSettingsProxyCache = new AppInstanceSettingsProxyCache();

        [ReflectionAlias("АдресСервераСМАРТС")]
        public string MSServerAddress
        {
            get
            {
                // Device and Folder modes report no server address, whatever value is stored.
                if (Mode != AppInstanceMode.Server)
                {
                    return "";
                }

                if (IsLocalServerSettings())
                {
                    if (MainServerSettings.Current.IsHttps && MainServerSettings.Current.HttpsPort != 0)
                    {
                        return string.Format("https://{0}:{1}", Environment.MachineName, MainServerSettings.Current.HttpsPort).ToLower();
                    }
                    return string.Format("http://{0}:{1}", Environment.MachineName, MainServerSettings.Current.Port).ToLower();
                }
                // In remote mode the normalized value saved by the setter is returned through
                // HttpView.
                return msServerAddress.HttpView();
            }
            set
            {
                // Null and empty values are stored unchanged and skip normalization.
                if (!string.IsNullOrEmpty(value))
                {
                    string serverUrl = value.Trim();
                    string httpUrl = serverUrl.HttpView();
                    // If the text after HttpView is not an absolute URI, the Uri constructor
                    // throws and the previous address stays in place.
                    Uri uri = new Uri(httpUrl);
                    //if port is not specified, we assume it to be at the default port 10501
                    bool portSpecified = !uri.IsDefaultPort || httpUrl.IndexOf(uri.Host + ":" + uri.Port, StringComparison.OrdinalIgnoreCase) >= 0;
                    serverUrl = string.Format("{0}://{1}:{2}", uri.Scheme, uri.Host, (uri.Port > 0 && portSpecified) ? uri.Port : 10501).ToLower();
                    msServerAddress = serverUrl;
                    return;
                }
                msServerAddress = value;
            }
        }

        [ReflectionAlias("СерверныйИдентификаторПриложения")]
        public string ServerAppInstanceId
        {
            get
            {
                // Outside Server mode no identifier is reported, even if one was stored.
                if (Mode != AppInstanceMode.Server)
                {
                    return "";
                }

                // A local server hosts this same database, so its own id serves as the server-side
                // id.
                return LocalServerMode ? appInstanceId : serverAppInstanceId;
            }
            set
            {
                serverAppInstanceId = value;
            }
        }

        [ReflectionAlias("СерверноеИмяПриложения")]
        public string ServerAppInstanceName
        {
            get
            {
                if (Mode != AppInstanceMode.Server)
                {
                    return "";
                }
                // A local server needs no separate name, so only remote mode returns the stored
                // one.
                return LocalServerMode ? "" : _serverAppInstanceName;
            }
            set
            {
                _serverAppInstanceName = value;
            }
        }

        /// <summary>
        /// ProxyServer, ProxyPort, ProxyUser and ProxyPassword are applied to web clients by
        /// SetProxyProperties.
        /// </summary>
        [ReflectionAlias("ПроксиАдрес")]
        public string ProxyServer { get; set; }

        [ReflectionAlias("ПроксиПорт")]
        public string ProxyPort { get; set; }

        [ReflectionAlias("ПроксиПользователь")]
        public string ProxyUser { get; set; }

        [ReflectionAlias("ПроксиПароль")]
        public string ProxyPassword { get; set; }

        /// <summary>
        /// Get the current folder for exchange.
        /// </summary>
        [ReflectionAlias("ПолучитьТекущуюПапкуОбмена")]
        public string GetCurrentExchangeDataFolder()
        {
            // Without an id there is nothing to look up, so an empty folder is returned instead of
            // querying AppsManager.
            if (String.IsNullOrEmpty(appInstanceId))
            {
                return "";
            }

            // A new AppsManager is created on each call; the result is not cached in this object.
            AppsManager apps = new AppsManager();
            AppInstance application = apps.FindById(appInstanceId);

            if (application == null)
            {
                return "";
            }

            return application.Folders.ExchangeDataFolder;
        }

        /// <summary>
        /// Получить адрес сервера данных
        /// Для локального сервера берется адрес локального ПК и настройки порта сервера данных.
        /// </summary>
        /// <returns>Адрес сервера данных.</returns>
        [ReflectionAlias("ПолучитьАдресСервераДанных")]
        public string GetDataServerAddress()
        {
            // A local server is addressed by machine name and the DataService port. The HTTPS flag
            // of the DataService selects the scheme.
            if (LocalServerMode)
            {
                string protocol = _protocolName_Http;

                if (ServerSettings != null && ServerSettings.DataService != null && ServerSettings.DataService.UseHttps)
                {
                    protocol = _protocolName_Https;
                }

                return string.Format("{0}://{1}:{2}/ZalvaVik/DataStorage.asmx", protocol, Environment.MachineName, ServerSettings.DataService.Port);
            }

            // Device and Folder modes have no data server, so callers such as GetDataStorage fail
            // here.
            if (!RemoteServerMode)
            {
                throw new Exception(SERVER_NOT_USED_FOR_APP);
            }


            try
            {
                // The info may be the same cached object for up to three seconds. It is changed in
                // place: the local address is written into it, and CorrectAppInstanceInfo then
                // aligns its scheme and auth flag with the local settings.
                AppInstanceInfo remoteInfo = GetRemoteAppInstanceInfo();
                remoteInfo.MSServerAddress = msServerAddress;
                remoteInfo = CorrectAppInstanceInfo(remoteInfo);
                // A database that the server no longer runs in Server mode, or whose data service
                // is off, is rejected here. The catch below then wraps that rejection.
                if (remoteInfo.AppMode != AppInstanceMode.Server || !remoteInfo.IsDataServerEnabled)
                {
                    throw new Exception(SERVER_NOT_USED_FOR_APP);
                }

                return remoteInfo.SafeDataServerUrl;
            }
            catch (Exception e)
            {
                // Every failure in the try block, including the rejection above, is rethrown with
                // a message naming the server ({0}) and the database id ({1}). The original
                // exception is kept as the inner exception.
                throw new Exception(String.Format(MultiLang.TR.Translate("AXsLLQ-67", "Error getting data service address for database '{1}' from server '{0}'."), msServerAddress, ServerAppInstanceId), e);
            }
        }

        private AppInstanceInfo CorrectAppInstanceInfo(AppInstanceInfo info)
        {
            bool useHttps = msServerAddress.StartsWith("https");

            if (info.DataServerUseHttps != useHttps)
            {
                info.DataServerUseHttps = useHttps;
            }

            if (useHttps)
            {
                if (!info.DataServerUrl.StartsWith("https://"))
                {
                    info.DataServerUrl = "https://" + info.DataServerUrl.Substring(7);
                }
            }
            else if (!info.DataServerUrl.StartsWith("http://"))
            {
                info.DataServerUrl = "http://" + info.DataServerUrl.Substring(8);
            }

            // The local HasServerAuth value overrides the server's report, so client-side auth
            // follows these settings.
            if (HasServerAuth != info.HasServerAuth)
            {
                info.HasServerAuth = HasServerAuth;
            }

            return info;
        }

        /// <summary>
        /// Возвращает адрес службы печати
        /// Для локального сервера берется адрес локального ПК и настройка порта службы печати.
        /// </summary>
        [ReflectionAlias("ПолучитьАдресСервераПечати")]
        public string GetPrintServerAddress()
        {
            // Same local-address scheme as GetDataServerAddress, but built from the PrintService
            // settings and pointing at the printing endpoint.
            if (LocalServerMode)
            {
                string protocol = _protocolName_Http;

                if (ServerSettings != null && ServerSettings.PrintService != null && ServerSettings.PrintService.UseHttps)
                {
                    protocol = _protocolName_Https;
                }

                return string.Format("{0}://{1}:{2}/ZalvaVik/PrintingService.asmx", protocol, Environment.MachineName, ServerSettings.PrintService.Port);
            }

            if (!RemoteServerMode)
            {
                throw new Exception(SERVER_NOT_USED_FOR_APP);
            }

            try
            {
                AppInstanceInfo remoteInfo = GetRemoteAppInstanceInfo();
                remoteInfo.MSServerAddress = msServerAddress;
                // The info is not passed through CorrectAppInstanceInfo here, so the print URL
                // keeps whatever scheme the server reports.
                if (remoteInfo.AppMode != AppInstanceMode.Server || !remoteInfo.IsPrintServerEnabled)
                {
                    throw new Exception(PRINT_SERVER_NOT_USED);
                }

                return remoteInfo.SafePrintServerUrl;
            }
            catch (Exception e)
            {
                string message = string.Format(MultiLang.TR.Translate("AXsLNA-69", "Error getting print service address for database '{1}' from server '{0}'."), msServerAddress, ServerAppInstanceId);
                // Unlike the data-address path, this failure is logged before it is rethrown.
                Log.Write(message, e);
                throw new Exception(message, e);
            }
        }


        #endregion Settings Fields

        #region Settings

        /// <summary>
        /// Backing field of Mode, which is serialized as an XML attribute.
        /// </summary>
        private AppInstanceMode _mode;
        /// <summary>
        /// Used by HasServerAuth only when no local DataService settings are available to read the
        /// flag from.
        /// </summary>
        private bool _isAuth;

        [ComVisible(false)]
        [DataCollection.Xml.XmlSerializable(XmlSerializationType.Attribute)]
        public AppInstanceMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        [ReflectionAlias("ПолучитьОписаниеРасположения")]
        public string GetLocationDisplayString()
        {
            if (RemoteServerMode)
            {
                return String.Format("{0}/{1}", MSServerAddress, ServerAppInstanceId);
            }

            return "localhost";
        }

        /// <summary>
        /// Shares its lifetime with cachingRemoteInfoTime; the two are only meaningful together.
        /// </summary>
        private AppInstanceInfo cacheRemoteInfo;

        internal AppInstanceInfo GetRemoteAppInstanceInfo()
        {
            // Within three seconds of the last successful fetch the same object is returned.
            // Changes that callers make to it, as GetDataServerAddress does, therefore remain in
            // the cache.
            if ((DateTime.Now - cachingRemoteInfoTime).TotalSeconds <= 3)
            {
                return cacheRemoteInfo;
            }

            // Checked only after the cache, so a still-fresh cached result is returned even if the
            // address has since been cleared.
            if (string.IsNullOrEmpty(msServerAddress))
            {
                throw new Exception(MultiLang.TR.Translate("AXsLNg-70", "Remote server address not specified in database settings."));
            }

            // Send a request for the settings to the server
            global::ManagerService service = global::ManagerService.CreateManagerService(msServerAddress);
            // 60 * 1000 ms, a one-minute limit for this single lookup call.
            service.Timeout = 60 * 1000;
            // In remote mode ServerAppInstanceId returns the stored server-side id, which is the
            // key the server looks up.
            string response = service.GetServerAppInstanceById(ServerAppInstanceId);
            if (string.IsNullOrEmpty(response))
            {
                throw new Exception(MultiLang.TR.Translate("AXsLNw-71", "Empty response received from server. Maybe the database is already deleted or shut down on server."));
            }

            // If the response does not deserialize to an AppInstanceInfo, the as-cast yields null.
            // The timestamp is then left unchanged, so the next call asks the server again, and
            // null is returned to this caller.
            cacheRemoteInfo = AppsManager.Serializer.Deserialize(response) as AppInstanceInfo;

            if (cacheRemoteInfo != null)
            {
                cachingRemoteInfoTime = DateTime.Now;
            }

            return cacheRemoteInfo;
        }

        [ComVisible(false)]
        public AppInstanceServerSettings ServerSettings
        {
            // May be null for instances made by CreateNewForRemoteConnection; every reader in this
            // class checks for null first.
            get { return _server; }
            set { _server = value; }
        }

        [ComVisible(false)]
        public bool HasServerSettings
        {
            get { return _server != null; }
        }

        [ComVisible(false)]
        public ConnectionIdentifyingRules ConnectionIdentifyingRules
        {
            get { return connectionRules; }
            set { connectionRules = value; }
        }

        [ComVisible(false)]
        public List<ExchangeFolderSettings> ExchangeFolders
        {
            // Only the list reference is read-only; callers can still add and remove folders in
            // it.
            get { return exchangeFolders; }
        }

        /// <summary>
        /// Get a forced direct mode switch.
        /// </summary>
        /// <returns>Forced direct mode switch.</returns>
        [ReflectionAlias("ПолучитьПринудительныйПрямойРежим")]
        public bool GetForcedDeviceMode()
        {
            // Returns false instead of throwing when there is no id or the database is not
            // registered.
            if (String.IsNullOrEmpty(appInstanceId))
            {
                return false;
            }

            AppsManager apps = new AppsManager();
            AppInstance application = apps.FindById(appInstanceId);
            if (application == null)
            {
                return false;
            }

            return application.Folders.ForceDeviceExchange;
        }

        /// <summary>
        /// Forced redefinition of the exchange follder.
        /// </summary>
        /// <returns>Forced exchange folder.</returns>
        [ReflectionAlias("ПолучитьПринудительнуюПапкуОбмена")]
        public string GetForcedFolderMode()
        {
            if (String.IsNullOrEmpty(appInstanceId))
            {
                return "";
            }

            AppsManager apps = new AppsManager();
            AppInstance application = apps.FindById(appInstanceId);

            if (application == null)
            {
                return "";
            }

            return application.Folders.ForceExchangeFolder;
        }

        /// <summary>
        /// Name of the main settings file used by both LoadSettings and SaveSettings when they are
        /// given a directory.
        /// </summary>
        public const string DEFAULT_SETTINGS_FILE_NAME = "settings.xml";

        /// <summary>
        /// Static, so one lock guards saves from every instance in the process. Loading does not
        /// take it.
        /// </summary>
        private static object lockSaveSettings = new object();
        /// <summary>
        /// The custom settings file always lives beside the main file, whatever the main file is
        /// called.
        /// </summary>
        private static string GetCustomSettingsFileName(string settingsXmlFileName)
        {
            return Path.Combine(Path.GetDirectoryName(settingsXmlFileName), CUSTOM_SETTINGS_FILE_NAME);
        }
        /// <summary>
        /// Waits for the file to become readable: it tries a shared read open up to three times,
        /// sleeping 500 ms after each failure. After the third failure it gives up without an
        /// error, about 1.5 s later, and the following read reports the problem. Any stream opened
        /// is closed immediately; nothing is read.
        /// </summary>
        private static void CheckBlockingFile(string fileName)
        {
            FileStream stream = null;
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);                    
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(500);
                    continue;
                }
                break;
            }
            if (stream != null)
            {
                stream.Close();
            }

        }

        /// <summary>
        /// Loading application installation settings from the specified folder or file.
        /// </summary>
        /// <param name="folderOrfile">A folder where the XML settings file named <see cref="DEFAULT_SETTINGS_FILE_NAME"/> is stored or a full path to a file name.</param>
        /// <returns>Database settings.</returns>
        /// <exception cref="ArgumentException"><paramref name="folderOrfile"/> is a blank or is a <see langword="null"/> link, or when the directory described by <paramref name="folderOrfile"/> parameter does not exist.</exception>
        /// <exception cref="Exception"><paramref name="folderOrfile"/> specifies a non-existent file.</exception>
        public static AppInstanceSettings LoadSettings(string folderOrfile)
        {
            if (String.IsNullOrEmpty(folderOrfile))
            {
                throw new ArgumentException(MultiLang.TR.Translate("AXsLPg-72", "No directory or path to download the application settings file."), "folderOrfile");
            }

            string filename = "";

            // An existing file is used under any name. Otherwise the argument must be an existing
            // directory that contains settings.xml.
            if (File.Exists(folderOrfile))
            {
                filename = folderOrfile;
            }
            else
            {                
                if (!Directory.Exists(folderOrfile))
                {
                    throw new ArgumentException(string.Format(MultiLang.TR.Translate("AXsLQQ-73", "Directory {0} for downloading application settings does not exist!"), folderOrfile));
                }

                filename = Path.Combine(folderOrfile, DEFAULT_SETTINGS_FILE_NAME);

                if (!File.Exists(filename))
                {
                    throw new Exception(string.Format(MultiLang.TR.Translate("AXsLQw-74", "File with application settings '{0}' does not exist!"), filename));
                }
            }

            AppInstanceSettings settings = null;
            try
            {
                // The wait and the deserialization share one try block, so any failure is logged
                // and rethrown with the file name.
                CheckBlockingFile(filename);
                settings = AppsManager.Serializer.DeserializeFile(filename) as AppInstanceSettings;
            }
            catch (Exception e)
            {
                string message = string.Format(MultiLang.TR.Translate("AXsLRA-75", "Error downloading file with basic settings for application '{0}'!"), filename);
                Log.Write(message, e);
                throw new Exception(message, e);
            }

            // Custom settings are read after the base file, onto the object just deserialized. If
            // the custom file is missing, the base settings are returned as they are.
            string custom_settings_file = GetCustomSettingsFileName(filename);
            settings.LoadCustomSettingsFile(custom_settings_file);
            return settings;
        }

        /// <summary>
        /// A missing file is skipped without error. A file that exists but cannot be read is logged
        /// and rethrown.
        /// </summary>
        internal void LoadCustomSettingsFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    CheckBlockingFile(filename);
                    LoadCustomSettings(AppsManager.Serializer, filename);
                }
            }
            catch (Exception e)
            {
                string message = string.Format(MultiLang.TR.Translate("AXsLRg-76", "Error downloading file with additional settings for application '{0}'!"), filename);
                Log.Write(message, e);
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Saving the specified application configuration to the specified directory.
        /// </summary>
        /// <param name="settings">Settings to be saved.</param>
        /// <param name="folderOrfile">The specified folder to save the settings file or full path of this file.</param>
        /// <param name="undoServerChanges">Discard all customized settings changed on server or in direct operation mode with server.</param>
        /// <exception cref="ArgumentException"><paramref name="folderOrfile"/> is a blank or is a <see langword="null"/> link, or when supplied directory described by <paramref name="folderOrfile"/> parameter does not exist.</exception>
        /// <exception cref="SaveSettingsProxyCacheException">Error occurred when saving parameters to the server cache or to overcome the server cache.</exception>
        [ComVisible(false)]
        public static void SaveSettings(AppInstanceSettings settings, string folderOrfile, bool undoServerChanges = true)
        {
            if (String.IsNullOrEmpty(folderOrfile))
            {
                throw new ArgumentException(MultiLang.TR.Translate("AXsLSA-77", "No directory or path to save the application settings file."), "folderOrfile");
            }
            
            string fileName = "";          

            // Whatever name is given, the file written is always settings.xml. An existing
            // directory gets it inside; otherwise the parent directory of the path must exist, so
            // "C:\db\my.xml" is saved as "C:\db\settings.xml".
            if (Directory.Exists(folderOrfile))
            {
                fileName = Path.Combine(folderOrfile, DEFAULT_SETTINGS_FILE_NAME);                                            
            }
            else
            {
                string dirName = Path.GetDirectoryName(folderOrfile);
                if (!Directory.Exists(dirName))
                {
                    throw new ArgumentException(string.Format(MultiLang.TR.Translate("AXsLTA-78", "Directory {0} for saving application settings does not exist!"), dirName));
                }
                fileName = Path.Combine(dirName, DEFAULT_SETTINGS_FILE_NAME);
            }

            // Concurrent saves in this process run one at a time, so file writes and server calls
            // do not interleave.
            lock (lockSaveSettings)
            {
                try
                {
                    // The main file is written before the custom file in the same directory. A
                    // failure in either stops the save before any server step.
                    AppsManager.Serializer.Serialize(settings, fileName);

                    SaveCustomSettings(settings, Path.GetDirectoryName(fileName));
                }
                catch (Exception e)
                {
                    string message = string.Format(MultiLang.TR.Translate("AXsLTQ-79", "Error saving file with basic settings for application '{0}'!"), fileName);
                    Log.Write(message, e);
                    throw new Exception(message, e);
                }

                // In remote mode the locally cached server-side changes are pushed through the
                // DataStorage client. Failure raises SaveSettingsProxyCacheException even though
                // the local files have already been written.
                if (settings.RemoteServerMode)
                {
                    try
                    {
                        DataStorage ds = settings.GetDataStorage();
                        settings._appInstanceSettingsProxyCache.Save(ds);
                    }
                    catch (Exception e)
                    {
                        string message = MultiLang.TR.Translate("AXsLTg-80", "Error saving the settings access cache on server");
                        Log.Write(message, e);
                        throw new SaveSettingsProxyCacheException(message, e);
                    }
                }
                else if (settings.IsLocalServerSettings() && undoServerChanges)
                {
                    try
                    {
                        DataStorage ds = settings.GetDataStorage();
                        ds.UndoCustomAppInstanceSettingsChanges();
                    }
                    catch (Exception e1)
                    {
                        Log.Write(MultiLang.TR.Translate("AXsLTg-81", "Error resetting the settings cache on server"), e1, Log.LogType.Error);
                    }

                }
            }

        }

        /// <summary>
        /// Reads only the base settings from the stream; no custom settings file is loaded. A
        /// stream holding another type yields null.
        /// </summary>
        internal static AppInstanceSettings LoadFromStream(Stream entryStream)
        {
            try
            {
                AppInstanceSettings settings = AppsManager.Serializer.DeserializeFromStream(entryStream) as AppInstanceSettings;
                return settings;
            }
            catch (Exception e)
            {
                string message = MultiLang.TR.Translate("AXsLTw-82", "Error downloading file with basic application settings!");
                Log.Write(message, e);
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// An existing directory gets the custom file under its standard name inside it. Any other
        /// path is used as the custom file itself, and its directory must exist. Backups go to a
        /// "Backup" subfolder of that directory.
        /// </summary>
        public static void SaveCustomSettings(AppInstanceSettings settings, string folderOrfile)
        {

            string fileCustom = "", fileDefaultCustom = "", backupdir = "";

            if (Directory.Exists(folderOrfile))
            {

                fileCustom = Path.Combine(folderOrfile, CUSTOM_SETTINGS_FILE_NAME);
                fileDefaultCustom = Path.Combine(folderOrfile, CUSTOM_SETTINGS_DEFAULTS_FILE_NAME);
                backupdir = Path.Combine(folderOrfile, "Backup");           
            }
            else
            {

                string dirName = Path.GetDirectoryName(folderOrfile);
                if (!Directory.Exists(dirName))
                {
                    throw new ArgumentException(string.Format(MultiLang.TR.Translate("AXsLUQ-83", "No directory '{0}’ to save application advanced settings!"), dirName));
                }
                backupdir = Path.Combine(dirName, "Backup");
                fileDefaultCustom = Path.Combine(dirName, CUSTOM_SETTINGS_DEFAULTS_FILE_NAME);
                fileCustom = folderOrfile;
            }

            try
            {                
            // Copies of the existing custom and custom-defaults files are made before the custom
            // file is overwritten. A backup failure stops the save.
            BackupTools.BackupFiles(backupdir, "customsettings", new string[] { fileCustom, fileDefaultCustom });
            settings.SaveCustomSettings(AppsManager.Serializer, fileCustom);
            }
            catch (Exception e)
            {
                string message = string.Format(MultiLang.TR.Translate("AXsLUw-84", "Error saving file with additional settings for application {0}!"), fileCustom);
                Log.Write(message, e);
                throw new Exception(message, e);
            }
            
        }

        [ComVisible(false)]
        public void LoadCustomSettings(string xmlString)
        {
            LoadCustomSettingsFromXml(AppsManager.Serializer, xmlString);
        }
        [ComVisible(false)]
        public void SetCustomSettings([MarshalAs(UnmanagedType.IDispatch)]object list)
        {
            // The argument must be a SettingsValueList; any other object makes the cast throw
            // InvalidCastException.
            SetValues((SettingsValueList)list);
        }

        [ComVisible(false)]
        public string SaveCustomSettingsToXml()
        {
            return SaveCustomSettingsToXml(AppsManager.Serializer);
        }

        [ComVisible(false)]
        public AppInstanceSettings Clone()
        {
            // A deep copy made by serializing and deserializing. Only members the serializer
            // writes carry over into the copy.
            string strSer = AppsManager.Serializer.Serialize(this);
            AppInstanceSettings untySettings =
                AppsManager.Serializer.Deserialize(strSer) as AppInstanceSettings;
            return untySettings;
        }

        /// <summary>
        /// Used for both the data and printing clients. Without ProxyServer, an empty WebProxy is
        /// set, so calls go without a proxy. A port that is not a valid integer makes Int32.Parse
        /// throw.
        /// </summary>
        private void SetProxyProperties(System.Web.Services.Protocols.SoapHttpClientProtocol webRef)
        {
            AppInstanceSettings settings = this;
            if (string.IsNullOrEmpty(settings.ProxyServer))
            {
                webRef.Proxy = new WebProxy();
            }
            else if (string.IsNullOrEmpty(settings.ProxyPort))
            {
                webRef.Proxy = new WebProxy(settings.ProxyServer);
            }
            else
            {
                webRef.Proxy = new WebProxy(settings.ProxyServer, Int32.Parse(settings.ProxyPort));
            }

            // The same credentials go to the proxy and to the web service itself. Without
            // ProxyUser, the process's default credentials are used.
            ICredentials nc;
            if (!String.IsNullOrEmpty(settings.ProxyUser))
            {
                nc = new NetworkCredential(settings.ProxyUser, settings.ProxyPassword);
            }
            else
            {
                nc = CredentialCache.DefaultCredentials;
            }

            webRef.Proxy.Credentials = nc;
            webRef.Credentials = nc;
        }

        
        [ComVisible(false)]
        public DataStorage GetDataStorage()
        {
            AppInstanceSettings settings = this;            
            // The URL is resolved first, so a database without a data server throws here before
            // any client is created.
            string remoteUrl = settings.GetDataServerAddress();

            var instance = DataStorage.Instance;
            // A shared DataStorage instance with the same URL is reused as it is, keeping its own
            // timeout and proxy settings.
            if (instance != null && instance.Url == remoteUrl)
            {
                return instance;
            }

            DataStorage ws = new DataStorage();

            ws.Url = remoteUrl;
            ws.Timeout = GetWebServiceRequestTimeout();
            SetProxyProperties(ws);

            // This sets certificate validation on ServicePointManager, which applies process-wide
            // and not just to this client.
            DefaultCertificatePolicy.SetServicePointManagerCertificateValidation();

            return ws;
        }

        [ComVisible(false)]
        public Alnotor.Infrastructure.PrintingService.PrintingService GetPrintingService()
        {
            AppInstanceSettings settings = this;
            string remoteUrl = settings.GetPrintServerAddress();

            // Unlike GetDataStorage, a new printing client is created on every call.
            Alnotor.Infrastructure.PrintingService.PrintingService ws = new Alnotor.Infrastructure.PrintingService.PrintingService();

            ws.Url = remoteUrl;
            ws.Timeout = GetWebServiceRequestTimeout();
            SetProxyProperties(ws);

            DefaultCertificatePolicy.SetServicePointManagerCertificateValidation();

            return ws;
        }

        /// <summary>
        /// 1 * 60 * 1000 * 60 = 3,600,000 ms, one hour.
        /// </summary>
        private static readonly int DefaultWebServiceRequestTimeout = 1 * 60 * 1000 * 60; // 1 hour
        /// <summary>
        /// Reads a "WebServiceRequestTimeout" app setting from common.config in the platform
        /// infrastructure directory. The value is in milliseconds, because it is assigned to the
        /// clients' Timeout, so "120000" means two minutes. A missing file, a missing or
        /// non-integer value, or any exception falls back to one hour, and exceptions are logged.
        /// </summary>
        private int GetWebServiceRequestTimeout()
        {
            try
            {
                var path = Path.Combine(FolderInfo.GetPlatformInfrastructureDir(), "common.config");
                if (!File.Exists(path))
                {
                    return DefaultWebServiceRequestTimeout;
                }

                path.Remove(path.Length - ".config".Length);

                var appSection = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                    new System.Configuration.ExeConfigurationFileMap { ExeConfigFilename = path },
                    System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings;

                var timeoutString = appSection["WebServiceRequestTimeout"]?.Value;

                if (string.IsNullOrEmpty(timeoutString))
                {
                    return DefaultWebServiceRequestTimeout;
                }

                int timeoutValue = 0;
                if (!int.TryParse(timeoutString, out timeoutValue))
                {
                    return DefaultWebServiceRequestTimeout;
                }

                return timeoutValue;
            }
            catch (Exception e)
            {
                Log.Write("GetWebServiceRequestTimeout", e);
                return DefaultWebServiceRequestTimeout;
            }
        }

        [ReflectionAlias("ОчиститьЛокальныеДопНастройки")]
        public void ClearLocalCustomSettings()
        {
            // Clears only the values held in this object; no server is contacted.
            Clear();
        }

        [ReflectionAlias("ОчиститьСерверныеДопНастройки")]
        public void ClearServerCustomSettings()
        {
            // Outside remote mode, server-side custom settings are the local ones, so the local
            // clear is used. In remote mode only the proxy cache is reset.
            if (!RemoteServerMode)
            {
                ClearLocalCustomSettings();
                return;
            }

            _appInstanceSettingsProxyCache.Reset();
        }
        
        public override object GetValue(string name)
        {
            // Every overridden accessor uses this routing rule: a name held locally always wins,
            // and only names missing locally go to the server. Each remote call resolves the
            // server URL again, using the three-second info cache.
            if (!RemoteServerMode || ContainsValue(name))
            {
                return base.GetValue(name);
            }

            DataStorage ws = GetDataStorage();
            return _appInstanceSettingsProxyCache.GetValue(name, ws);
        }

        [ComVisible(false)]
        public object TryGetValue(string name, object dflt)
        {
            try
            {
                var res = GetValue(name);
                if (res == null)
                {
                    return dflt;
                }
                else
                {
                    return res;
                }
            }
            catch (Exception e)
            {
                Log.Write(string.Format(MultiLang.TR.Translate("AXsLZA-85", "Error getting settings value '{0}'"), name), e);
                return dflt;
            }
        }

        public override void SetValue(string name, object value)
        {
            // Remote writes go into the proxy cache without a server call; SaveSettings later
            // pushes them through its Save call.
            if (!RemoteServerMode || ContainsValue(name))
            {
                base.SetValue(name, value);
                return;
            }
            
            _appInstanceSettingsProxyCache.SetValue(name, value);
        }

        public override object GetListItemValue(string name, int listIndex)
        {
            if (!RemoteServerMode || ContainsValue(name))
            {
                return base.GetListItemValue(name, listIndex);
            }

            DataStorage ws = GetDataStorage();
            // Fetches the whole setting node through the cache, then indexes into its list.
            return _appInstanceSettingsProxyCache.GetSetting(name, ws).GetInList(listIndex).Value;
        }

        public override void SetListItemValue(string name, int listIndex, object value)
        {
            if (!RemoteServerMode || ContainsValue(name))
            {
                base.SetListItemValue(name, listIndex, value);
                return;
            }

            DataStorage ws = GetDataStorage();
            _appInstanceSettingsProxyCache.GetSetting(name, ws).GetInList(listIndex).Value = value;
        }

        public override SettingsValueNode GetSetting(string name)
        {
            if (!RemoteServerMode || ContainsValue(name))
            {
                return base.GetSetting(name);
            }

            DataStorage ws = GetDataStorage();
            return _appInstanceSettingsProxyCache.GetSetting(name, ws);
        }

        public override int GetListSettingItemCount(string name)
        {
            if (!RemoteServerMode || ContainsValue(name))
            {
                return base.GetListSettingItemCount(name);
            }

            DataStorage ws = GetDataStorage();
            SettingsValueNode node = _appInstanceSettingsProxyCache.GetSetting(name, ws);
            // A remote setting with no list counts as zero items instead of throwing.
            if (node.List == null)
            {
                return 0;
            }

            return node.List.Count;
        }

        public override SettingsValueNode GetListSettingItem(string name, int listIndex)
        {
            if (!RemoteServerMode || ContainsValue(name))
            {
                return base.GetListSettingItem(name, listIndex);
            }

            DataStorage ws = GetDataStorage();
            return _appInstanceSettingsProxyCache.GetSetting(name, ws).GetInList(listIndex);
        }

        public override void Remove(string name)
        {
            if (!RemoteServerMode || ContainsValue(name))
            {
                base.Remove(name);
                return;
            }

            DataStorage ws = GetDataStorage();
            _appInstanceSettingsProxyCache.RemoveValue(name, ws);
        }

        public override void RemoveListItem(string name, int listIndex)
        {
            if (!RemoteServerMode || ContainsValue(name))
            {
                base.RemoveListItem(name, listIndex);
                return;
            }

            DataStorage ws = GetDataStorage();
            _appInstanceSettingsProxyCache.GetSetting(name, ws).RemoveInList(listIndex);
        }

        public override void ResetToDefault(bool onlyDefault)
        {
            if (!RemoteServerMode)
            {
                // Local and device modes first reload default settings from the registered
                // database folder, if the database is found. The base reset then runs even if
                // nothing was reloaded.
                if (!string.IsNullOrEmpty(appInstanceId))
                {
                    // Load default settings                
                    AppsManager _appsManager = new AppsManager();
                    AppInstance instance = _appsManager.FindById(appInstanceId);
                    if (instance != null)
                    {
                        LoadDefaultSettings(AppsManager.Serializer, instance.Folder);
                    }
                }
                base.ResetToDefault(onlyDefault);
                return;
            }
            // In remote mode the reset goes through the proxy cache with the server client, and
            // the local base reset is skipped.
            DataStorage ws = GetDataStorage();
            _appInstanceSettingsProxyCache.ResetToDefault(onlyDefault, ws);
        }

                #endregion settings

        #region Settings Storage 
        /// <summary>
        /// The Local* methods always work on this object's own storage and bypass the remote
        /// routing of the overrides, even in remote mode.
        /// </summary>
        [ReflectionAlias("ПолучитьЛокально")]
        public object LocalGetValue(string name)
        {
            return base.GetValue(name);
        }
        [ReflectionAlias("УстановитьЛокально")]
        public void LocalSetValue(string name, object value)
        {
            base.SetValue(name, value);
        }
        [ReflectionAlias("ПолучитьВЛокальномСписке")]
        public object LocalGetListItemValue(string name, int listIndex)
        {
            return base.GetListItemValue(name, listIndex);
        }
        [ReflectionAlias("УстановитьВЛокальномСписке")]
        public void LocalSetListItemValue(string name, int listIndex, object value)
        {
            base.SetListItemValue(name, listIndex, value);
        }
        [ReflectionAlias("ЛокальнаяНастройка")]
        public SettingsValueNode LocalGetSetting(string name)
        {
            return base.GetSetting(name);
        }
        [ReflectionAlias("КоличествоНастроекВЛокальномСписке")]
        public int LocalGetListSettingItemCount(string name)
        {
            return base.GetListSettingItemCount(name);
        }
        [ReflectionAlias("ЛокальнаяНастройкаВСписке")]
        public SettingsValueNode LocalGetListSettingItem(string name, int listIndex)
        {
            return base.GetListSettingItem(name, listIndex);
        }
        [XmlSerializable(XmlSerializationType.Nested)]
        public ReadOnlyCollection<SettingsValueNode> Values
        {
            // Callers get a read-only view of the local list and cannot add or remove through it; the
            // serializer sets it when settings.xml is read back, and the local list takes its items.
            get { return _settingsList.AsReadOnly(); }
            private set { _settingsList = new List<SettingsValueNode>(value); }
        }

        #endregion
        #region Инициализация / конструктор сериализации

        /// <summary>
        /// Server mode is chosen only when a description is given, it supports server mode and the
        /// server component is installed. Server ports then start from the description's default
        /// port, and printing is disabled. A null description gives Device mode with both service
        /// ports set to 0.
        /// </summary>
        public static AppInstanceSettings CreateNewForLocalDB(AppDescription descr = null)
        {
            AppInstanceSettings newAppInstance = new AppInstanceSettings();

            newAppInstance.ServerSettings = new AppInstanceServerSettings();

            if (descr != null && descr.ServerModeSupported && PlatformComponents.IsServerInstalled)
            {
                newAppInstance.Mode = AppInstanceMode.Server;
                newAppInstance.ServerSettings.GenerateFreePorts((ushort)descr.DefaultServerPort);

                newAppInstance.ServerSettings.PrintService.Enabled = false;
            }
            else
            {
                newAppInstance.Mode = AppInstanceMode.Device;

                newAppInstance.ServerSettings.DataService.Port = 0;
                newAppInstance.ServerSettings.PrintService.Port = 0;
            }
            return newAppInstance;
        }

        /// <summary>
        /// With ServerSettings null, IsLocalServerSettings is false, so this instance is in
        /// RemoteServerMode. HasServerAuth then falls back to the stored flag.
        /// </summary>
        public static AppInstanceSettings CreateNewForRemoteConnection()
        {
            AppInstanceSettings setting = new AppInstanceSettings();
            setting.Mode = AppInstanceMode.Server;
            setting.ServerSettings = null;
            return setting;
        }

        /// <summary>
        /// The id set here drives every AppsManager lookup and the local-server value of
        /// ServerAppInstanceId.
        /// </summary>
        internal void InternalSetAppInstanceId(string id)
        {
            appInstanceId = id;
        }

        #endregion
        #region Вспомогательные методы

        /// <summary>
        /// The one switch between local and remote server: ServerSettings and its DataService must
        /// both exist, and the DataService must be enabled.
        /// </summary>
        private bool IsLocalServerSettings()
        {
            return ServerSettings != null && ServerSettings.DataService != null && ServerSettings.DataService.Enabled;
        }

        #endregion

        #region Проверки режимов

        [ReflectionAlias("РаботаССервером")]
        public bool ServerMode
        {
            get { return Mode == AppInstanceMode.Server; }
        }

        [ReflectionAlias("РаботаСЛокальнымСервером")]
        public bool LocalServerMode
        {
            get
            {
                // Server mode with an enabled local data service is local; Server mode without one
                // is remote (RemoteServerMode). In Folder and Device modes both flags are false.
                if (Mode == AppInstanceMode.Server && IsLocalServerSettings())
                {
                    return true;
                }
                return false;
            }
        }

        [ReflectionAlias("РаботаСУдаленнымСервером")]
        public bool RemoteServerMode
        {
            get
            {
                return Mode == AppInstanceMode.Server && !IsLocalServerSettings();
            }
        }

        [ReflectionAlias("АвторизацияВключена")]
        public bool HasServerAuth
        {
            get
            {
                // When local DataService settings exist, PasswordAuth is read even if that service
                // is disabled. The setter only writes _isAuth, which is ignored while those
                // settings exist.
                if (Mode == AppInstanceMode.Server && ServerSettings != null && ServerSettings.DataService != null)
                {
                    return ServerSettings.DataService.PasswordAuth;
                }
                return _isAuth;
            }
            set
            {
                _isAuth = value;
            }
        }

        [ReflectionAlias("РаботаСКаталогом")]
        public bool FolderMode
        {
            // FolderMode and DeviceMode are plain Mode tests and do not look at any server
            // settings.
            get { return Mode == AppInstanceMode.Folder; }
        }

        [ReflectionAlias("РаботаСУстройствомНапрямую")]
        public bool DeviceMode
        {
            get { return Mode == AppInstanceMode.Device; }
        }

        #endregion

    }
}
