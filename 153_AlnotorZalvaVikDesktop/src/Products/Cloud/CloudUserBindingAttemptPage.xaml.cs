/*
 * Signs the user in through the browser, then connects to the cloud service, and reports progress
 * through bindable properties. Authorize starts from the constructor or the retry link and opens a
 * loopback HttpListener on a free port. It launches the browser with that address as the redirect
 * target and awaits the one request the browser sends back. The query string of that request
 * supplies the user id, e-mail, token and name, which are saved before TryConnect runs. The fields
 * logging, successfulLogged, breakedUp and connectionSuccess, together with the shared error flag,
 * drive every computed property.
 */
using MultiLang;
using Alnotor.Infrastructure.Helpers;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud {
    /// <summary>
    /// Interaction logic for CloudUserBindingAttemptPage.xaml
    /// </summary>
    public partial class CloudUserBindingAttemptPage : UserControl,
                                                       INavigationController, 
                                                       INotifyPropertyChanged
    {
        private string title;
        private string connectionErrorInternal = string.Empty;        
        private StartWizard wizard;        
        private bool successfulLogged;
        private bool logging;
        /// <summary>
        /// Set when the user cancels or the page closes; Authorize checks it after the wait so that
        /// a cancelled wait is not read as a redirect.
        /// </summary>
        private bool breakedUp;
        /// <summary>
        /// Receives the browser redirect. It is non-null only from Start in Authorize until a stop,
        /// abort or failure path sets it to null.
        /// </summary>
        private HttpListener http;
        private const string authorizationUrl = "https://portal.example/auth/cloud/";
        /// <summary>
        /// Ten-second polling budget; TryConnect's loop sees 0 through 10000 without exceeding it
        /// and declares failure at the twelfth one-second check, when the counter reads 11000.
        /// </summary>
        private const int REQUEST_TIMEOUT = 10000;
        private bool connectionSuccess;

        public CloudUserBindingAttemptPage(string title, StartWizard wizard)
        {
            this.wizard = wizard;
            this.InitializeComponent();
            this.title = title;
            this.logging = false;
            this.successfulLogged = false;
            MSCloudLiteConnectionSettings.DeviceCode = string.Empty;
            MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = false;
            // Sign-in starts as soon as the page is built; because Authorize is async void, the
            // constructor returns at its first await while the wait continues.
            Authorize();
        }

        public Action OnPropertiesChanged { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool AbortEnabled
        {
            get { return !this.FinishEnabled; }
        }

        public bool ForwardEnabled
        {
            // Forward needs both a completed sign-in and a successful connect.
            get { return this.successfulLogged && this.connectionSuccess; }  
            set 
            {
                this.OnPropertiesChanged?.Invoke();
            }
        }

        public Visibility SuccessfulVisibility
        {
            get
            {
                return this.successfulLogged ? Visibility.Visible : Visibility.Hidden;
            }
            set
            {

            }
        }
        public Visibility StartMessageVisibility
        {
            get
            {
                return Visibility.Hidden;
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

        /// <summary>
        /// Back is blocked while the page waits for the browser and after a successful connect.
        /// </summary>
        public bool BackEnabled => !logging && MSCloudLiteConnectionSettings.NotFirst && !ConnectionSuccess;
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

                return TR.Translate("A1Gi7A-1952", "Connecting to the Internet  Exchange service");
            }
        }

        public string ForwardButtonText
        {
            get
            {
                return TR.Translate("AV43VQ-284", "Next");
            }
        }
        public bool SkipVisible => false;

        public bool SkipEnabled
        {
            get
            {
                // Skipping needs the browser wait to be over and a connect attempt that ended in
                // success or error, and even then it follows NotFirst.
                if (!this.logging && (this.ConnectionSuccess || MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError))
                {
                    return MSCloudLiteConnectionSettings.NotFirst;
                }
                
                return false;              
            }
        }
        

        public Visibility LoggingProcessVisibility
        {
            get
            {
                return this.logging ? Visibility.Visible : Visibility.Hidden;
            }

            set
            {
                
            }
        }

        public void RefreshOnShow()
        {
        }          

        public bool DoSomethingBeforeForward()
        {
            // Stops and closes the listener before leaving the page so the loopback port is
            // released; exceptions here are ignored and the method returns false in every case.
            if(this.http != null)
            {
                try
                {
                    this.http.Stop();
                    this.http.Close();
                    this.http = null;
                }
                catch
                {
                }
            }          
            return false;
        }

        private void ButtonBreak_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The flag is set before Abort, so it is already true when the pending GetContextAsync
            // in Authorize ends and no account data is read.
            this.breakedUp = true;
            this.http?.Abort();            
            this.http = null;
        }

        public CloudUserBindingAttemptPage() : this(string.Empty, null)
        {
        }

        public string UserName
        {
            get;          
            private set;
        }

        public string UserEMail
        {
            get;
            private set;
        }

        private void Hyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Authorize();
        }

        private async void Authorize()
        {
            // Resets the cancel flag and shows the waiting state before any network work, so a
            // retry from the link does not carry over an earlier cancel.
            this.breakedUp = false;
            this.logging = true;
            this.OnPropertiesChanged?.Invoke();
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
           

            // The prefix is the loopback address, the port chosen by GetRandomUnusedPort and a
            // trailing slash, which HttpListener prefixes require.
            string url = string.Format("http://{0}:{1}/", IPAddress.Loopback, GetRandomUnusedPort());
            Log.Write("Uri for internet exchange registration '"+url +"'", Log.LogType.Info);
            this.http = new HttpListener();            
            this.http.Prefixes.Add(url);
            this.http.Start();
            // The listener address is percent-encoded as the redirect_url query value so that the
            // sign-in site can send the browser back to it.
            string authorizationRequest = string.Format("{0}?redirect_url={1}", authorizationUrl, System.Uri.EscapeDataString(url));
            Log.Write("AuthorizationRequest for internet exchange registration '" + authorizationRequest + "'", Log.LogType.Info);

            try
            {
                // With UseShellExecute the system opens the address in the default browser; if
                // that throws Win32Exception, the address is handed to Internet Explorer instead.
                Process.Start(new ProcessStartInfo(authorizationRequest) { UseShellExecute = true });
            }
            catch (System.ComponentModel.Win32Exception)
            {
                Process.Start("IExplore.exe", authorizationRequest);
            }

            HttpListenerContext ctx = null;
            try
            {
                // Waits for exactly one request; a cancel, a close or a listener failure lands in
                // the catch, which logs, closes the listener and leaves ctx null.
                ctx = await this.http.GetContextAsync();
            }
            catch (Exception ex)
            {
                Log.Write("Waiting for internet exchange registration failed: " + ex.Message, Log.LogType.Info);
                this.http?.Close();            
                this.http = null;              
            }

            if (!this.breakedUp && ctx != null)
            {
                // Brings the wizard window to the front, since the user is in the browser at this
                // point.
                StartWizard.WizardWindow?.Activate();

                HttpListenerResponse response = ctx.Response;             

                // The browser gets a short page that refreshes to the portal after five seconds.
                // The byte length is set before writing, and closing the output stream after the
                // write completes finishes the response.
                string responseString = string.Format("<html><head><meta http-equiv='refresh' content='5;url=https://portal.example'></head><body>Please return to the app.</body></html>");
                byte[] buffer = Encoding.UTF8.GetBytes(responseString);
                response.ContentLength64 = buffer.Length;
                Stream responseOutput = response.OutputStream;
                responseOutput.WriteAsync(buffer, 0, buffer.Length)
                                .ContinueWith((task) => 
                                {
                                    responseOutput.Close();
                                });

                // The account data arrives as query parameters of the redirect; a parameter that
                // is absent comes back as null.
                string user_id = ctx.Request.QueryString.Get("user_id");
                string email = ctx.Request.QueryString.Get("mail");
                string token = ctx.Request.QueryString.Get("token");
                string firstName = ctx.Request.QueryString.Get("firstName");
                string lastName = ctx.Request.QueryString.Get("lastName");
                UserEMail = email;
                // Name rule: first and last name are joined by a space; if only one is present, it
                // is used alone. If neither is present, a fixed prefix followed by user_id is
                // used.
                if (!string.IsNullOrEmpty(firstName))
                {
                    UserName = System.Uri.UnescapeDataString(firstName);
                    if(!string.IsNullOrEmpty(lastName))
                        UserName += " " + System.Uri.UnescapeDataString(lastName);
                }
                else if (!string.IsNullOrEmpty(lastName))
                    UserName = System.Uri.UnescapeDataString(lastName);
                if (string.IsNullOrEmpty(UserName))
                    UserName = "Пользователь с id - " + user_id;

                // Account data is persisted before successfulLogged is set and before TryConnect
                // runs below.
                MSCloudLiteConnectionSettings.SaveAlnotorUserInfoFile(user_id,email, token, UserName);

                this.successfulLogged = true;

            }
            else
            {
                // A cancelled or failed wait only clears the cancel flag; successfulLogged keeps
                // its earlier value.
                this.breakedUp = false;
            }
            this.logging = false;
            this.OnPropertiesChanged?.Invoke();
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));

            // A connect attempt follows only a successful sign-in.
            if (this.successfulLogged)
                TryConnect();

            if (this.breakedUp)
            {
                wizard?.Back();
                     
            }
        }

        private static int GetRandomUnusedPort()
        {
            // Binding to port 0 makes the operating system choose a free port, which is read from
            // LocalEndpoint and released by Stop before the number is returned.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            TryConnect(false);
        }

        private void TryConnect(bool first = true)
        {
            this.connectionSuccess = false;
            MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError = false;
            this.OnPropertiesChanged?.Invoke();
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            IMSCloudLiteConnector connector = MSCloudLiteConnectionSettings.GetConnector(StartWizard.WizardWindow, createNew: true);
            ThreadPool.QueueUserWorkItem((x) =>
            {
                // Unlike the connection page, Connect is queued even when the connector already
                // reports connected; in that case only LoadSettings is skipped.
                if (connector != null)
                {
                    if (!connector.IsConnected)
                    {
                        connector.LoadSettings();
                    }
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

                int totalTime = 0;
                while (true)
                {
                    Thread.Sleep(1000);
                    if (MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
                        break;
                    if (connector?.IsConnected == true)
                    {
                        this.ConnectionSuccess = true;
                        break;
                    }
                    else if (totalTime > REQUEST_TIMEOUT)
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

        public void OnClosing()
        {
            // Closing aborts a pending wait only if no cancel is already under way, and it sets
            // the same flag as ButtonBreak_Click.
            if (!this.breakedUp)
            {
                this.breakedUp = true;
                this.http?.Abort();
                this.http = null;
            }
               
        }

        public Visibility MSCloudLiteConnection 
        {
            get
            {
                // All three connection visibilities need a completed sign-in; after that, exactly
                // one of in-progress, success or error is Visible.
                return (this.successfulLogged && !MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError && !this.ConnectionSuccess)
                ? Visibility.Visible : Visibility.Hidden;                
            }
            set
            {
            }
        }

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

        public Visibility ConnectionSuccessVisibility
        {
            get
            {
                return (this.successfulLogged && this.ConnectionSuccess && !MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
                ? Visibility.Visible : Visibility.Hidden;                
            }
            set
            {
            }
        }


        public Visibility MSCloudLiteConnectionError
        {
            get
            {
                return (this.successfulLogged && MSCloudLiteConnectionSettings.IsMSCloudLiteConnectionError)
                ? Visibility.Visible : Visibility.Hidden;
            }
            set
            {
            }
        }       

    }


}
