using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Alnotor.Infrastructure;
using Alnotor.ZalvaVik.Desktop.Statistics;
using Alnotor.ZalvaVik.Desktop.Views.OneC;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// A wizard page that shows a title and a subtitle over itself.
    /// </summary>
    public interface ITitledWizardPage
    {
        string Title { get; }
        string Subtitle { get; }
    }

    /// <summary>
    /// The setup wizard window: one page at a time with Back, Skip, Next and Cancel. Written from its callers
    /// (the product selectors, MSCloudLiteConnectionWizard, the pages). The page chain: the start page, the personal
    /// account, the 1C connection method and the pages each 1C page names (IOneCWizardPage), then the device page.
    /// </summary>
    public class StartWizard : Window, INotifyPropertyChanged
    {
        protected static Window wizardWindow;

        /// <summary>
        /// The open wizard, the owner of the pages' dialogs.
        /// </summary>
        public static Window WizardWindow
        {
            get { return wizardWindow; }
        }

        private readonly Stack<FrameworkElement> history = new Stack<FrameworkElement>();
        private readonly ContentControl pageHost = new ContentControl();
        private readonly TextBlock header = new TextBlock { FontSize = 16, Margin = new Thickness(10) };
        private readonly Button back = new Button { MinWidth = 90, Margin = new Thickness(5) };
        private readonly Button skip = new Button { MinWidth = 90, Margin = new Thickness(5) };
        private readonly Button forward = new Button { MinWidth = 90, Margin = new Thickness(5) };
        private readonly Button cancel = new Button { MinWidth = 90, Margin = new Thickness(5) };
        private FrameworkElement page;
        private int step;
        private readonly EventHandler requerySuggested;

        public StartWizard()
        {
            wizardWindow = this;
            Width = 800;
            Height = 600;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            back.Content = MultiLang.TR.Translate("AV43Vw-285", "Back");
            skip.Content = MultiLang.TR.Translate("AV43WA-286", "Skip");
            cancel.Content = MultiLang.TR.Translate("AV43WQ-287", "Cancel");
            back.Click += (s, e) => GoBack();
            skip.Click += (s, e) => { WasSkipExecuted = true; GoForward(); };
            forward.Click += (s, e) => Forward();
            cancel.Click += (s, e) => Close();
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(back);
            buttons.Children.Add(skip);
            buttons.Children.Add(forward);
            buttons.Children.Add(cancel);
            var root = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(header);
            root.Children.Add(buttons);
            root.Children.Add(pageHost);
            Content = root;
            // A page without INavigationController answers ApplicationCommands.Close: its CanExecute enables Next,
            // and its Executed hands Close (parameter true) up to the wizard when the step is done.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (s, e) => GoForward(), (s, e) => e.CanExecute = true));
            Loaded += (s, e) => { if (page == null) ShowPage(GetPageForward(0, null), true); };
            // A page's CanExecute changes (a choice made, a base picked) re-enable Next; the command manager keeps
            // its handlers weakly, so the window holds this one.
            requerySuggested = UpdateButtons;
            CommandManager.RequerySuggested += requerySuggested;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            UpdateButtons();
        }

        /// <summary>
        /// Set by Skip for the step it moves on; the page being left sees it in DoSomethingBeforeForward.
        /// </summary>
        public bool WasSkipExecuted { get; private set; }

        public virtual string PageHeader
        {
            get
            {
                var titled = page as ITitledWizardPage;
                return titled != null ? titled.Title : Title;
            }
        }

        public virtual bool NumerationVisible
        {
            get { return false; }
        }

        private bool backEnabled = true;
        public virtual bool BackEnabled
        {
            get { return backEnabled && history.Count > 0 && (Navigation == null || Navigation.BackEnabled); }
            set { backEnabled = value; OnPropertyChanged("BackEnabled"); }
        }

        private bool forwardEnabled = true;
        public virtual bool ForwardEnabled
        {
            get
            {
                if (Navigation == null)
                    return forwardEnabled && (page == null || ApplicationCommands.Close.CanExecute(null, page));
                return forwardEnabled && (Navigation.ForwardEnabled || Navigation.FinishEnabled);
            }
            set { forwardEnabled = value; OnPropertyChanged("ForwardEnabled"); }
        }

        private INavigationController Navigation
        {
            get { return page as INavigationController; }
        }

        protected virtual bool IsFinish()
        {
            return page is InstallDevicePage;
        }

        protected virtual bool CanForward(FrameworkElement currentPage)
        {
            var navigation = currentPage as INavigationController;
            return navigation == null || navigation.ForwardEnabled || navigation.FinishEnabled;
        }

        protected virtual FrameworkElement GetPageForwardNullBefore(int step)
        {
            return new BeginWizardPage();
        }

        protected virtual FrameworkElement GetPageForward(int step, FrameworkElement before)
        {
            if (before == null)
                return GetPageForwardNullBefore(step);
            return GetPageForwardExtended(step, before);
        }

        protected virtual FrameworkElement GetPageForwardExtended(int step, FrameworkElement before)
        {
            if (before is BeginWizardPage)
                return new LKAuthorizationPage(this);
            if (before is LKAuthorizationPage)
                return new OneCConnectionMethod(this);
            if (before is OneCHelpConfigurationPage)
                return CreateAfterConnectionTypePage();
            var oneCPage = before as IOneCWizardPage;
            if (oneCPage != null)
                return oneCPage.GetNextPage();
            return null;
        }

        protected virtual FrameworkElement GetPageBack(int step)
        {
            return history.Count > 0 ? history.Pop() : null;
        }

        protected virtual FrameworkElement CreateAfterConnectionTypePage()
        {
            return new InstallDevicePage(this);
        }

        private int forwardCalls;

        private void Forward()
        {
            int calls = forwardCalls;
            // The page does its step's work in its Close handler; one that only allows Close is moved on from here.
            if (Navigation == null && page != null)
                ApplicationCommands.Close.Execute(null, page);
            if (calls == forwardCalls)
                GoForward();
        }

        private void GoForward()
        {
            forwardCalls++;
            if (IsFinish())
            {
                WizardStatistics.Finish(WizardStatistics.FinishStatus.Finished);
                Close();
                return;
            }
            var navigation = Navigation;
            // A page that starts work of its own before moving on (a sign-in, a save) keeps the wizard on it.
            if (navigation != null && navigation.DoSomethingBeforeForward() && !WasSkipExecuted)
                return;
            if (!WasSkipExecuted && !CanForward(page))
                return;
            var next = GetPageForward(step + 1, page);
            if (next == null)
            {
                Close();
                return;
            }
            history.Push(page);
            step++;
            ShowPage(next, true);
        }

        /// <summary>
        /// Back to the page before (a page that gives up its step calls it).
        /// </summary>
        public void Back()
        {
            GoBack();
        }

        private void GoBack()
        {
            var previous = GetPageBack(step);
            if (previous == null)
                return;
            step--;
            ShowPage(previous, false);
        }

        private void ShowPage(FrameworkElement next, bool forwardMove)
        {
            var old = Navigation;
            if (old != null)
                old.OnClosing();
            WizardStatistics.AddPage(next.GetType().Name, step, WasSkipExecuted, forwardMove, next);
            WasSkipExecuted = false;
            page = next;
            pageHost.Content = next;
            var navigation = Navigation;
            if (navigation != null)
            {
                navigation.OnPropertiesChanged = UpdateButtons;
                navigation.RefreshOnShow();
            }
            UpdateButtons();
        }

        private void UpdateButtons(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(UpdateButtons));
                return;
            }
            var navigation = Navigation;
            header.Text = NumerationVisible ? string.Format("{0}. {1}", step + 1, PageHeader) : PageHeader;
            back.IsEnabled = BackEnabled;
            forward.IsEnabled = ForwardEnabled;
            forward.Content = IsFinish() ? MultiLang.TR.Translate("AV43Xg-288", "Finish")
                : navigation != null && !string.IsNullOrEmpty(navigation.ForwardButtonText) ? navigation.ForwardButtonText
                : MultiLang.TR.Translate("AV43VQ-284", "Next");
            skip.Visibility = navigation != null && navigation.SkipVisible ? Visibility.Visible : Visibility.Collapsed;
            skip.IsEnabled = navigation != null && navigation.SkipEnabled;
            cancel.IsEnabled = navigation == null || navigation.AbortEnabled;
        }
    }

    /// <summary>
    /// The express edition's wizard: the same pages.
    /// </summary>
    public class StartWizardExpress : StartWizard
    {
    }

    /// <summary>
    /// The wizard's first page.
    /// </summary>
    public class BeginWizardPage : UserForm
    {
        public BeginWizardPage()
        {
            Content = new TextBlock
            {
                Margin = new Thickness(10),
                TextWrapping = TextWrapping.Wrap,
                Text = string.Format(MultiLang.TR.Translate("AV4Y4Q-176", "Setting \"{0}\""), App.AppDescription == null ? "" : App.AppDescription.AppName)
            };
        }
    }
}
