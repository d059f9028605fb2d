/*
 * Wizard page that collects the SetRetail server address, port and credentials and writes them
 * into the ZalvaVik server connector with id SetRetailConnector1. Close with a non-false parameter
 * validates the input and saves on a background task. Meanwhile ProccesingVisibility blocks
 * re-entry and disables the parent's back and forward buttons. On success the Close command is
 * re-raised to the parent on the UI thread; on failure the exception text lands in ErrorMessage.
 * Close with false skips all of this and is forwarded at once.
 */
using Alnotor.Connectivity;
using Alnotor.Warehouse;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// Interaction logic for SetRetailSettingPage.xaml
    /// </summary>
    public partial class SetRetailSettingPage : UserForm
    {
        /// <summary>
        /// Id of the connector looked up on the server; the product event strings in SaveSettings
        /// repeat this name literally and must stay in step with it.
        /// </summary>
        private const string _connectorName = "SetRetailConnector1";

        private string _errorMessage;
        private bool _proccesingVisibility;
        /// <summary>
        /// Default port shown in the form; the URL itself must not carry a port, see
        /// CheckParametrs.
        /// </summary>
        private string _connectionPort = "8090";
        private StartWizard _parent = null;
        /// <summary>
        /// Guards the check-and-set of the processing flag in Close_Executed.
        /// </summary>
        private object _locker = new object();

        public SetRetailSettingPage(StartWizard parent)
        {
            _parent = parent;
            InitializeComponent();
            DataContext = this;
        }

        public string Url { get; set; }
        public string Port { get { return _connectionPort; } set { _connectionPort = value; } }
        public string User { get; set; }
        public string Password { get; set; }


        public string ErrorMessage
        {
            // The stored value, an exception message or null, is returned through Alnotor.LR.Get.
            get { return Alnotor.LR.Get(_errorMessage); }
            set
            {
                _errorMessage = value;
                OnPropertyChanged();
            }
        }

        public bool ProccesingVisibility
        {
            get { return _proccesingVisibility; }
            set
            {
                _proccesingVisibility = value;
                // While processing, the wizard's back and forward buttons are turned off, and
                // setting false turns both back on. This setter is also called from the background
                // task in Close_Executed.
                if (_proccesingVisibility && _parent != null)
                {
                    _parent.BackEnabled = false;
                    _parent.ForwardEnabled = false;
                }
                if (!_proccesingVisibility && _parent != null)
                {
                    _parent.BackEnabled = true;
                    _parent.ForwardEnabled = true;
                }
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Throws ArgumentException with a translated message for the first rule that fails;
        /// Close_Executed shows ex.Message as ErrorMessage.
        /// </summary>
        private void CheckParametrs()
        {
            if (string.IsNullOrEmpty(Url))
                throw new ArgumentException(MultiLang.TR.Translate("SRDM-1", "SetRetail server address not entered"));

            Uri urlSevece = null;
            if (Uri.TryCreate(Url, UriKind.Absolute, out urlSevece) == false)
                throw new ArgumentException(MultiLang.TR.Translate("SRDM-2", "Invalid SetRetail server address entered"));

            if (urlSevece.Port != 80 && !(urlSevece.Scheme == Uri.UriSchemeHttps && urlSevece.IsDefaultPort))
                throw new ArgumentException(MultiLang.TR.Translate("SRDM-3", "Enter the port as a separate value"));

            if (string.IsNullOrEmpty(Port))
                throw new ArgumentException(MultiLang.TR.Translate("SRDM-4", "SetRetail server port not entered"));

            int intPort = -1;
            if (int.TryParse(Port, out intPort) == false)
                throw new ArgumentException(MultiLang.TR.Translate("SRDM-5", "SetRetail server port must be a number"));

            // Rejects 0 and negatives such as "-1"; text like "80a" has already failed TryParse
            // above.
            if (intPort <= 0)
                throw new ArgumentException(MultiLang.TR.Translate("SRDM-6", "SetRetail server port cannot be a negative number or 0"));
        }

        private void SaveSettings()
        {
            var connector = App.Connector;
            var serverEvents = connector.GetServerEvents();
            // Without server events there is nothing to write into; the exception becomes the
            // page's error.
            if (serverEvents == null)
                throw new Exception(MultiLang.TR.Translate("AV4byA-253", "Cannot save settings on the ZalvaVik server"));

            var connectorFind = serverEvents.ConnectivityManager.Connectors.FindById(_connectorName);

            // If the connector is missing or is not a ConnectorTypical, the else branch only logs
            // and the method returns normally, so Close_Executed still treats the save as done.
            var connectorSetRetail = connectorFind as ConnectorTypical;
            if (connectorSetRetail != null)
            {
                try
                {
                    // Properties are matched by name on the runtime type, so they may be declared
                    // on a subclass; any of the four names the type lacks is simply skipped.
                    foreach (var item in connectorSetRetail.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    {
                        if (item.Name.Equals("Url"))
                        {
                            item.SetValue(connectorSetRetail, Url);
                        }

                        if (item.Name.Equals("Port"))
                        {
                            // Cannot fail on format, because CheckParametrs already parsed Port
                            // the same way before SaveSettings is called.
                            item.SetValue(connectorSetRetail, int.Parse(Port));
                        }

                        if (item.Name.Equals("User"))
                        {
                            item.SetValue(connectorSetRetail, User);
                        }

                        if (item.Name.Equals("Password"))
                        {
                            item.SetValue(connectorSetRetail, Password);
                        }
                    }
                    // Routes the four product lookup events to the GetProduct operation of the
                    // same connector, then pushes the events back and persists App.AppSettings.
                    serverEvents.FindProductsByPartOfName = "SetRetailConnector1:GetProduct";
                    serverEvents.GetProductsList = "SetRetailConnector1:GetProduct";
                    serverEvents.ProductNotFound = "SetRetailConnector1:GetProduct";
                    serverEvents.ProductsNotFound = "SetRetailConnector1:GetProduct";
                    connector.SetServerEvents(serverEvents);
                    App.SaveSettings(App.AppSettings);
                }
                catch (Exception ex)
                {
                    Log.Write(MultiLang.TR.Translate("AkTX0g-1390", "Unable to save settings on the ZalvaVik server for the connector ") + _connectorName, ex, Log.LogType.Error);
                    // The details go to the log; the rethrown exception carries only the
                    // translated text, which becomes the page's ErrorMessage.
                    throw new Exception(MultiLang.TR.Translate("AkTX0g-1390", "Unable to save settings on the ZalvaVik server for the connector ") + _connectorName);
                }
            }
            else
            {
                Log.Write(MultiLang.TR.Translate("AkTX1g-1391", "The configuration does not have an external connection to the IP IP service for ") + _connectorName);
            }
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A false parameter (the cancel path) is always allowed, even while a save is running.
            if (e.Parameter != null && e.Parameter is bool)
            {
                if (((bool)e.Parameter) == false)
                {
                    e.CanExecute = true;
                    e.Handled = true;
                    return;
                }
            }
            if (ProccesingVisibility)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Cancel: forwarded to the parent with false, without validation or saving.
            if (e.Parameter is bool && ((bool)e.Parameter) == false)
            {
                ApplicationCommands.Close.Execute(false, Parent as IInputElement);
                return;
            }
            // The check and the set happen under one lock, so a second Close while a save is
            // running returns here instead of starting another task.
            lock (_locker)
            {
                if (ProccesingVisibility)
                    return;

                ProccesingVisibility = true;
            }
            Task.Run(() =>
            {
                try
                {
                    ErrorMessage = null;
                    CheckParametrs();
                    SaveSettings();
                    // The Close command is raised on the UI thread, and Invoke waits for it, so
                    // the flag is cleared only after the close has been handled.
                    this.Dispatcher.Invoke(() =>
                    {
                        ApplicationCommands.Close.Execute(true, Parent as IInputElement);
                    });
                    ProccesingVisibility = false;
                }
                catch (Exception ex)
                {
                    // Any failure from validation or saving is shown to the user and the buttons
                    // are re-enabled, while the page stays open.
                    ErrorMessage = ex.Message;
                    ProccesingVisibility = false;
                }
            });
        }
    }
}
