/*
 * Holds the state of a wizard step that links the app's settings to a 1C database and a 1C
 * processing configuration, and then writes those choices out. The constructor loads the stored
 * connection info and the stored configuration id. UI-bound properties lay pending edits (new
 * base, login, password, web URL, online flag) over that loaded info and raise change
 * notifications, usually for every property at once. BeginSaveSettings saves the settings and then
 * either launches 1C with an external data processor, or writes or removes an online connector in
 * the server events. When 1C is launched, background threads watch the settings file and a timer,
 * and FinishMainBaseConfiguring, queued on the UI dispatcher, ends the wait and closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Alnotor.Common;
using Alnotor.Connectivity;
using Alnotor.Connectivity.OneC;
using Alnotor.Connectivity.OneC.V77;
using Alnotor.DataCollection;
using Alnotor.Infrastructure;
using Alnotor.ZalvaVik.Desktop.ForOneC;
using Alnotor.Warehouse;
using Environment = Alnotor.Warehouse.Environment;
using MultiLang;

namespace Alnotor.ZalvaVik.Desktop.Views.OneC
{
    class OneCContext : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Instance; it is created on the first read, not when the type loads.
        /// </summary>
        private static OneCContext instance;

        /// <summary>
        /// The one context the wizard's 1C pages share (OneCConnectionMethod hands it to the page after it).
        /// </summary>
        public static OneCContext Instance
        {
            // The first read runs the constructor, which may show a COM registration prompt and
            // starts the asynchronous load of connection info.
            get { return instance ?? (instance = new OneCContext()); }
        }

        /// <summary>
        /// Set only through SelectedOneCConfig, so that the changed flag and the notifications stay
        /// in step with it.
        /// </summary>
        private OneCConfigurationElement _oneCConfig;
        private List<OneCConfigurationElement> _avaibleOneCConfigs;
        /// <summary>
        /// A base picked in this session. While it is non-null it overrides what OneCInfo reports
        /// in Is1CBaseConnected, Connection1CString, Connection1CInfo, GetSelectedBase and
        /// HasChanges.
        /// </summary>
        private OneCBase newSelectedBase = null;
        /// <summary>
        /// Null means no explicit choice, and IsAdditionalBaseConnected then follows OneCInfo. Any
        /// value, true or false, counts as a pending change in AdditionalBaseHasChanges.
        /// </summary>
        private bool? isAdditionalBaseConnected = null;
        /// <summary>
        /// The 1C process found after the launch. The poll thread checks HasExited on it, and every
        /// finishing or error path sets it back to null.
        /// </summary>
        private System.Diagnostics.Process oneCConfigProcess;
        /// <summary>
        /// Set only when the selected configuration's ID differs from the previous one; it is read
        /// by HasChanges.
        /// </summary>
        private bool oneCConfigChanged;
        /// <summary>
        /// For newPassword, newLogin and newServerWebUrl, null means there is no pending edit. The
        /// getters then fall back to OneCInfo, or to an empty string for the URL.
        /// </summary>
        private string newPassword;
        private string newLogin;
        private string newServerWebUrl;
        private bool cbOneCConfigIsEnabled = true;
        /// <summary>
        /// Timer thread that runs ResumeWaiting; CancelWaiting stops it and clears this field.
        /// </summary>
        System.Threading.Thread _waitTh;
        /// <summary>
        /// Milliseconds passed to WaitForExit for the requirements helper, so 20000 gives a 20
        /// second limit.
        /// </summary>
        private const int REQUIRMENTS_WAIT_TIMEOUT = 20000;
        /// <summary>
        /// Starts unset. It is reset before each launch and set by cancel or skip; the poll loop
        /// waits on it for up to one second per pass.
        /// </summary>
        private System.Threading.ManualResetEvent cancelWaitingEvent = new System.Threading.ManualResetEvent(false);
        private bool isWaitingOneCFinished = false;
        /// <summary>
        /// Set by OnCancelWaiting and cleared at the start of BeginSaveSettings. When it is true,
        /// the poll thread does not trigger finishing.
        /// </summary>
        private bool canceled;
        /// <summary>
        /// Read by AdditionalBaseHasChanges as its last fallback.
        /// </summary>
        private bool customAdditionalOptionsChanged;
        private bool _isTimeOut;
        private bool _isWebConnector;

        private Alnotor.ZalvaVik.Desktop.ForOneC.OneCVersionLocation oneCVersionLocation;

        /// <summary>
        /// Id given to the connector written into the server events. AddAdditionalBaseConnection
        /// replaces any connector with this id, and every event binding is prefixed with it.
        /// </summary>
        private const string OneCConnectorDefaultName = "OneC_Connector";
        /// <summary>
        /// User name used for the connector when Login is empty.
        /// </summary>
        private const string OneCConnectorDefaultUserName = "Администратор";

        /// <summary>
        /// The order matters. InitParams may set the explicit online flag before OneCInfo exists,
        /// and OneCInfo is fetched and subscribed before InitializeAsync, so its later change
        /// notifications reach this context.
        /// </summary>
        public OneCContext()
        {
            {
                InitParams();

                // Runs before any connection info loads, so a missing COM registration is prompted
                // for first.
                CheckRegistredComSmarts();

                OneCInfo = App.GetOneCConnectionInfo(false);
                OneCInfo.PropertyChanged += infoObject_PropertyChanged;
                OnPropertyChanged("OneCInfo");

                // Starts loading without blocking. Until it completes, ShowWaitCircle stays true
                // and NeedShowSettings stays false.
                OneCInfo.InitializeAsync();

                // A stored configuration id is looked up among the available ones. A match is
                // selected and locks the selector; no match sets the selection to null and leaves
                // the selector enabled. Because the field starts as null, a match flags
                // oneCConfigChanged (null ID versus the stored ID), so HasChanges is true right
                // after construction.
                var oneCid = App.Instance.GetSettings().GetValue("OneCconfigId");
                if (oneCid != null && !string.IsNullOrEmpty(oneCid.ToString()))
                {
                    var items = AvaibleOneCConfigs.FirstOrDefault(x => x.ID == oneCid.ToString());
                    SelectedOneCConfig = items;                    
                    if (items != null)
                    {
                        OneCConfSelectEnabled = false;
                    }
                    OnPropertyChanged(nameof(SelectedOneCConfig));
                }
            }
        }

        /// <summary>
        /// Both ProgIDs must resolve. A missing one routes into the catch, which asks the user. On
        /// yes, it starts the registration batch file from the platform install folder with
        /// elevation and does not wait for it, so registration may still be running when the
        /// constructor continues.
        /// </summary>
        private void CheckRegistredComSmarts()
        {
            try
            {
                if (Type.GetTypeFromProgID("AddIn.Cl.TerminalConnector") == null)
                {
                    // The throw only moves control into the catch below; any exception from
                    // GetTypeFromProgID ends up there too.
                    throw new NullReferenceException();
                }
                if (Type.GetTypeFromProgID("Alnotor.Warehouse.StorageConnector")==null)
                {
                    throw new NullReferenceException();
                }
            }
            catch 
            {
                if (MessageBox.Show(TR.Translate("AV4MDQ-71", "COM component is not registered in the system yet! Register?"), TR.Translate("AV4MEA-72", "COM registration"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    try
                    {
                        var batFilePath = Path.Combine(Path.Combine(FolderInfo.GetPlatformInstallDir(), "Connectivity"), "Зарегистрировать COM.bat");
                        // A missing batch file is passed over without a message, although the user
                        // has already answered the prompt.
                        if (File.Exists(batFilePath))
                        {
                            var process = new System.Diagnostics.Process();
                            var startInfo = new System.Diagnostics.ProcessStartInfo();
                            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                            startInfo.FileName = batFilePath;
                            // The runas verb requests elevation. A refused elevation prompt
                            // throws, and the catch below only logs it.
                            startInfo.Verb = "runas";
                            process.StartInfo = startInfo;
                            process.Start();                            
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write(TR.Translate("AV4MHw-73", "Failed to start COM component registration"), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Any change inside OneCInfo is reported as a change of every property, because most
        /// getters here derive from it.
        /// </summary>
        void infoObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("");
        }

        /// <summary>
        /// Only the connection type value NoWireOnline sets the explicit online flag to true; any
        /// other value leaves it null. Going through the setter also raises HasChanges.
        /// </summary>
        public void InitParams()
        {
            var type = App.Instance.GetSettings().GetValue("TsdConnectionType");
            if (type != null && !string.IsNullOrEmpty(type.ToString()) && type.ToString() == "NoWireOnline")
            {
                IsAdditionalBaseConnected = true;
            }
        }

        /// <summary>
        /// True until OneCInfo exists and has left its not-initialized state.
        /// </summary>
        public bool ShowWaitCircle
        {
            get
            {
                return OneCInfo == null || OneCInfo.NotInitialized;
            }
        }

        /// <summary>
        /// Hidden both before the info has loaded and while the wizard waits for 1C to finish.
        /// </summary>
        public bool NeedShowSettings
        {
            get
            {
                if (OneCInfo != null && OneCInfo.Initialized && !IsWaitingOneCFinished)
                {
                    return true;
                }
                return false;
            }
        }

        public bool OneCConfSelectEnabled
        {
            get => cbOneCConfigIsEnabled; set
            {
                cbOneCConfigIsEnabled = value;
                OnPropertyChanged(nameof(OneCConfSelectEnabled));
            }
        }
        
        /// <summary>
        /// Loaded from the app folder on the first read and kept for the life of this context, so
        /// later changes to the files are not picked up.
        /// </summary>
        public List<OneCConfigurationElement> AvaibleOneCConfigs
        {
            get
            {
                if (_avaibleOneCConfigs==null)
                {
                    _avaibleOneCConfigs = OneCConfigurationElement.GetAvaliableList(App.Instance.Folder);
                }
                return _avaibleOneCConfigs;
            }
        }

        public OneCConfigurationElement SelectedOneCConfig
        {
            get
            {
                return _oneCConfig;
            }
            // Reference and ID are compared separately. A different object with the same ID still
            // replaces the field and notifies, but only an ID change sets oneCConfigChanged.
            // Picking the original configuration again does not clear the flag.
            set
            {
                if (_oneCConfig!=value)
                {
                    if (_oneCConfig?.ID != value?.ID)
                    {
                        oneCConfigChanged = true;
                    }
                    _oneCConfig = value;
                    OnPropertyChanged("");
                }
            }
        }

        public bool Is1CBaseNotConnected
        {
            get
            {
                return !Is1CBaseConnected;
            }
        }

        /// <summary>
        /// A three-line summary of the pending base. A base whose version reads 8.2/8.3 shows the
        /// registered platform version instead. With no pending base, the summary comes from
        /// OneCInfo, or is empty when there is no info.
        /// </summary>
        public string Connection1CInfo
        {
            get
            {
                if (newSelectedBase != null)
                {
                    string version1C = newSelectedBase.OneCVersion;
                    if (version1C == "8.2/8.3")
                    {
                        version1C = OneCVersionLocation.GetOneCRegisteredVersion().ToString();
                    }
                    StringBuilder sb = new StringBuilder();

                    sb.AppendFormat(TR.Translate("AV4MMg-76", "Database name: {0}"), newSelectedBase.Name).AppendLine();
                    sb.AppendFormat(TR.Translate("AV4MNA-77", "1C version: {0}"), version1C).AppendLine();
                    sb.AppendFormat(TR.Translate("AV4MNQ-78", "Folder/Address: {0}"), newSelectedBase.Path).AppendLine();

                    return sb.ToString();
                }
                if (OneCInfo != null)
                {
                    return OneCInfo.Connection1CInfo;
                }
                return "";
            }
        }

        /// <summary>
        /// The button label follows Is1CBaseConnected, so a pending base also switches it to
        /// "Change...".
        /// </summary>
        public string SelectOneCBaseButtonText
        {
            get
            {
                if (Is1CBaseConnected)
                {
                    return TR.Translate("AV4MKg-74", "Change...");
                }
                return TR.Translate("AV4MLQ-75", "Select...");
            }
        }

        /// <summary>
        /// The pending base comes first. Otherwise, when the loaded info reports a connected base,
        /// a new OneCBase is built from its connection string, with an empty name and the stored
        /// platform version. Returns null before initialization or when nothing is connected.
        /// </summary>
        public OneCBase GetSelectedBase()
        {
            if (newSelectedBase != null)
            {
                return newSelectedBase;
            }
            else if (OneCInfo != null && OneCInfo.Initialized && OneCInfo.Is1CBaseConnected)
            {
                return new OneCBase("", OneCInfo.ConnectedBaseConString) { OneCVersion = this.OneCInfo.ConnectedBase1CVer };
            }
            return null;
        }

        /// <summary>
        /// Name of the last base passed to SetSelectedBase.
        /// </summary>
        private string OneCName { get; set; }

        /// <summary>
        /// Dereferences onebase, so a null argument throws. The call to OnPropertyChanged without a
        /// name refreshes every derived getter.
        /// </summary>
        public void SetSelectedBase(OneCBase onebase)
        {
            OneCName = onebase.Name;
            newSelectedBase = onebase;
            OnPropertyChanged();
        }

        public bool IsAdditionalBaseConnected
        {
            get
            {
                if (isAdditionalBaseConnected.HasValue)
                {
                    return isAdditionalBaseConnected.Value;
                }
                if (OneCInfo == null)
                {
                    return false;
                }
                return OneCInfo.IsAdditionBaseConnected;
            }
            set
            {
                // A nullable is compared with a bool, so the first assignment always stores, even
                // of false. For example, null == false is false, and the value is stored, which
                // turns "follow OneCInfo" into an explicit choice.
                if (isAdditionalBaseConnected == value)
                {
                    return;
                }
                isAdditionalBaseConnected = value;
                // HasChanges is notified because AdditionalBaseHasChanges now returns true for any
                // explicit value.
                OnPropertyChanged("HasChanges");
                OnPropertyChanged("IsAdditionalBaseConnected");
            }
        }

        /// <summary>
        /// Kept as an alias that returns IsOnlineConnectionAvailable.
        /// </summary>
        [Obsolete]
        public bool IsOnlineConnectionAvaible
        {
            get
            {
                return IsOnlineConnectionAvailable;
            }
        }

        /// <summary>
        /// Looks only at app support and whether info exists. The selected configuration is checked
        /// in OnlineCallsSupportedByAppAndOneCConfig.
        /// </summary>
        public bool IsOnlineConnectionAvailable
        {
            get
            {
                if (!OnlineCallsSupportedByApp || OneCInfo == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// A chosen location takes priority. Otherwise the version string comes from the loaded
        /// info, and it is null when OneCInfo is null.
        /// </summary>
        public string ConnectorVersionInfo
        {
            get
            {
                if (OneCVersionLocation != null)
                {
                    return OneCVersionLocation.ToString();                
                }
                return OneCInfo?.ConnectedBase1CVer;
            }
        }

        public OneCVersionLocation OneCVersionLocation
        {
            get { return oneCVersionLocation; }
            // Also notifies ConnectorVersionInfo, which derives from this value. Any non-null
            // value makes HasChanges true.
            set 
            { 
                oneCVersionLocation = value;
                OnPropertyChanged(nameof(OneCVersionLocation));
                OnPropertyChanged(nameof(ConnectorVersionInfo));
            }
        }


        public string Password
        {
            get
            {
                if (newPassword != null)
                {
                    return newPassword;
                }
                if (OneCInfo == null)
                {
                    return "";
                }
                return OneCInfo.Password;
            }
            // An edit is kept only when it differs from the stored value. For example, with a
            // stored "abc", typing "abcd" keeps "abcd", and typing "abc" again sets the edit back
            // to null, so HasChanges no longer counts it. Empty input is always kept as an edit,
            // so clearing the field makes the getter return an empty string instead of the stored
            // password.
            set
            {
                if (string.IsNullOrEmpty(value) || OneCInfo == null)
                {
                    newPassword = value;
                }
                else if (value == OneCInfo.Password)
                {
                    newPassword = null;
                }
                else
                {
                    newPassword = value;
                }
                OnPropertyChanged("Password");
            }
        }

        public string Login
        {
            get
            {
                if (newLogin != null)
                {
                    return newLogin;
                }
                if (OneCInfo == null)
                {
                    return "";
                }
                return OneCInfo.Login;
            }
            // Follows the same pending-edit rules as Password, comparing against OneCInfo.Login.
            set
            {
                if (string.IsNullOrEmpty(value) || OneCInfo == null)
                {
                    newLogin = value;
                }
                else if (value == OneCInfo.Login)
                {
                    newLogin = null;
                }
                else
                {
                    newLogin = value;
                }
                OnPropertyChanged("Login");
            }
        }

        public string ServerWebUrl
        {
            // There is no stored fallback, so this returns an empty string until set. Any non-null
            // assignment, even an empty one, leaves an edit that HasChanges counts.
            get
            {
                if (newServerWebUrl != null)
                {
                    return newServerWebUrl;
                }

                return String.Empty;


            }

            set
            {
                newServerWebUrl = value;
                OnPropertyChanged(nameof(ServerWebUrl));
            }
        }

        public bool IsWebConnector
        {
            get { return _isWebConnector; }
            // Switches connector writing from a COM connector on a file or server base to a web
            // connector that uses ServerWebUrl. The call without a name refreshes every binding;
            // the named call that follows repeats it for this property.
            set
            {
                if (_isWebConnector == value)
                    return;
                _isWebConnector = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsWebConnector));
            }
        }
        
        /// <summary>
        /// True if a base was picked here or the loaded info reports one. It does not require the
        /// info to be initialized.
        /// </summary>
        public bool Is1CBaseConnected
        {
            get
            {
                if (newSelectedBase != null)
                {
                    return true;
                }
                if (OneCInfo != null && OneCInfo.Is1CBaseConnected)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// For a pending base this returns its Path, not its ConnectionString; otherwise it returns
        /// the loaded connection string, or an empty string.
        /// </summary>
        public string Connection1CString
        {
            get
            {
                if (newSelectedBase != null)
                {
                    return newSelectedBase.Path;
                }
                if (OneCInfo != null)
                {
                    return OneCInfo.ConnectedBaseConString;
                }
                return "";
            }
        }

        /// <summary>
        /// RunConnectorConfiguration replaces this with a freshly loaded object that it initializes
        /// synchronously.
        /// </summary>
        public OneCConnectionInfoObject OneCInfo { get; private set; }

        /// <summary>
        /// False when the app does not support online calls or there is no info; otherwise it is
        /// what the loaded info reports.
        /// </summary>
        public bool IsAdditionalBaseConnectionAvaible
        {
            get
            {
                if (!OnlineCallsSupportedByApp || OneCInfo == null)
                {
                    return false;
                }
                return OneCInfo.AdditionBaseConnectionAvaible;
            }
        }

        /// <summary>
        /// A missing app description counts as supported.
        /// </summary>
        public bool OnlineCallsSupportedByApp
        {
            get
            {
                return App.AppDescription == null || App.AppDescription.OnlineCallsSupported;
            }
        }

        public bool OnlineCallsSupportedByAppAndOneCConfig
        {
            get
            {
                return (this.OnlineCallsSupportedByApp && this.SelectedOneCConfig != null && this.SelectedOneCConfig.OnlineSupport);
            }
        }


        /// <summary>
        /// Uses the effective online flag, so an explicit false choice turns this off even when the
        /// loaded info says it is connected.
        /// </summary>
        public bool OnlineSupportedAndTurnedOn
        {
            get
            {
                return (this.OnlineCallsSupportedByAppAndOneCConfig && this.IsAdditionalBaseConnected);
            }
        }        

        /// <summary>
        /// Shown only when a description exists, online calls are not supported, and a versions
        /// link is given.
        /// </summary>
        public bool VersionsLinkAvaible
        {
            get
            {
                return (App.AppDescription != null && !OnlineCallsSupportedByApp && !string.IsNullOrEmpty(App.AppDescription.AppVersionsLink));
            }
        }

        /// <summary>
        /// Checked in order: a pending base; any pending login, password, URL or version location;
        /// a configuration change. After that, with no info there is nothing to compare, and the
        /// last step defers to AdditionalBaseHasChanges.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                if (newSelectedBase != null)
                {
                    return true;
                }
                if (newLogin != null || newPassword != null || newServerWebUrl != null || OneCVersionLocation != null)
                {
                    return true;
                }
                if (this.oneCConfigChanged)
                {
                    return true;
                }
                if (OneCInfo == null)
                {
                    return false;
                }
                return this.AdditionalBaseHasChanges;
            }
        }

        /// <summary>
        /// True once a base is picked or info exists, whether or not that info has finished
        /// loading.
        /// </summary>
        public bool HasFirstComplate
        {
            get
            {
                if (newSelectedBase != null)
                {
                    return true;
                }                
                if (OneCInfo == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// With info present, any explicit online choice counts as a change. Without a connector
        /// the answer is false; otherwise it falls back to the custom options flag.
        /// </summary>
        public bool AdditionalBaseHasChanges
        {
            get
            {
                if (OneCInfo == null)
                {
                    return false;
                }
                if (isAdditionalBaseConnected.HasValue)
                {
                    return true;
                }
                if (OneCInfo.Connector == null)
                {
                    return false;
                }
                return this.customAdditionalOptionsChanged;
            }
        }

        /// <summary>
        /// Valid data needs online mode off, a base connected (pending or loaded) and a
        /// configuration chosen. With online mode on, this is always false.
        /// </summary>
        public bool IsCorrectData
        {
            get
            {                
                if (IsAdditionalBaseConnected)
                    return false;

                if (!Is1CBaseConnected)
                {
                    return false;
                }

                if (SelectedOneCConfig == null)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Reloads settings, checks the login, applies the configuration, saves, and reloads again.
        /// For a new file base, the folder-access helper runs first. With Launch1C, 1C is started
        /// and false is returned, because completion arrives later through
        /// FinishMainBaseConfiguring. Otherwise WriteConnector writes or removes the online
        /// connector and returns true. If neither flag applies, true means the settings were only
        /// saved.
        /// </summary>
        public bool BeginSaveSettings(SaveSettinsAction actions, bool silent = false)
        {
            // Cleared so that a cancel from an earlier run does not stop this run's poll thread
            // from finishing.
            canceled = false;

            try
            {
                App.Refresh(false);
                AppInstanceSettings settings = App.AppSettings;
                if (settings == null)
                {
                    throw new Exception(TR.Translate("AV4MRQ-80", "Failed to get old ZalvaVik database settings."));
                }

                SetLoginPassword(settings);
                // Dereferences SelectedOneCConfig, so a configuration must be chosen before
                // saving; a null one ends in the catch below.
                CommitOneCConfiguration(settings);
                App.Instance.SaveSettings(settings);

                // Reloads the settings after writing them, before the base and connector steps
                // read them.
                App.Refresh(true);

                if (newSelectedBase != null)
                {
                    if (!newSelectedBase.IsServer)
                    {
                        Fix1CFolderAccess(newSelectedBase.ConnectionString);
                    }
                    if ((actions & SaveSettinsAction.Launch1C) == SaveSettinsAction.Launch1C)
                    {
                        RunOneCForConfig();                        
                        // False here means the work is still in progress, not that it failed; the
                        // caller must not treat it as an error.
                        return false;
                    }
                }
                if ((actions & SaveSettinsAction.WriteConnector) == SaveSettinsAction.WriteConnector)
                {
                    // Silent mode turns off only the missing-connection-string check; other errors
                    // still reach the caller, because the catch rethrows in silent mode.
                    RunConnectorConfiguration(throwIfNoDatabase: !silent);
                    FullFinish();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Silent callers get the exception. Interactive callers get the wait state and
                // cursor cleared, an error box on the main window, and a return value of false.
                if (silent)
                    throw;

                oneCConfigProcess = null;
                IsWaitingOneCFinished = false;                
                Mouse.OverrideCursor = null;
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts 1C in enterprise mode with the external data processor, then waits to see its
        /// effect. A configuration that needs no 1C wizard writes the connection values directly
        /// and queues finishing. Otherwise three threads cooperate: a 60 second timer raises
        /// IsTimeOut, a background poller reads the settings every second, and the caller blocks on
        /// the started program and then searches for the 1C process it left running.
        /// </summary>
        private bool RunOneCForConfig()
        {
            try
            {
                if (newSelectedBase == null)
                {
                    return false;
                }                                

                if (SelectedOneCConfig != null && !SelectedOneCConfig.NeedCallOneCWizard)
                {
                    ContinueWithout1C();
                    Application.Current.Dispatcher.BeginInvoke((ThreadStart)FinishMainBaseConfiguring);
                    return true;
                }

                // Reset so that a Set from an earlier cancel or skip does not end the new poll
                // immediately.
                cancelWaitingEvent.Reset();
                // Baseline values. The poller treats any non-empty value that differs from these
                // as proof that the processor has run in 1C.
                string oldOneCConString = "";
                string oldOceCConDate = "";
                if (OneCInfo != null && OneCInfo.Initialized)
                {
                    oldOneCConString = OneCInfo.ConnectedBaseConfName;
                    oldOceCConDate = OneCInfo.ConnectedBaseDateString;
                }

                string processingPath = GetDataProcessorPath();

                if (string.IsNullOrEmpty(processingPath))
                {
                    throw new Exception(TR.Translate("AV4McQ-84", "1C external data processor not selected! Connect the 1C database manually by opening data exchange processor in it!"));
                }

                #region поиск 1С предприятия для подключения
                string oneCStart = "";
                // 8.1 bases use the registered 8.1 platform. Every other version uses the generic
                // start-path search.
                if (newSelectedBase.OneCVersion == "8.1")
                {
                    OneCInstance instance = OneCInstance.LoadCurrentPlatform(8, 1);
                    if (instance != null)
                    {
                        oneCStart = instance.Path;
                    }
                }
                else
                {
                    oneCStart = OneCInstance.Find1CEStartPath();
                }

                if (string.IsNullOrEmpty(oneCStart))
                {
                    throw new Exception(TR.Translate("AV4MeQ-85", "Automatic search did not find any installed 1C:Enterprise versions! Connect the 1C database manually by opening data exchange processor in it!"));
                }
                #endregion

                #region Обработка запуска

                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.FileName = oneCStart;
                startInfo.UseShellExecute = false;

                // The QR connection string is preferred; the plain connection string is used when
                // it is empty.
                string connectionBarcode = App.Instance.ConnectionBarcode.GetQRConnectionString(false);
                if (string.IsNullOrEmpty(connectionBarcode))
                {
                    connectionBarcode = App.Instance.ConnectionString;
                }

                // The mode switch is /s for a server base, /ws for a web base and /f for a file
                // base. For example, a file base at C:\Db with user u and password p gives:
                // enterprise /f"C:\Db" /N"u";/P"p" /execute "<processor>" /c
                // "<id>|<backup>|<barcode>". The /c payload is separated by pipes.
                startInfo.Arguments = string.Format(
                    "enterprise {0}\"{1}\" /N\"{2}\";/P\"{3}\" /execute \"{4}\" /c \"{5}|{6}|{7}\"",
                    newSelectedBase.IsServer ? "/s" : newSelectedBase.IsWeb ? "/ws" : "/f",
                    newSelectedBase.ConnectionString, Login, Password, processingPath, App.Instance.Id, App.Instance.Folders.BackupPath, connectionBarcode);


                // Snapshot of the running processes whose names start with 1c, so the one this
                // launch adds can be told apart later. If listing fails, the snapshot stays empty.
                System.Collections.Generic.List<Process> beforeProcs = new List<Process>();

                try
                {
                    beforeProcs = Process.GetProcesses().Where((i) => i.ProcessName.StartsWith("1c")).ToList();                        
                }
                catch
                {
                }

                Process process = Process.Start(startInfo);                

                IsWaitingOneCFinished = true;
                IsTimeOut = false;

                // A foreground thread that runs ResumeWaiting; CancelWaiting stops it.
                _waitTh = new Thread(new ThreadStart(ResumeWaiting));
                _waitTh.Start();

                Thread waitTask = new System.Threading.Thread(() =>
                {
                    bool isSettingChanged = false;
                    // The loop ends on skip, on the cancel event, when a watched settings key
                    // changes, or when the found 1C process has exited and a configuration name is
                    // present.
                    while (!Skipped && !cancelWaitingEvent.WaitOne(1000, false))
                    {
                        try
                        {
                            AppInstanceSettings map = App.Instance.GetSettings();
                            string newOneCConName = map.GetValue("ПодключеннаяБазаИмяКонфигурации1С") as string;
                            string newOceCConDate = map.GetValue("База1СПодключенаДата") as string;
                            if (
                                (!string.IsNullOrEmpty(newOneCConName) && newOneCConName != oldOneCConString) ||
                                (!string.IsNullOrEmpty(newOceCConDate) && newOceCConDate != oldOceCConDate))
                            {
                                //Прерываем цикл в случае, когда значения в файле настроек уже изменены
                                isSettingChanged = true;
                                break;
                            }
                            else
                            {
                                try
                                {
                                    // The caller's search below sets oneCConfigProcess, so it may
                                    // still be null in early passes. Reading HasExited can throw,
                                    // and that is swallowed so the polling goes on.
                                    if (oneCConfigProcess != null && oneCConfigProcess.HasExited && !string.IsNullOrEmpty(newOneCConName))
                                    {
                                        isSettingChanged = true;
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }

                        }
                        catch { }
                    }
                    // Finishing is queued on the UI thread only when the run was neither cancelled
                    // nor skipped and the settings really changed.
                    if (!canceled && !Skipped && isSettingChanged)
                    {
                        App.Refresh(false);
                        Application.Current.Dispatcher.BeginInvoke((ThreadStart)FinishMainBaseConfiguring);
                    }
                });
                waitTask.IsBackground = true;
                waitTask.Start();

                // Blocks the caller until the started program exits. The loop below then looks for
                // a 1c-named process that was not in the earlier snapshot.
                process.WaitForExit();

                // Up to 10 tries, 500 ms apart, which is about 5 seconds in total. The first new
                // match is kept for the poller's exit check; the field stays null if none appears.
                const int tries = 10;
                for (int attempt = 0; attempt < tries; attempt++)
                {
                    Thread.Sleep(500);
                    try
                    {
                        oneCConfigProcess = Process.GetProcesses().Where((i) => i.ProcessName.StartsWith("1c") && beforeProcs.Find(x=>x.Id==i.Id)==null).FirstOrDefault();
                    }
                    catch
                    {
                    }

                    if (oneCConfigProcess != null)
                    {
                        break;
                    }
                }                   
                #endregion
                return true;
            }
            catch (Exception)
            {
                // The wait state is cleared before rethrowing, so BeginSaveSettings' handler sees
                // no stale waiting flag.
                oneCConfigProcess = null;
                IsWaitingOneCFinished = false;
                throw;
            }
        }

        /// <summary>
        /// Runs the requirements helper without a window on the base folder and waits up to 20
        /// seconds. A missing helper is skipped, and errors are only logged, so saving continues.
        /// Quotes are removed because the path is wrapped in quotes on the command line: "C:\Db"
        /// becomes C:\Db.
        /// </summary>
        private void Fix1CFolderAccess(string connectionString)
        {
            try
            {
                string workDirectory = FolderInfo.GetPlatformAppsManagerPath();
                workDirectory = Path.Combine(workDirectory, "Alnotor.Requirements.exe");                
                if (File.Exists(workDirectory))
                {                    
                    string safePath = (connectionString ?? "").Replace("\"", "");
                    Process.Start(workDirectory, "/s /fixfolder path=\"" + safePath + "\"").WaitForExit(REQUIRMENTS_WAIT_TIMEOUT);                    
                }
            }
            catch (Exception ex)
            {
                Log.Write(TR.Translate("AV4MUA-81", "Fix1CFolderAccess error!"), ex);
            }
        }

        /// <summary>
        /// The id, name and version are written to both settings and cache only when no id is
        /// stored yet; an existing id is kept even if another configuration is now selected. The
        /// processor file name and the copy of the default custom settings follow the current
        /// selection every time.
        /// </summary>
        private void CommitOneCConfiguration(AppInstanceSettings settings)
        {
            var map = settings;
            var oneCId = map.GetValue("OneCconfigId");
            if (oneCId == null || string.IsNullOrEmpty(oneCId.ToString()))
            {
                map.SetValue("OneCconfigId", SelectedOneCConfig.ID);
                App.Instance.CacheSettings.SetValue("OneCconfigId", SelectedOneCConfig.ID);
                map.SetValue("OneCconfigName", SelectedOneCConfig.OneCConfigName);
                App.Instance.CacheSettings.SetValue("OneCconfigName", SelectedOneCConfig.OneCConfigName);
                map.SetValue("OneCconfigVersion", SelectedOneCConfig.OneCConfigVersion);
                App.Instance.CacheSettings.SetValue("OneCconfigVersion", SelectedOneCConfig.OneCConfigVersion);
            }

            if (!string.IsNullOrEmpty(this.SelectedOneCConfig.MainFilePath))
            {
                map.SetValue("OneCProcessingFileName", SelectedOneCConfig.MainFilePath);
            }


            if (!string.IsNullOrEmpty(this.SelectedOneCConfig.SettingsFile))
            {
                string newSettingsPath = System.IO.Path.Combine(App.Instance.Folder, "Обработки 1С");
                newSettingsPath = System.IO.Path.Combine(newSettingsPath, "Настройки по-умолчанию");
                newSettingsPath = System.IO.Path.Combine(newSettingsPath, this.SelectedOneCConfig.SettingsFile);

                if (File.Exists(newSettingsPath))
                {
                    // Overwrites the current custom defaults file with the configuration's default
                    // settings.
                    File.Copy(newSettingsPath, App.Instance.Folders.CustomSettingsDefaultsPath, true);
                }
            }

            // Stores the pending base's path and its resolved platform version, with 8.2/8.3
            // turned into the registered version.
            if (newSelectedBase != null)
            {
                string version1C = newSelectedBase.OneCVersion;
                if (version1C == "8.2/8.3")
                {
                    version1C = OneCVersionLocation.GetOneCRegisteredVersion().ToString();
                }

                map.SetValue("ПодключеннаяБазаСтрокаСоединения", newSelectedBase.Path);
                map.SetValue("ПодключеннаяБазаВерсияПлатформы1С", version1C);
            }
        }

        /// <summary>
        /// With no pending login it returns at once. Otherwise it checks that settings exist, and
        /// any failure is wrapped in a save-settings error.
        /// </summary>
        private void SetLoginPassword(AppInstanceSettings settings)
        {
            try
            {
                if (newLogin == null)
                {
                    return;
                }
                if (settings == null)
                {
                    throw new Exception(TR.Translate("AV4MRQ-80", "Failed to get old ZalvaVik database settings."));                    
                }
                
            }
            catch (Exception ex)
            {
                throw new Exception(TR.Translate("AV4MbA-83", "Failed to save ZalvaVik database settings"), ex);
            }
        }

        /// <summary>
        /// Prefers the selected configuration's main file under the app's processing folder, if
        /// that file exists. Otherwise it asks OneCConnectionInfoObject for a path based on the
        /// pending base. Both callers turn an empty result into an error.
        /// </summary>
        private string GetDataProcessorPath()
        {
            string processingPath = "";
            if (SelectedOneCConfig != null && !string.IsNullOrEmpty(this.SelectedOneCConfig.MainFilePath))
            {
                string oneCFilePath = System.IO.Path.Combine(App.Instance.Folder, "Обработки 1С");
                oneCFilePath = System.IO.Path.Combine(oneCFilePath, this.SelectedOneCConfig.MainFilePath);
                if (File.Exists(oneCFilePath))
                {
                    processingPath = oneCFilePath;
                }
            }

            if (string.IsNullOrEmpty(processingPath))
            {
                processingPath = OneCConnectionInfoObject.GetProcessingFilePath(newSelectedBase, false);
            }

            return processingPath;
        }

        public bool IsTimeOut
        {
            get
            {
                return _isTimeOut;
            }
            set
            {
                _isTimeOut = value;
                OnPropertyChanged(nameof(IsTimeOut));
            }
        }

        /// <summary>
        /// Runs on its own thread. After 60 seconds, if the wizard is still waiting, it raises
        /// IsTimeOut; OnCancelWaiting and OnSkip clear it again.
        /// </summary>
        public void ResumeWaiting()
        {
            Thread.Sleep(60000);
            if (IsWaitingOneCFinished)
            {
                IsTimeOut = true;
            }
        }

        /// <summary>
        /// Also reached from OnSkip with null arguments. It stops the timer and queues
        /// FinishMainBaseConfiguring on the dispatcher.
        /// </summary>
        private void oneCConfigProcess_Exited(object sender, EventArgs e)
        {
            CancelWaiting();

            Application.Current.Dispatcher.BeginInvoke((ThreadStart)FinishMainBaseConfiguring);
        }

        /// <summary>
        /// Target for the Close command after finishing; when it is null, nothing is closed.
        /// </summary>
        public IInputElement Parent { get; set; }


        /// <summary>
        /// Runs on the UI thread through the dispatcher. It clears the wait state, closes the
        /// window through Parent unless the step was skipped, and raises the app-wide refresh.
        /// Errors clear the state and are shown on the main window.
        /// </summary>
        private void FinishMainBaseConfiguring()
        {
            try
            {                
                IsWaitingOneCFinished = false;
                FullFinish();
                if (!Skipped && Parent != null)
                {
                    ApplicationCommands.Close.Execute(true, Parent);
                }                
                App.RaiseOnRefresh();
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                oneCConfigProcess = null;
                IsWaitingOneCFinished = false;
                MessageBox.Show(getWindow(), ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Setting this raises a change for every property, because ShowWaitCircle-style getters
        /// such as NeedShowSettings depend on it. ResumeWaiting reads it from its timer thread.
        /// </summary>
        public bool IsWaitingOneCFinished
        {
            get
            {
                return isWaitingOneCFinished;
            }
            set
            {
                isWaitingOneCFinished = value;
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Does nothing when no timer thread is running, and clears the field afterwards so a later
        /// call finds nothing to stop.
        /// </summary>
        private void CancelWaiting()
        {
            if (_waitTh != null)
            {
                _waitTh.Abort();
                _waitTh.Interrupt();
                _waitTh = null;
            }
        }

        /// <summary>
        /// Sets canceled before signalling, so the poller skips finishing when it wakes. The 1C
        /// process itself is not stopped.
        /// </summary>
        public void OnCancelWaiting()
        {
            canceled = true;
            cancelWaitingEvent.Set();
            CancelWaiting();
            IsWaitingOneCFinished = false;
            IsTimeOut = false;
        }

        /// <summary>
        /// Checked by the poll loop and by FinishMainBaseConfiguring. Once it is true, the poller
        /// exits and the window is not closed.
        /// </summary>
        internal bool Skipped { get; set; }

        /// <summary>
        /// Stops the waiting, writes the connection values as if 1C had run, tells the user to
        /// connect the processor by hand, and then finishes along the same path as a process exit.
        /// </summary>
        public void OnSkip()
        {
            Skipped = true;
            cancelWaitingEvent.Set();
            CancelWaiting();

            ContinueWithout1C();

            MessageBox.Show(getWindow(), TR.Translate("AV4MkA-86", "Automatic 1C setup has not been completed, connect the external data processor manually in 1C!"), "", MessageBoxButton.OK, MessageBoxImage.Information);
            IsTimeOut = false;

            oneCConfigProcess_Exited(this, null);
        }

        /// <summary>
        /// Writes the connection keys that the 1C processor would otherwise write. For a pending
        /// base that means the current time, the path and the resolved version. For the selected
        /// configuration it means its name, its version, and the name again as the synonym.
        /// </summary>
        private void ContinueWithout1C()
        {
            App.Refresh(false);
            AppInstanceSettings settings = App.AppSettings;

            if (newSelectedBase != null)
            {
                string version1C = newSelectedBase.OneCVersion;
                if (version1C == "8.2/8.3")
                {
                    version1C = OneCVersionLocation.GetOneCRegisteredVersion().ToString();
                }

                // The format gives day, month and year, then 24-hour time. The / in a custom
                // format is the current culture's date separator.
                settings.SetValue("База1СПодключенаДата", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                settings.SetValue("ПодключеннаяБазаСтрокаСоединения", newSelectedBase.Path);
                settings.SetValue("ПодключеннаяБазаВерсияПлатформы1С", version1C);
            }
            if (SelectedOneCConfig != null)
            {
                settings.SetValue("ПодключеннаяБазаИмяКонфигурации1С", SelectedOneCConfig.OneCConfigName);
                settings.SetValue("ПодключеннаяБазаВерсияКонфигурации1С", SelectedOneCConfig.OneCConfigVersion);
                settings.SetValue("ПодключеннаяБазаСинонимКонфигурации1С", SelectedOneCConfig.OneCConfigName);
            }
            App.Instance.SaveSettings(settings);
            App.Refresh(true);
        }

        private Window getWindow()
        {
            return Application.Current.MainWindow;
        }

        /// <summary>
        /// Does nothing unless online calls are supported. It reloads OneCInfo synchronously, then
        /// removes the connector when online mode is off, or builds a Base description and writes
        /// the connector when it is on.
        /// </summary>
        private void RunConnectorConfiguration(bool throwIfNoDatabase = true)
        {
            if (!IsOnlineConnectionAvailable)
            {
                return;
            }

            this.OneCInfo = App.GetOneCConnectionInfo(true);
            this.OneCInfo.Initialize();
            if (this.OneCInfo != null)
            {
                if (!IsAdditionalBaseConnected)
                {
                    try
                    {
                        RemoveAdditionalBaseConnection();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(TR.Translate("AV4OKQ-109", "Отключение онлайн режима"), ex);
                    }
                }
                else
                {

                    string connectionString = Connection1CString;
                    if (string.IsNullOrEmpty(connectionString) && throwIfNoDatabase)
                    {
                        throw new Exception(TR.Translate("AV4Mpg-87", "Failed to obtain 1С database connection string."));
                    }
                    string server, dataBase;
                    // An empty server part means a file base, so the database part becomes
                    // FolderName; otherwise it names a database on that server. For a web
                    // connector, ServerWebUrl takes the server slot and the folder and database
                    // stay unset.
                    OneCBase.GetServerAndDataBase(connectionString, out server, out dataBase);

                    string processingPath = GetDataProcessorPath();
                    if (string.IsNullOrEmpty(processingPath))
                    {
                        throw new Exception(TR.Translate("AV4MqA-88", "Failed to obtain 1С external data processor!  You can set up online connection via ZalvaVik control panel!"));
                    }

                    Base bs = new Base();
                    if (!IsWebConnector)
                    {
                        if (string.IsNullOrEmpty(server))
                        {
                            bs.FolderName = dataBase;
                        }
                        else
                        {
                            bs.Database = dataBase;
                        }
                    }
                    else
                    {
                        server = this.ServerWebUrl;
                    }
                    bs.Server = server;

                    bs.HandlingName = processingPath;

                    // When the loaded major version is 0, the pending base's version is used, and
                    // 8.2/8.3 is resolved to the registered platform's major.minor (8.3.22.1709
                    // becomes 8.3). If that lookup also gives major 0, the literal 8.2/8.3 stays,
                    // and the prefix match maps it to 8.2. Otherwise the loaded major.minor is
                    // used.
                    if (this.OneCInfo.ConnectedBase1CVersion.Major == 0 && newSelectedBase != null)
                    {
                        bs.Version = newSelectedBase.OneCVersion;
                        if (newSelectedBase.OneCVersion == "8.2/8.3")
                        {
                            var oneCVersion = OneCVersionLocation.GetOneCRegisteredVersion(); 
                            var oneCVer = new Version(oneCVersion.Major, oneCVersion.Minor).ToString();                            
                            if (oneCVersion.Major != 0)
                                bs.Version = oneCVer;
                        }
                    }
                    else
                    {
                        bs.Version = string.Format("{0}.{1}", this.OneCInfo.ConnectedBase1CVersion.Major, this.OneCInfo.ConnectedBase1CVersion.Minor);
                    }


                    // Passes the effective Login and Password, meaning the pending edits or the
                    // stored values.
                    AddAdditionalBaseConnection(bs, Login, Password);
                }
            }
        }

        /// <summary>
        /// Resets the cursor, the found process and the waiting flag; it is called both after a
        /// connector write and after a 1C wait.
        /// </summary>
        public void FullFinish()
        {
            Mouse.OverrideCursor = null;
            oneCConfigProcess = null;
            IsWaitingOneCFinished = false;            
        }        

        /// <summary>
        /// Takes the connector id as the text before the first colon of the ProductNotFound
        /// binding, so "OneC_Connector:&lt;method&gt;" gives OneC_Connector. If that connector
        /// exists, it is disabled, deinitialized and removed. Then the eight product and document
        /// bindings are cleared; the two cell bindings and the session flag are left as they are.
        /// With no events, an empty binding or no colon, nothing changes.
        /// </summary>
        private void RemoveAdditionalBaseConnection()
        {
            StorageConnector connector = App.Connector;
            ServerEvents events = connector.GetServerEvents();

            if (events == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(events.ProductNotFound))
            {
                return;
            }
            if (events.ProductNotFound.IndexOf(":") < 0)
            {
                return;
            }

            string connectorName = events.ProductNotFound.Substring(0, events.ProductNotFound.IndexOf(":"));
            IConnectivityBase connectivity = events.ConnectivityManager.Connectors.FindById(connectorName);

            if (connectivity != null)
            {                
                connector.DisableConnector(connectorName);
                connector.DeinitializeConnector(connectorName);
                events.ConnectivityManager.Connectors.Remove(connectivity);
            }

            events.ProductNotFound = "";
            events.ProductsNotFound = "";
            events.GetProductsList = "";
            events.FindProductsByPartOfName = "";
            events.GetDocumentsList = "";
            events.GetDocument = "";
            events.DocumentCompleted = "";
            events.ProcessRequest = "";
            connector.SetServerEvents(events);
            Environment env = connector.GetEnvironment();
            if (env == null)
            {
                return;
            }
            // Writes the fetched environment back unchanged after the events are saved.
            connector.SetEnvironment(env);

        }


        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrators role.
        /// Under UAC, a process that is not elevated reports false.
        /// </summary>
        public static bool IsAdministrator()
        {
            var identity = System.Security.Principal.WindowsIdentity.GetCurrent();
            var principal = new System.Security.Principal.WindowsPrincipal(identity);
            return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);            
        }

        /// <summary>
        /// Replaces any connector with the default id. 7.7 versions get a 7.7 connector on the
        /// folder, and 8.1, 8.2 and 8.3 prefixes get an 8.x connector. Any other version throws
        /// before anything is added. An empty user name becomes the default user. Every event
        /// binding is then pointed at a method on that connector in the form id:method.
        /// </summary>
        private void AddAdditionalBaseConnection(Base bs, string userName = "", string password = "")
        {
            StorageConnector connector = App.Connector;
            ServerEvents events = connector.GetServerEvents();

            if (events == null)
            {
                return;
            }

            // The removal happens only in the fetched events object, which is not saved if the
            // version check below throws.
            IConnectivityBase con = events.ConnectivityManager.Connectors.FindById(OneCConnectorDefaultName);
            if (con != null)
            {
                events.ConnectivityManager.Connectors.Remove(con);
            }

            IConnector conn = null;
            if (bs.Version.StartsWith("7.7"))
            {                                             
                OneC_77_Connector oneC77_Connector = new OneC_77_Connector();
                oneC77_Connector.Id = OneCConnectorDefaultName;
                oneC77_Connector.Path = bs.FolderName;
                oneC77_Connector.User = (string.IsNullOrEmpty(userName) ? OneCConnectorDefaultUserName : userName);
                oneC77_Connector.Password = password;
                conn = oneC77_Connector;                
            }
            else
            {
                // This initial value is overwritten by each matching branch; an unknown version
                // throws instead.
                OneC_8_Connector.OneCVersion ver = OneC_8_Connector.OneCVersion.OneC_81;
                if (bs.Version.StartsWith("8.1"))
                {
                    ver = OneC_8_Connector.OneCVersion.OneC_81;
                }
                else if (bs.Version.StartsWith("8.2"))
                {
                    ver = OneC_8_Connector.OneCVersion.OneC_82;
                }                
                else if (bs.Version.StartsWith("8.3"))
                {
                    ver = OneC_8_Connector.OneCVersion.OneC_83;
                }
                else
                {
                    throw new Exception(string.Format(TR.Translate("AV4MyA-89", "Connector for version '{0}’ not found."), bs.Version));
                }

                if (!IsWebConnector)
                {
                    // Repairs run only for COM connectors and only when the process is elevated.
                    if (IsAdministrator())
                    {
                        Warehouse.Design.OneCConnectorProblem.FixProblems();
                    }
                }

                OneC_8_Connector oneC8_Connector = new OneC_8_Connector();
                oneC8_Connector.Id = OneCConnectorDefaultName;
                oneC8_Connector.Path = bs.FolderName;
                oneC8_Connector.Server = bs.Server;
                oneC8_Connector.Database = bs.Database;
                oneC8_Connector.User = (string.IsNullOrEmpty(userName) ? OneCConnectorDefaultUserName : userName);
                oneC8_Connector.Password = password;
                oneC8_Connector.DataProcessorPath = bs.HandlingName;
                oneC8_Connector.OneCTypeName = IsWebConnector ? OneC_8_Connector.ConnectorTypeName.WebConnector : OneC_8_Connector.ConnectorTypeName.ComConnector;
                if (IsWebConnector)
                {
                    // A web connector uses XML serialization; a COM connector keeps the
                    // connector's default.
                    oneC8_Connector.SerializationType = SerializationType.Xml;                    
                }
                oneC8_Connector.OneCVer = ver;
                conn = oneC8_Connector;                
            }
            conn.Enabled = true;
            events.ConnectivityManager.Connectors.Add(conn);

            events.ProductNotFound = string.Format("{0}:{1}", OneCConnectorDefaultName, "ПолучитьТовар");
            events.ProductsNotFound = string.Format("{0}:{1}", OneCConnectorDefaultName, "ПолучитьТовары");
            events.GetProductsList = string.Format("{0}:{1}", OneCConnectorDefaultName, "ПолучитьСписокНоменклатуры");
            events.FindProductsByPartOfName = string.Format("{0}:{1}", OneCConnectorDefaultName, "НайтиНоменклатуруПоЧастиНаименования");
            events.GetDocumentsList = string.Format("{0}:{1}", OneCConnectorDefaultName, "ПолучитьСписокДокументов");
            events.GetDocument = string.Format("{0}:{1}", OneCConnectorDefaultName, "ПолучитьДокумент");
            events.DocumentCompleted = string.Format("{0}:{1}", OneCConnectorDefaultName, "ДокументЗавершен");
            events.ProcessRequest = string.Format("{0}:{1}", OneCConnectorDefaultName, "ОбработатьЗапрос");
            events.GetCellById = string.Format("{0}:{1}", OneCConnectorDefaultName, "ПолучитьЯчейкуПоИд");
            events.GetCellByBarcode = string.Format("{0}:{1}", OneCConnectorDefaultName, "ПолучитьЯчейкуПоШтрихкоду");
            // Also sends the session with each event call, which RemoveAdditionalBaseConnection
            // does not undo.
            events.AddSessionToEventCalls = true;
            connector.SetServerEvents(events);
            Environment env = connector.GetEnvironment();
            if (env == null)
            {
                return;
            }
            connector.SetEnvironment(env);
        }

        /// <summary>
        /// Acts only after the first load has completed. It reloads the app settings into OneCInfo
        /// and starts another asynchronous load.
        /// </summary>
        private void Refresh()
        {
            if (OneCInfo != null && OneCInfo.Initialized)
            {
                App.Refresh(false);
                OneCInfo.AppSettings = App.AppSettings;
                OneCInfo.InitializeAsync();
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The empty default name tells bindings that every property changed, and the calls here
        /// without an argument rely on that. Handlers run on whatever thread raises the change,
        /// which includes the timer thread through IsTimeOut.
        /// </summary>
        protected void OnPropertyChanged(string name = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }


}
