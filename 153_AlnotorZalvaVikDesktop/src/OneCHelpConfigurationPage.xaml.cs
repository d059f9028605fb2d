/*
 * Help page of the 1C wizard that only opens support links and reports navigation flags to the
 * hosting wizard. Forward, finish and skip are off while back and abort stay on, so from here the
 * user can only go back or leave. Close is always allowed and is forwarded to the parent with
 * true.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// Interaction logic for OneCHelpConfigurationPage.xaml
    /// </summary>
    public partial class OneCHelpConfigurationPage : UserForm, INavigationController
    {
        private WeakReference<Window> parent;

        public OneCHelpConfigurationPage(Window parent)
        {
            InitializeComponent();
            this.parent = new WeakReference<Window>(parent);
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ApplicationCommands.Close.Execute(true, Parent as IInputElement);
        }

        private void OpenSupportPage_Click(object sender, RoutedEventArgs e)
        {
            // Each of the three link handlers only passes a string from the project resources to
            // App.OpenPage.
            App.OpenPage(Properties.Resources.support37773);
        }
        private void OpenAlnotorSdPage_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage(Properties.Resources.alnotorSD);
        }

        private void OpenSolutionsUsugiPage_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage(Properties.Resources.solutionUslugi);
        }

        #region INavigationController

        public bool AbortEnabled { get { return true; } }

        public bool DoSomethingBeforeForward()
        {
            // Nothing to validate on this page, so it never blocks forward navigation, which
            // ForwardEnabled turns off anyway.
            return true;
        }

        public string ForwardButtonText { get; set; }
        public bool ForwardEnabled { get { return false; } }
        public bool BackEnabled { get { return true; } }
        public bool FinishEnabled { get { return false; } }
        public bool SkipVisible { get { return false; } }
        public bool SkipEnabled { get { return false; } }

        /// <summary>
        /// No state to refresh on show and nothing to release on closing.
        /// </summary>
        public void RefreshOnShow()
        {
           
        }

        public Action OnPropertiesChanged { get; set; }

        public void OnClosing()
        {
        }
        #endregion
    }
}
