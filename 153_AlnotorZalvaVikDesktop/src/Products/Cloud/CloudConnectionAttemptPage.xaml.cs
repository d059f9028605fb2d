/*
 * Runs one connection attempt to the cloud service and reports the outcome through bindable
 * properties. TryConnect resets the shared MSCloudLiteConnectionSettings error flag and gets a
 * fresh connector. On pool threads it then loads settings, calls Connect and polls IsConnected
 * once a second until the connector connects, fails or times out. The visibility and navigation
 * properties are recomputed on every read from the private connectionSuccess field and that static
 * flag. Each change is therefore announced through OnPropertiesChanged and a PropertyChanged for
 * all properties. RefreshOnShow starts an attempt only while none has succeeded, and the button
 * starts a new one.
 */
using MultiLang;

using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud {

    /// <summary>
    /// Interaction logic for CloudConnectionAttemptPage.xaml
    /// </summary>
    public partial class CloudConnectionAttemptPage : UserControl, INavigationController, INotifyPropertyChanged
    {
        private string title;
        private string connectionErrorInternal = string.Empty;       
        private bool connectionSuccess;
        /// <summary>
        /// Polling budget in milliseconds; TryConnect declares failure only once its counter
        /// exceeds this value, as traced at its loop.
        /// </summary>
        private const int REQUEST_TIMEOUT = 3000;

        public CloudConnectionAttemptPage(string title)
        {
            this.InitializeComponent();
            this.title = title;
            // Clearing the shared device code and error flag means each new page instance starts
            // with no device and no reported error, which the visibility properties read directly.
            MSCloudLiteConnectionSettings.DeviceCode = string.Empty;
            MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = false;
        }

        public Action OnPropertiesChanged { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private bool ConnectionSuccess
        {
            get
            {
                return this.connectionSuccess;
            }
            
            set
            {
                this.connectionSuccess = value;
            }
        }

        public bool AbortEnabled
        {
            get { return !this.FinishEnabled; }
        }

        public bool ForwardEnabled
        {
            get { return ConnectionSuccess; }
            set
            {
                this.OnPropertiesChanged?.Invoke();
            }
        }

        private void Connector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
    
        }




        public Visibility ConnectionSuccessVisibility
        {
            get
            {
                // For any combination of success and the error flag, exactly one of this property,
                // MSCloudLiteConnection and MSCloudLiteConnectionError is Visible.
                return (this.ConnectionSuccess && !MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
                ? Visibility.Visible : Visibility.Hidden;                
            }
            set
            {
            }
        }
        

        public string ConnectionErrorText
        {
            get
            {
                return TR.Translate("A1Gg_A-1952", "Error: ") + this.connectionErrorInternal;
            }
            set
            {
            }
        }

        public Visibility MSCloudLiteConnectionError
        {
            get
            {              
                return MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError
                ? Visibility.Visible : Visibility.Hidden;
            }
            set
            {
            }
        }

        public Visibility MSCloudLiteConnection
        {
            get
            {
                return (!MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError && !this.ConnectionSuccess)
                ? Visibility.Visible : Visibility.Hidden;
            }
            set
            {
            }
        }
        /// <summary>
        /// Going back needs both a successful connect and NotFirst; skipping becomes possible once
        /// the attempt has ended either way.
        /// </summary>
        public bool BackEnabled => this.ConnectionSuccess && MSCloudLiteConnectionSettings.NotFirst;
        public bool FinishEnabled
        {
            get { return false; }
        }

        public string PageTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(this.title))
                    return this.title;

                return "Подключение к облаку МДЛП";
            }
        }

        public string ForwardButtonText
        {
            get
            {
                return TR.Translate("AV43VQ-284", "Next");
            }
}
    public bool SkipVisible => MSCloudLiteConnectionSettings.NotFirst;
    public bool SkipEnabled => this.ConnectionSuccess || MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError;
    

        private void TryConnect(bool first = true)
        {
            // State is reset and announced before the background work, so bindings show the
            // in-progress state at once; an empty property name tells WPF that every property may
            // have changed.
            this.connectionSuccess = false;
            MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = false;
            this.OnPropertiesChanged?.Invoke();
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            // createNew: true asks for a new connector per attempt; if it is null, nothing
            // connects and the loop below runs until the timeout.
            IMSCloudLiteConnector connector = MSCloudLiteConnectionSettings.GetConnector(StartWizard.WizardWindow, createNew: true);
            ThreadPool.QueueUserWorkItem((x) =>
            {
                if (connector != null && !connector.IsConnected)
                {
                    connector.LoadSettings();
                    // Connect runs on its own pool item so the outer item can keep polling; an
                    // exception only sets the shared error flag and message, which the loop sees
                    // on its next tick.
                    ThreadPool.QueueUserWorkItem((q) =>
                   {
                       try
                       {
                           connector.Connect(false);
                       }
                       catch (Exception ex)
                       {
                           MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = true;
                           this.connectionErrorInternal = TR.Translate("AV44tg-325", "Connection error");
                       }
                   });
                }

                // Timeout trace with REQUEST_TIMEOUT 3000: the checks see totalTime 0, 1000, 2000
                // and 3000 without exceeding it, and the fifth sees 4000, so failure comes after
                // about five one-second sleeps.
                int totalTime = 0;
                while (true)
                {
                    Thread.Sleep(1000);
                    if (MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
                        break;
                    if(connector?.IsConnected == true)
                    {
                        this.ConnectionSuccess = true;
                        break;
                    }
                    else if(totalTime > CloudConnectionAttemptPage.REQUEST_TIMEOUT)
                    {
                        MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = true;
                        break;
                    }
                    totalTime += 1000;
                }
                this.OnPropertiesChanged?.Invoke();
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            });
        }
        public CloudConnectionAttemptPage() : this(string.Empty)
        {
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.TryConnect(false);
        }

        public void RefreshOnShow()
        {
            // An earlier success is kept when the page is shown again; otherwise a new attempt
            // starts.
            if (!this.ConnectionSuccess)
                this.TryConnect();
        }              

        public bool DoSomethingBeforeForward()
        {
            return false;             
        }

        public void OnClosing()
        {
            
        }
    }
}
