/*
 * Registers the stored device code with a cloud connector and shows how that went. RefreshOnShow
 * and the button click both call TryExchange. It clears the shared error flag in
 * MSCloudLiteConnectionSettings, gets a connector on the calling thread, then calls Register on a
 * thread-pool thread. The result ends up in either the static error flag or ExchangeSuccess, and
 * every visibility property is computed from those two values. Each change is therefore followed
 * by OnPropertiesChanged and a PropertyChanged with an empty name, which tells WPF bindings that
 * all properties changed. Forward turns on only after success, and Back, Finish and Skip are
 * always off.
 */
using System;
using Alnotor.DataCollection;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

using System.ComponentModel;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{
    public partial class DeviceExchangeAttemptPage : UserControl, INavigationController, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the message of the last exception thrown by Register. The null-connector and
        /// disconnected paths leave it unchanged, so ExchangeErrorText then shows the prefix
        /// followed by any earlier message.
        /// </summary>
        string exchangeErrorInternal = string.Empty;

        bool exchangeSuccess = false;

        bool ExchangeSuccess
        {
            get
            {
                return exchangeSuccess;
            }

            set
            {
                exchangeSuccess = value;
            }
        }


        public Action OnPropertiesChanged { get; set; }

        /// <summary>
        /// FinishEnabled always returns false, so this always returns true.
        /// </summary>
        public bool AbortEnabled => !FinishEnabled;

        private string title;

        public string PageTitle
        {
            get
            {
                // A null or empty title passed to the constructor falls back to the fixed default
                // heading.
                if (string.IsNullOrEmpty(title))
                    return "Первичный обмен устройства с облаком МДЛП";
                else
                    return title;
            }
        }

        public DeviceExchangeAttemptPage() : this(string.Empty) { }

        public bool ForwardEnabled
        {
            get
            {
                return ExchangeSuccess;
            }
            set
            {
                // The assigned value is ignored, and the getter still reads ExchangeSuccess.
                // Setting this property only asks the host to re-read the page's properties.
                OnPropertiesChanged?.Invoke();
            }
        }

        public DeviceExchangeAttemptPage(string title)
        {
            this.title = title;
            InitializeComponent();
        }

        private void Connector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public Visibility ExchangeSuccessVisibility
        {
            get
            {                
                // Together with MSCloudLiteConnectionError and MSCloudLiteConnection, exactly one
                // panel is visible. With the error flag set, only the error panel shows. With no
                // error and success, only this panel shows. With neither, only the in-progress
                // panel shows.
                if (!ExchangeSuccess || MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }

            set
            {
            }
        }

        public string ExchangeErrorText
        {
            get
            {
                return MultiLang.TR.Translate("A1Gg_A-1952", "Error: ") + exchangeErrorInternal;
            }
            set { }
        }

        public string DeviceIdText
        {
            get
            {
                return MSCloudLiteConnectionSettings.DeviceCode;
            }
            set { }
        }


        public Visibility MSCloudLiteConnectionError
        {
            get
            {
                if (!MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
            set
            {

            }
        }

        public Visibility MSCloudLiteConnection
        {
            get
            {
                if (MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError || ExchangeSuccess)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
            set
            {

            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            TryExchange(false);
        }

        public bool BackEnabled
        {
            get
            {
                return false;
            }
        }

        public bool FinishEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the exchange each time the page is refreshed on show. After success, TryExchange
        /// only re-notifies the bindings.
        /// </summary>
        public void RefreshOnShow()
        {
            TryExchange();
        }

        public bool DoSomethingBeforeForward()
        {
            return false;
        }

        public string ForwardButtonText => MultiLang.TR.Translate("AV43VQ-284", "Next");
        public bool SkipVisible => false;

        public bool SkipEnabled => false;

        void TryExchange(bool first = true)
        {
            // After a success the page skips registering again and only refreshes the host and
            // bindings, so Forward stays enabled.
            if (ExchangeSuccess)
            {
                OnPropertiesChanged?.Invoke();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                return;
            }
            exchangeSuccess = false;
            // The flag is cleared before notifying so that a retry after a failure switches the
            // page back to the in-progress panel.
            MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = false;

            OnPropertiesChanged?.Invoke();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));

            // The connector is fetched with the wizard window before work is queued. A null result
            // is handled on the worker thread as a connection error.
            var connector = MSCloudLiteConnectionSettings.GetConnector(StartWizard.WizardWindow, true);
            ThreadPool.QueueUserWorkItem(x =>
            {
                if (connector != null)
                {
                    if (connector.IsConnected)
                    {
                        try
                        {
                            // Sends a one-element array for the current device code, marked as
                            // new.
                            connector.Register(new MSCloudLiteDeviceInfo[1] { new MSCloudLiteDeviceInfo
                            {
                                DeviceId = MSCloudLiteConnectionSettings.DeviceCode,
                                IsNew = true,
                            } });
                        }
                        catch (Exception ex)
                        {
                            // The message is stored before the flag and the notifications, so
                            // bindings that re-read ExchangeErrorText get the new text.
                            exchangeErrorInternal = ex.Message;
                            MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = true;
                            OnPropertiesChanged?.Invoke();
                            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                            return;
                        }
                    }
                    else
                    {
                        // A connector that exists but is not connected counts as an error without
                        // recording a message.
                        MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = true;
                        OnPropertiesChanged?.Invoke();
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                        return;
                    }
                }
                else
                {
                    MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = true;
                    OnPropertiesChanged?.Invoke();
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                    return;
                }
                // Only a successful registration reaches this wait. While the error
                // flag is set, ExchangeSuccessVisibility keeps the success panel hidden even after
                // ExchangeSuccess becomes true. The wait is 3 * 1000 = 3000 ms.
                Thread.Sleep(3 * 1000);
                ExchangeSuccess = true;
                OnPropertiesChanged?.Invoke();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            });
        }

        public void OnClosing()
        {
          
        }
    }
}
