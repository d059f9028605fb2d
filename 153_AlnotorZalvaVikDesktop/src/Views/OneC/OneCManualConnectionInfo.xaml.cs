/*
 * A wizard page for a manually set up 1C connection. On its first load it either starts saving the
 * connector settings or finishes the wizard. It offers two help links and builds the next wizard
 * page for the same owner window.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Alnotor.ZalvaVik.Desktop.Views.OneC
{
    /// <summary>
    /// Логика взаимодействия для OneCManualConnectionInfo.xaml
    /// </summary>
    public partial class OneCManualConnectionInfo : UserForm, IOneCWizardPage
    {
        /// <summary>
        /// Held weakly so this page does not keep the owner window alive. If the window is gone,
        /// GetNextPage hands null to the next page.
        /// </summary>
        private WeakReference<Window> parent;
        private bool goingForward;

        public OneCManualConnectionInfo()
        {
            // Set before InitializeComponent, so the first Loaded event does the save-or-finish
            // step.
            goingForward = true;
            InitializeComponent();
        }

        /// <summary>
        /// The page OneCConnectionMethod opens for a remote or a 1C Fresh database; both read the same
        /// instructions (the page links to each).
        /// </summary>
        public OneCManualConnectionInfo(Window parent, bool oneCFresh = false) : this()
        {
            this.parent = new WeakReference<Window>(parent);
        }

        protected override void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            // Only the first Loaded event does this work. goingForward is cleared at the end, so
            // any later load skips it.
            if (goingForward)
            {
                try
                {
                    var context = (OneCContext)DataContext;
                    // Settings are written when the context reports changes or the app runs in
                    // update mode. Otherwise the wizard completes without writing anything.
                    if (context.HasChanges || App.UpdateMode)
                    {
                        context.BeginSaveSettings(SaveSettinsAction.WriteConnector, true);
                    }
                    else
                    {
                        context.FullFinish();
                    }
                }
                catch
                {
                    ;
                }
            }
            // Marking the event handled stops it from routing further up the tree.
            e.Handled = true;
            goingForward = false;
        }

        [SuppressMessage("Style", "CC0091:Use static method", Justification = "WPF event likelihood")]
        private void Web_Click1(object sender, RoutedEventArgs e)
        {
            App.OpenPage("https://www.vendor.example/support/226728/?utm_source=wizard&utm_campaign=wh15&utm_term=1CFresh", "");
        }

        [SuppressMessage("Style", "CC0091:Use static method", Justification = "WPF event likelihood")]
        private void Web_Click2(object sender, RoutedEventArgs e)
        {
            App.OpenPage("https://www.vendor.example/support/111317/?utm_source=wizard&utm_campaign=wh15&utm_term=server1C", "");
        }

        public FrameworkElement GetNextPage()
        {
            Window wnd = null;
            // wnd stays null when the parameterless constructor was used or the window has been
            // collected.
            parent?.TryGetTarget(out wnd);
            var page = new InstallDevicePage(wnd);
            // The next page is its own DataContext, so it does not share this page's OneCContext.
            page.DataContext = page;

            return page;
        }
        private void Close_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void Close_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The Close command is always enabled, and handling it here ends the CanExecute query
            // at this page.
            e.CanExecute = true;
            e.Handled = true;
        }
    }
}
