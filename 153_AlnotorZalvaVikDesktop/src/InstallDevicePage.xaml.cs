/*
 * Offers buttons that install or open clients for the supported device types and printers. The
 * Windows CE, PC, Android, printing and RV visibility flags are asked of AppOptions with
 * App.AppDescription. Most buttons set the static clientInstalled flag. That flag and
 * gotSkipButton then decide whether the Close command can run. The Skip command does nothing
 * itself; WPF asking whether Skip can run is what sets gotSkipButton.
 */
using System;
using System.Windows.Forms;
using WPFToolkit = global::System.Windows.Controls;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Management;
using System.Windows.Markup;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// Логика взаимодействия для InstallDevicePage.xaml
    /// </summary>
    public partial class InstallDevicePage : UserForm
    {
        /// <summary>
        /// Held as a WeakReference, so this page does not keep the window reachable.
        /// </summary>
        private WeakReference<Window> parent;

        public InstallDevicePage(Window parent)
        {
            this.parent = new WeakReference<Window>(parent);
            InitializeComponent();
        }

        /// <summary>
        /// Each visibility property calls AppOptions again on every read. There is no caching and
        /// no change notification, so bindings see a new value only when they read the property
        /// again.
        /// </summary>
        public bool WinCEVisible
        {
            get
            {
                return AppOptions.WinCESupported(App.AppDescription);
            }
        }

        public bool WinVisible
        {
            get
            {
                return AppOptions.WinSupported(App.AppDescription);
            }
        }

        public bool AndroidVisible
        {
            get
            {
                return AppOptions.AndroidSupported(App.AppDescription);
            }
        }

        public bool PrintingVisible
        {
            get
            {
                return AppOptions.PrintingSupported(App.AppDescription);
            }
        }

        /// <summary>
        /// Unlike its siblings, this flag comes from the IsMdlpCloud check rather than a Supported
        /// check.
        /// </summary>
        public bool RVVisible
        {
            get
            {
                return AppOptions.IsMdlpCloud(App.AppDescription);
            }
        }
        #region Commands
        /// <summary>
        /// A boolean false parameter always enables Close. Otherwise Close is enabled once a client
        /// action has set clientInstalled, or while the Skip command has never been queried.
        /// Example: a page with a Skip button and nothing clicked gives gotSkipButton true and
        /// clientInstalled false, so Close is disabled.
        /// </summary>
        private void Close_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter != null && e.Parameter is bool && !(bool)e.Parameter)
            {
                e.CanExecute = true;
                e.Handled = true;
                return;
            }
            e.CanExecute = (clientInstalled || !gotSkipButton);
            e.Handled = true;
        }

        private void Close_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Close is raised again with parameter true on the Parent element. Routing therefore
            // starts above this page and does not come back into this handler.
            System.Windows.Input.ApplicationCommands.Close.Execute(true, this.Parent as IInputElement);
        }

        /// <summary>
        /// Becomes true the first time WPF asks whether Skip can execute, which it does for a
        /// control bound to the Skip command. It is never reset.
        /// </summary>
        private bool gotSkipButton = false;
        public void Skip_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
            gotSkipButton = true;
        }

        /// <summary>
        /// Skip's only effect is through gotSkipButton on the Close check.
        /// </summary>
        public void Skip_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            //nothing to do            
        }
        #endregion

        /// <summary>
        /// Static, so the flag is shared by every instance of this page. Once it is set, a page
        /// created later is closable at once.
        /// </summary>
        private static bool clientInstalled = false;
        private void InstallDevice_Click(object sender, RoutedEventArgs e)
        {
            // On failure the handler shows a warning and returns, leaving clientInstalled
            // unchanged.
            if (!Infrastructure.PlatformComponents.RunClientInstaller(App.Instance))
            {
                System.Windows.MessageBox.Show(MultiLang.TR.Translate("AV4ZAA-179", "Mobile device client installer not installed!"),
                    MultiLang.TR.Translate("AV4LPA-51", "Error"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }
            else
                clientInstalled = true;
        }

        private void WinClient_Click(object sender, RoutedEventArgs e)
        {
            if (!Infrastructure.PlatformComponents.RunWinClient(App.Instance))
            {
                System.Windows.MessageBox.Show(MultiLang.TR.Translate("AV4Y_g-178", "ZalvaVik client for PC not installed!"),
                    MultiLang.TR.Translate("AV4LPA-51", "Error"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }
            else
                clientInstalled = true;
        }

        /// <summary>
        /// This handler only opens an information page and does not set clientInstalled, unlike the
        /// Windows Mobile, store and site-APK buttons.
        /// </summary>
        private void AndroidClient_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage("http://vendor-site.example/support/Поддерживаемое+оборудование+в+Mobile+SMARTS/#android", "");
        }

        private void WinMobileClient_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage("http://vendor-site.example/support/Поддерживаемое+оборудование+в+Mobile+SMARTS/#win", "");
            clientInstalled = true;
        }

        private void AndroidGoogle_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage(AppOptions.GetPlayLink(App.AppDescription), "");
            clientInstalled = true;
        }

        private void AndroidFromSite_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage(AppOptions.GetSiteApkLink(App.AppDescription), "");
            clientInstalled = true;
        }
        /// <summary>
        /// The RV info and support buttons only open pages and do not count as an installation.
        /// </summary>
        private void RvInfo_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage("https://www.vendor-site.example/support/90226/", "");
        }

        private void SupportRV_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage("https://vendor-site.example/sd", "");
        }

        private void printerButton_Click(object sender, RoutedEventArgs e)
        {
            // The printer wizard counts as an installation: clientInstalled is set whatever the
            // wizard does.
            Infrastructure.PlatformComponents.RunAddPrinterWizard(App.Instance, false);
            clientInstalled = true;
        }
    }
}
