/*
 * Collects, for data binding, what the app settings record about the connected 1C database and
 * about an additional connector found through server events. Readings are gated by the Initialized
 * flag. Resetting that flag clears the connector lookup, and setting it raises a whole-object
 * change notification. Initialize and InitializeAsync force the settings to be read again and, in
 * server mode, search for a connector. The derived boolean and message properties are computed on
 * each read from those stored results. A static helper resolves the external .epf processing file,
 * using a single file, a remembered choice, a stored setting or a file dialog.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor.ZalvaVik.Desktop
{
    public class OneCConnectionInfoObject:INotifyPropertyChanged
    {
        /// <summary>
        /// A public field backing AppSettings. Assigning it directly skips the Initialized reset
        /// that the property setter performs.
        /// </summary>
        public Alnotor.Infrastructure.AppInstanceSettings appSettings;
        private bool initialized;
        /// <summary>
        /// Nothing here sets this back to false. After the first read, only a forced reload (anyway
        /// = true) refreshes the values taken from the settings.
        /// </summary>
        private bool connectionInfoFilled = false;

        /// <summary>
        /// Subfolder of App.Instance.Folder that is searched recursively for .epf files.
        /// </summary>
        public const string DEFAULT_EPF_FOLDER_NAME = "Обработки 1С";

        /// <summary>
        /// Going through the property means a new object always starts not initialized.
        /// </summary>
        public OneCConnectionInfoObject(Infrastructure.AppInstanceSettings appSettings)
        {
            this.AppSettings = appSettings;
            Initialized = false;
        }

        public Infrastructure.AppInstanceSettings AppSettings
        {
            get
            {
                return appSettings;
            }
            set
            {
                // Replacing the settings drops Initialized, which also discards the connector and
                // the server lookup result.
                appSettings = value;
                Initialized = false;
            }
        }

        public bool Initialized
        {
            get { return initialized; }
            set 
            {
                // Clearing on false keeps bindings from showing a connector or server state from
                // an earlier lookup. The empty-name notification after it asks bindings to re-read
                // the whole object.
                if (!value)
                {
                    connector = null;
                    serverNotConnected = null;
                }
                initialized = value;
                this.OnPropertyChanged("");
            }
        }

        public bool NotInitialized
        {
            get
            {
                return !Initialized;
            }
        }

        /// <summary>
        /// Returns at once. A below-normal-priority thread waits 100 ms, reloads with anyway =
        /// true, then sets Initialized. The resulting PropertyChanged events are therefore raised
        /// on that worker thread, and NotInitialized stays true until it finishes.
        /// </summary>
        public void InitializeAsync()
        {
            if (Initialized)
                Initialized = false;

            new Thread(new ThreadStart(
                () => { Thread.Sleep(100); Get1CConnectedInfo(true); Initialized = true;}
            ))
            { Priority = ThreadPriority.BelowNormal }
            .Start();
        }

        /// <summary>
        /// Synchronous counterpart of InitializeAsync. It forces a reload on the calling thread and
        /// notifies before and after.
        /// </summary>
        public void Initialize()
        {
            if (Initialized)
            {
                Initialized = false;
                this.OnPropertyChanged("");
            }
            Get1CConnectedInfo(true);
            Initialized = true;
            this.OnPropertyChanged("");        
        }

        #region DATABASE INFO GRAB

        /// <summary>
        /// Without anyway, only the first call reads the settings. With null settings nothing is
        /// assigned and connectionInfoFilled stays false.
        /// </summary>
        private void Get1CConnectedInfo(bool anyway = false)
        {
            if (!connectionInfoFilled || anyway)
            {
                var appSettings = this.AppSettings;
                if (appSettings == null)
                    return;

                // Each value is cast with as string, so a missing or non-string setting becomes
                // null rather than throwing.
                this.ConnectedBaseConfName = appSettings.GetValue("ПодключеннаяБазаИмяКонфигурации1С") as string;
                this.ConnectedBaseConfSyn = appSettings.GetValue("ПодключеннаяБазаСинонимКонфигурации1С") as string;
                this.ConnectedBaseConString = appSettings.GetValue("ПодключеннаяБазаСтрокаСоединения") as string;
                this.ConnectedBase1CVer = appSettings.GetValue("ПодключеннаяБазаВерсияПлатформы1С") as string;
                this.ConnectedBaseVer = appSettings.GetValue("ПодключеннаяБазаВерсияКонфигурации1С") as string;
                this.ConnectedBaseDateString = appSettings.GetValue("База1СПодключенаДата") as string;
                connectionInfoFilled = true;

                // Only server mode looks for the additional connector. In other modes connector
                // and serverNotConnected keep whatever the last reset left, which is null.
                if (appSettings.ServerMode)
                {
                    SearchConnection();
                }
            }
        }

        /// <summary>
        /// ProductNotFound from the server events is read as "id:rest", and the text before the
        /// first colon is the connector id. Example: "abc:xyz" gives "abc". The early returns leave
        /// serverNotConnected null. A completed lookup sets it false even when no connector is
        /// found. Any exception sets it true. The finally block notifies the two dependent
        /// properties on every path.
        /// </summary>
        private void SearchConnection()
        {
            try
            {
                connector = null;
                serverNotConnected = null;

                var serverEvents = App.Connector.GetServerEvents();
                if (serverEvents == null)
                    return;

                if (string.IsNullOrEmpty(serverEvents.ProductNotFound))
                    return;

                if (serverEvents.ProductNotFound.IndexOf(":") < 0)
                    return;

                string conectorId = serverEvents.ProductNotFound.Substring(0, serverEvents.ProductNotFound.IndexOf(":"));

                // The as cast leaves connector null when the found object is not an IConnector or
                // when no id matches.
                connector = serverEvents.ConnectivityManager.Connectors.FindById(conectorId) as Alnotor.Connectivity.IConnector;

                serverNotConnected = false;
                return;
            }
            catch
            {
                serverNotConnected = true;
                return;
            }
            finally
            {
                OnPropertyChanged("ServerNotConnected");
                OnPropertyChanged("AdditionBaseNotConnectedInfo");
            }
        }

        #endregion

        public string Login { get; set; }
        public string Password { get; set; }

        public string ConnectedBaseConfName { get; set; }
        public string ConnectedBaseDateString { get; set; }
        public string ConnectedBaseConfSyn { get; set; }
        public string ConnectedBaseConString { get; set; }
        public string ConnectedBase1CVer { get; set; }
        /// <summary>
        /// An empty or unparseable value yields 0.0 instead of throwing. Example: "8.3.22" gives
        /// 8.3.22, while "abc" gives 0.0.
        /// </summary>
        public Version ConnectedBase1CVersion
        {
            get
            {
                if (String.IsNullOrEmpty(this.ConnectedBase1CVer))
                    return new Version(0,0);

                try
                {
                    return new Version(this.ConnectedBase1CVer);
                }
                catch (Exception)
                {
                }
                return new Version(0, 0);
            }
        }

        public string ConnectedBaseVer { get; set; }
        /// <summary>
        /// Empty gives null. Unlike ConnectedBase1CVersion, parsing is not wrapped, so an exception
        /// from the Version constructor reaches the caller.
        /// </summary>
        public Version ConnectedBaseVersion
        {
            get
            {
                if (String.IsNullOrEmpty(this.ConnectedBaseVer))
                    return null;
                
                return new Version(this.ConnectedBaseVer);
            }
        }

        /// <summary>
        /// Empty when no base is connected. Otherwise three translated lines: synonym with
        /// configuration version, platform version, and connection string.
        /// </summary>
        public string Connection1CInfo
        {
            get
            {
                if (this.Is1CBaseNotConnected)
                    return "";

                StringBuilder info = new StringBuilder();
                info.AppendFormat(MultiLang.TR.Translate("AV4awQ-226", "Database name: {0} V.{1}"), this.ConnectedBaseConfSyn, this.ConnectedBaseVer).AppendLine();
                info.AppendFormat(MultiLang.TR.Translate("AV4MNA-77", "1C version: {0}"), this.ConnectedBase1CVer).AppendLine();
                info.AppendFormat(MultiLang.TR.Translate("AV4MNQ-78", "Folder/Address: {0}"), this.ConnectedBaseConString).AppendLine();
                return info.ToString();
            }
        }

        /// <summary>
        /// False before initialization. The call below reads the settings only if they were never
        /// filled. A base counts as connected exactly when the stored connection string is
        /// non-empty.
        /// </summary>
        public bool Is1CBaseConnected
        {
            get
            {
                if (!this.Initialized)
                    return false;

                Get1CConnectedInfo();
                if (string.IsNullOrEmpty(this.ConnectedBaseConString))
                    return false;
                return true;
            }
        }

        public bool Is1CBaseNotConnected
        {
            get
            {
                return !this.Is1CBaseConnected;
            }
        }

        /// <summary>
        /// The last path chosen in the dialog, shared by all instances for the life of the process.
        /// </summary>
        private static string selectedOneCProcessingPath = "";

        /// <summary>
        /// Resolution order: if the folder is missing, the result is empty. Exactly one .epf under
        /// the folder is returned regardless of earlier choices. With usePrevSelection, the
        /// in-memory choice comes next, then the stored setting as an absolute path, then the
        /// stored setting relative to the folder. Last comes a file dialog, and cancelling it
        /// returns empty.
        /// </summary>
        public static string GetProcessingFilePath(OneCBase newSelectedBase = null, bool usePrevSelection = true)
        {
            string defaultFolderPath = System.IO.Path.Combine(App.Instance.Folder, DEFAULT_EPF_FOLDER_NAME);

            if (!System.IO.Directory.Exists(defaultFolderPath))
                return "";

            // AllDirectories counts files in nested subfolders, so one file in each of two
            // subfolders does not count as a single match.
            var files = Directory.GetFiles(defaultFolderPath, "*.epf", SearchOption.AllDirectories); 
            if (files.Length == 1)
            {
                return files[0];
            }

            if (usePrevSelection)
            {
                if (!String.IsNullOrEmpty(selectedOneCProcessingPath))
                {
                    return selectedOneCProcessingPath;
                }
            }

            var appSettings = App.Instance.GetSettings();
            if (usePrevSelection)
            {
                string selectedProcPath = appSettings.TryGetValue("OneCProcessingFileName", "") as string;

                if (!string.IsNullOrEmpty(selectedProcPath))
                {
                    //the stored path is absolute
                    if (Path.IsPathRooted(selectedProcPath) && File.Exists(selectedProcPath))
                    {
                        return selectedProcPath;
                    }

                    //path is relative to the processing folder
                    selectedProcPath = Path.Combine(defaultFolderPath, selectedProcPath);
                    if (File.Exists(selectedProcPath))
                    {
                        return selectedProcPath;
                    }
                }
            }


            // A WinForms dialog that blocks the caller until it closes, starting in the processing
            // folder.
            var dlg = new OpenFileDialog();
            dlg.Title = MultiLang.TR.Translate("AV4auQ-224", "Select external data processor matching your 1С database...");
            dlg.DefaultExt = "epf";
            dlg.Filter = "epf files (*.epf)|*.epf|All files (*.*)|*.*";
            dlg.CheckFileExists = true;
            dlg.InitialDirectory = defaultFolderPath;

            var result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(dlg.FileName))
                {
                    selectedOneCProcessingPath = dlg.FileName;

                    try
                    {
                        // The folder prefix and leading slashes are removed so the setting holds a
                        // relative name. Example: folder\sub\x.epf is stored as "sub\x.epf". A
                        // file outside the folder is stored unchanged, which the absolute-path
                        // check above accepts.
                        string relative = selectedOneCProcessingPath.Replace(defaultFolderPath, "").TrimStart('\\', '/');
                        appSettings.SetValue("OneCProcessingFileName", relative);
                        App.Instance.SaveSettings(appSettings);
                    }
                    catch
                    { }
                }
                // The in-memory choice is kept even if saving the setting failed. If OK came with
                // an empty name, the earlier choice, or empty, is returned.
                return selectedOneCProcessingPath;
            }
            return "";
        }

        private Connectivity.IConnector connector;

        public Connectivity.IConnector Connector
        {
            get
            {
                return this.connector;
            }
        }

        /// <summary>
        /// Three states: null means no lookup ran or it ended early, false means the lookup
        /// completed, true means the lookup threw.
        /// </summary>
        bool? serverNotConnected = null;

        public bool ServerNotConnected
        {
            get
            {
                return this.serverNotConnected != null && this.serverNotConnected == true;
            }
        }

        /// <summary>
        /// True only when initialized, settings exist, a lookup completed without error, and the
        /// app runs in local server mode.
        /// </summary>
        public bool AdditionBaseConnectionAvaible
        {
            get
            {
                if (!this.Initialized)
                    return false;

                if (this.AppSettings == null)
                    return false;

                if (this.serverNotConnected == null || this.serverNotConnected == true)
                    return false;

                if (this.AppSettings.LocalServerMode)
                    return true;

                return false;
            }
        }

        public bool AdditionBaseConnectionNotAvaible
        {
            get
            {
                return !this.AdditionBaseConnectionAvaible;    
            }            
        }

        /// <summary>
        /// Depends on a connector having been found by the last server-mode lookup.
        /// </summary>
        public bool IsAdditionBaseConnected
        {
            get
            {
                if (!this.Initialized)
                    return false;

                if (connector != null)
                    return true;

                return false;
            }
        }

        public bool IsAdditionBaseNotConnected
        {
            get
            {
                return !IsAdditionBaseConnected;
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failing one supplies the message. An empty
        /// string means no problem is reported.
        /// </summary>
        public string AdditionBaseNotConnectedInfo
        {
            get
            {
                if (!Initialized)
                    return "";

                if (AppSettings == null)
                    return MultiLang.TR.Translate("AV4ang-220", "Failed to get database settings");

                if (!AppSettings.ServerMode)
                    return MultiLang.TR.Translate("AV4asA-223", "Online communication with 1C through an intermediate database is only possible in the app server mode");

                if (serverNotConnected != null && serverNotConnected == true)
                    return MultiLang.TR.Translate("AV4alg-217", "Failed to get server response about online mode");
                return "";
            }
        }

        /// <summary>
        /// This getter has a side effect: it resets AdditionalBaseConnectedError and may set it
        /// again, raising PropertyChanged on each read. For an 8.x connector it builds File="path"
        /// from Path. Otherwise it needs both Server and Database. Connectors of other types
        /// produce only the disabled note, if any.
        /// </summary>
        public string AdditionalBaseInfo
        {
            get
            {
                if (!Initialized)
                    return "";

                AdditionalBaseConnectedError = "";

                if (connector == null)
                    return "";

                string connString = "";

                if (connector is Connectivity.OneC.OneC_8_Connector)
                {
                    var c = connector as Connectivity.OneC.OneC_8_Connector;

                    if (!string.IsNullOrEmpty(c.Path))
                    {
                        connString = string.Format("File=\"{0}\"", c.Path);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(c.Server) || string.IsNullOrEmpty(c.Database))
                        {
                            // When the server or database is missing, a template showing both
                            // forms is returned together with the error, before the enabled check.
                            connString = string.Format("File=\"\" или Srvr=\"{0}\":Ref=\"{1}\"", c.Server, c.Database);
                            AdditionalBaseConnectedError = MultiLang.TR.Translate("AV4aqA-222", "Connector added, but 1C database connection settings not specified");
                            return connString;
                        }

                        connString = string.Format("Srvr=\"{0}\":Ref=\"{1}\"", c.Server, c.Database);
                    }
                }

                if (!connector.Enabled)
                {
                    // The note is appended directly with no separator, and is the whole result for
                    // connectors of other types.
                    connString += MultiLang.TR.Translate("AV4apA-221", "Connection to 1C database set up, but disabled");
                }

                return connString;
            }            
        }


        private string additionalBaseConnectedError = "";
        public string AdditionalBaseConnectedError
        {
            get
            {
                return additionalBaseConnectedError;
            }
            set
            {
                additionalBaseConnectedError = value;
                this.OnPropertyChanged("AdditionalBaseConnectedError");                
            }
        }



        /// <summary>
        /// Same gate order as AdditionBaseNotConnectedInfo, with an extra rejection for remote
        /// server mode placed before the server-response check.
        /// </summary>
        public string AdditionBaseConnectionNotAvaibleInfo
        {
            get
            {
                if (!Initialized)
                    return "";

                if (AppSettings == null)
                    return MultiLang.TR.Translate("AV4ang-220", "Failed to get database settings");

                if (!AppSettings.ServerMode)
                    return MultiLang.TR.Translate("AV4amw-219", "Real-time response from 1C is only possible in the app server mode");

                if (AppSettings.RemoteServerMode)
                    return MultiLang.TR.Translate("AV4alw-218", "Online communication with 1C must be set up on the PC, which hosts the 1C database itself and main ZalvaVik server");                    

                if (serverNotConnected != null && serverNotConnected == true)
                    return MultiLang.TR.Translate("AV4alg-217", "Failed to get server response about online mode");
                return "";
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The default empty name notifies listeners that the whole object changed.
        /// </summary>
        protected void OnPropertyChanged(string name = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
