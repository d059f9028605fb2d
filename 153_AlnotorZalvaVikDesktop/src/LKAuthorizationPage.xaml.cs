/*
 * Runs the wizard step where the user signs in to the personal account. Pressing Login, or going
 * forward when no authorization file exists, starts Authorize. Authorize asks AuthorizationService
 * for tables, fetches the user information, saves it through LKConnectionSettings, then updates
 * the page's controls and the shared WizardStatistics authorization status. A counter raised by
 * each attempt and by Cancel makes the result of an older or cancelled attempt return without
 * touching the page. A finished attempt raises OnPropertiesChanged and PropertyChanged so the
 * wizard re-reads this page's button states, such as SkipEnabled.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Alnotor.Common.AppSettings;
using Alnotor.LK;
using Alnotor.LK.Authorization;
using Alnotor.ZalvaVik.Desktop.Statistics;

namespace Alnotor.ZalvaVik.Desktop
{
    public partial class LKAuthorizationPage : UserControl, INavigationController, System.ComponentModel.INotifyPropertyChanged, ITitledWizardPage
    {
        private const int REQUEST_TIMEOUT = 60000;

        private readonly StartWizard _wizard;
        private readonly CommonConfig _commonConfig;
        private readonly AuthorizationService _authorizationService;
        private readonly AuthorizationOptions _authorizationOptions;
        private bool _skipEnabled;
        /// <summary>
        /// Raised at the start of each Authorize run and by Cancel. A run compares the value it
        /// captured against this after each await. For example, a run captures 1 and Cancel raises
        /// it to 2, so the run's result is dropped.
        /// </summary>
        private int _authorizeVersion;

        /// <summary>
        /// The options and the service are both built from one CommonConfig. Skip stays enabled
        /// until an authorization attempt saves user information.
        /// </summary>
        public LKAuthorizationPage(StartWizard wizard)
        {
            _wizard = wizard;
            _commonConfig = new CommonConfig();
            _authorizationOptions = new AuthorizationOptions(_commonConfig);
            _authorizationService = new AuthorizationService(_authorizationOptions);
            _skipEnabled = true;
            InitializeComponent();
        }

        public string UserName { get; set; }

        public bool AbortEnabled
        {
            get { return true; }
        }

        public string ForwardButtonText
        {
            get { return MultiLang.TR.Translate("AV43VQ-284", "Next"); }
        }

        public bool ForwardEnabled
        {
            get { return true; }
        }

        public bool BackEnabled
        {
            get { return true; }
        }

        public bool FinishEnabled
        {
            get { return false; }
        }

        public bool SkipVisible
        {
            get { return true; }
        }

        public bool SkipEnabled
        {
            get { return _skipEnabled; }
        }

        public Action OnPropertiesChanged { get; set; }

        /// <summary>
        /// Returns true only when the user did not skip and no authorization file exists. In that
        /// case it starts Authorize without awaiting it. Otherwise it returns false.
        /// </summary>
        public bool DoSomethingBeforeForward()
        {
            // After a skip, no authorization starts. If no authorization file exists, the Login
            // button is shown again and the status is recorded as not authorized.
            if (_wizard.WasSkipExecuted)
            {
                if (!LKConnectionSettings.AuthorizationFileExists())
                {
                    Login.Visibility = Visibility.Visible;
                    Cancel.Visibility = Visibility.Hidden;
                    WizardStatistics.ConfigurationCommonValues["isAuthorized"] = WizardStatistics.AuthStatus.NotAuthorized;
                }

                return false;
            }

            if (!LKConnectionSettings.AuthorizationFileExists())
            {
                Authorize();
                return true;
            }

            return false;
        }

        public void OnClosing()
        {
        }

        public void RefreshOnShow()
        {
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get { return MultiLang.TR.Translate("DLKAuth-0", "Log in to the Alnotor personal account"); }
        }

        public string PageTitle
        {
            get { return Title; }
        }

        public string Subtitle
        {
            get { return MultiLang.TR.Translate("DLKAuth-1", "Register a new account or use an existing one"); }
        }

        /// <summary>
        /// Counts the click under a shared statistics key before starting authorization, storing 1
        /// when the key is absent.
        /// </summary>
        private void Login_Click(object sender, RoutedEventArgs e)
        {

            if (WizardStatistics.ConfigurationCommonValues.ContainsKey("LoginAuthorizationAttempt"))
            {
                var i = WizardStatistics.ConfigurationCommonValues["LoginAuthorizationAttempt"] as NumericData;
                if (i != null)
                    i++;
            }
            else
                WizardStatistics.ConfigurationCommonValues["LoginAuthorizationAttempt"] = 1;


            Authorize();
        }

        private async Task Authorize()
        {
            // Captures this attempt's number so that results arriving after a newer attempt or a
            // Cancel can be recognised and ignored.
            var version = ++_authorizeVersion;
            Login.Visibility = Visibility.Hidden;
            Cancel.Visibility = Visibility.Visible;
            LKWait.Visibility = Visibility.Visible;
            LKWait.IsAdornerVisible = true;

            var tables = await _authorizationService.Authorize();
            // Stale check: a Cancel or a later Login click during the await changes the counter,
            // so this run leaves the page as it is.
            if (version != _authorizeVersion)
                return;

            // A null result takes the else branch, which restores the Login button and shows a
            // connection error.
            if (tables != null)
            {
                var getUserInfoTask = _authorizationService.GetUserInformation(tables);
                await getUserInfoTask;
                if (version != _authorizeVersion)
                    return;

                var userInfo = getUserInfoTask.Result;
                LKConnectionSettings.SaveAlnotorUserInfoFile(userInfo);

                // Skip is disabled once user information has been saved, even when the file check
                // below still finds no authorization file.
                _skipEnabled = false;
                // Whether an authorization file now exists decides the result: either Login
                // reappears with status NotAuthorized, or the signed-in text and UserName are
                // shown with status Authorized.
                if (!LKConnectionSettings.AuthorizationFileExists())
                {
                    Login.Visibility = Visibility.Visible;
                    WizardStatistics.ConfigurationCommonValues["isAuthorized"] = WizardStatistics.AuthStatus.NotAuthorized;
                }
                else
                {
                    AuthTextBlock.Visibility = Visibility.Visible;
                    UserName = userInfo.UserName;
                    WizardStatistics.ConfigurationCommonValues["isAuthorized"] = WizardStatistics.AuthStatus.Authorized;
                }

                Cancel.Visibility = Visibility.Hidden;
                LKWait.Visibility = Visibility.Hidden;
                LKWait.IsAdornerVisible = false;

                if (OnPropertiesChanged != null)
                    OnPropertiesChanged();

                // An empty property name tells WPF bindings that every property of the page may
                // have changed.
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(string.Empty));
            }
            else
            {
                Login.Visibility = Visibility.Visible;
                Cancel.Visibility = Visibility.Hidden;
                LKWait.Visibility = Visibility.Hidden;
                LKWait.IsAdornerVisible = false;
                MessageBox.Show(MultiLang.TR.Translate("ClMsg-1", "Failed to connect to personal-account.example. Please check the status of your internet connection and try again later."));
            }
        }

        /// <summary>
        /// Only the page state is reset here. A pending service call is not stopped, and its result
        /// is discarded by the version check when it returns.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _authorizeVersion++;
            Login.Visibility = Visibility.Visible;
            Cancel.Visibility = Visibility.Hidden;
            LKWait.Visibility = Visibility.Hidden;
            LKWait.IsAdornerVisible = false;
        }
    }
}
