/*
 * Wizard page where the user picks how to connect to 1C. The constructor checks which options are
 * available, and the chosen ConnectionMethodType decides which page GetNextPage builds next. Both
 * availability flags are worked out once, when the page is created. The local option needs the
 * path from OneCInstance.Find1CEStartPath to exist as a file. The online option needs
 * MSCloudLiteConnectionSettings to report exchange via internet as activated. Any exception in
 * either check just turns that option off, and every change of the selected method is written to
 * WizardStatistics.
 */
using Alnotor.ZalvaVik.Desktop.Products.Cloud;
using Alnotor.ZalvaVik.Desktop.Statistics;
using Alnotor.ZalvaVik.Desktop.Views.OneC;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// Interaction logic for OneCConnectionMethod.xaml
    /// </summary>
    public partial class OneCConnectionMethod : UserForm, Views.OneC.IOneCWizardPage
    {
        public bool Cb_LocalOneCConfigEnabled { get; set; } = true;
        public bool Cb_OneCFreshConfiguringEnabled { get; set; } = true;

        /// <summary>
        /// Held weakly so the page does not keep its window alive; GetNextPage passes on whatever
        /// target is still alive, or null, to the next page.
        /// </summary>
        private WeakReference<Window> parent;


        public OneCConnectionMethod(Window parent)
        {
            InitializeComponent();
            this.parent = new WeakReference<Window>(parent);
            this.DataContext = this;
            //Доступно ли "историческое" подключение
            bool localOneCConfigEnabled;
            try
            {
                localOneCConfigEnabled = File.Exists(OneCInstance.Find1CEStartPath());
            }
            catch (Exception)
            {
                localOneCConfigEnabled = false;
            }

            bool oneCFreshConfiguringEnabled;
            try
            {
                oneCFreshConfiguringEnabled = MSCloudLiteConnectionSettings.IsExchangeViaInternetActivated();
            }
            catch (Exception)
            {
                oneCFreshConfiguringEnabled = false;
            }            

            Cb_LocalOneCConfigEnabled = localOneCConfigEnabled;
            Cb_OneCFreshConfiguringEnabled = oneCFreshConfiguringEnabled;
        }

        #region IOneCWizardPage

        public FrameworkElement GetNextPage()
        {
            Window owner = null;
            if (parent != null)
            {
                parent.TryGetTarget(out owner);
            }
            // Fallback used when ConnectionMethodType matches none of the cases below, e.g.
            // notChosen: a check-configuration page bound to this page rather than to
            // OneCContext.Instance.
            FrameworkElement result = new OneCCheckConfiguration(owner);
            result.DataContext = this.DataContext;

            switch (ConnectionMethodType)
            {
                case ConnectionMethodType.localOneCConfiguring:
                    result = new OneCCheckConfiguration(owner);
                    result.DataContext = OneCContext.Instance;
                    break;
                case ConnectionMethodType.RemoteOneCConfiguring:
                    result = new OneCManualConnectionInfo(owner);
                    result.DataContext = OneCContext.Instance;
                    break;
                case ConnectionMethodType.OneCFreshConfiguring:
                    result = new OneCManualConnectionInfo(owner, true);
                    result.DataContext = OneCContext.Instance;
                    break;
                case ConnectionMethodType.HelpWithConfiguring:
                    // The help page keeps its own DataContext; only the configuring pages are
                    // bound to the shared OneCContext.Instance.
                    result = new OneCHelpConfigurationPage(owner);
                    break;
            }

            return result;
        }

        #endregion

        private ConnectionMethodType _connectionMethodType;
        public ConnectionMethodType ConnectionMethodType
        {
            get { return _connectionMethodType; }
            set
            {
                _connectionMethodType = value;
                // The same statistics key is overwritten on each change, so only the last choice
                // is kept.
                WizardStatistics.ConfigurationCommonValues["ApropriateConnectionOneCType"] = _connectionMethodType;
                // An empty name passed on through INotifyPropertyChanged tells bindings that all
                // properties changed, not only this one.
                OnPropertyChanged("");
            }
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Moving on is allowed only after a method other than notChosen has been selected.
            e.CanExecute = ConnectionMethodType != ConnectionMethodType.notChosen;
            e.Handled = true;
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Re-raises Close with true on the logical parent so the hosting wizard handles it; if
            // the parent is not an IInputElement the target is null.
            ApplicationCommands.Close.Execute(true, Parent as IInputElement);
        }

    }
}
