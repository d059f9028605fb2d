/*
 * Hosts the main tabbed workspace, where objects, files and report documents open as tabs, and
 * drives one shared validation control fed by server data, spreadsheets and commits. Construction
 * runs App.StartupInitialize first and shuts down on failure. The first activation closes the
 * splash and uses a one-shot timer, marshalled back to the dispatcher, to open an initial Excel
 * file. OpenInternal(object) reuses a matching tab or builds a viewer for report types, then adds
 * the tab through OpenInternal(object, Control, string). Closing a tab or the window first asks
 * about unsaved DataScope data and commits or discards it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using Alnotor.EasyWarehouse3;
using Alnotor.EasyWarehouse;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Deployment.Application;
using System.ComponentModel;
using Alnotor.Windows.Controls;
using System.IO;
using Alnotor.Eaf;
using ValidationResult = Alnotor.Eaf.ValidationResult;

namespace Alnotor.StockTaking
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static routed command owned by the Application type, available to menu items and command
        /// bindings of this window.
        /// </summary>
        public static readonly RoutedUICommand OpenJournal = new RoutedUICommand("Открыть журнал", "OpenJournal", typeof(System.Windows.Application));

        bool abortshutdown = false;

        public MainWindow()
        {
            // Must come before InitializeComponent. On failure no controls are built and none of
            // the event hooks below are attached. The splash is closed before the shutdown request
            // so it does not stay on screen.
            if (!App.StartupInitialize())
            {
                abortshutdown = true;
                App.CloseSplash();
                System.Windows.Application.Current.Shutdown();
                return;
            }

            InitializeComponent();
            this.tabControl.Loaded += new RoutedEventHandler(tabControl_Loaded);
            this.tabControl.SelectionChanged += new SelectionChangedEventHandler(tabControl_SelectionChanged);
            validationControl.ErrorSelected += new ValidationControlEventHandler(validationControl_ErrorSelected);
            // The static ServerData events keep a reference to this window for as long as they are
            // subscribed. A failure replaces what the validation control shows, and completion
            // clears it, so only the latest server result is visible.
            ServerData.ValidationFails += new Action<ValidationResult>(ServerData_ValidationFails);
            ServerData.ValidationCompleted += new Action(ServerData_ValidationCompleted);
            

        }

        /// <summary>
        /// Kept in a field so the one-shot timer is not garbage collected before it fires, and so
        /// AfterLoad can dispose it.
        /// </summary>
        Timer startTimer;
        /// <summary>
        /// True until the first OnActivated, so closing the splash and loading the initial file
        /// happen only once.
        /// </summary>
        bool first = true;

        void tabControl_Loaded(object sender, RoutedEventArgs e)
        {
            tabControl.Focus();
        }

        void ServerData_ValidationFails(ValidationResult obj)
        {
            validationControl.DataContext = obj;
        }

        void ServerData_ValidationCompleted()
        {
            validationControl.DataContext = null;
        }

        /// <summary>
        /// Unlike ServerData_ValidationCompleted, which clears the control, this always sets it to
        /// the spreadsheet's result, whatever that result contains.
        /// </summary>
        void Spreadsheet_ValidationCompleted(object sender, ValidationEventArgs e)
        {
            validationControl.DataContext = e.Result;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (first)
            {
                App.CloseSplash();
                // Due time 0 with period -1 (Timeout.Infinite) fires AfterLoad once, on a
                // thread-pool thread, as soon as possible after this activation.
                startTimer = new Timer(AfterLoad, null, 0, -1);
            }

            first = false;
        }

        private void AfterLoad(object state)
        {
            // The timer callback runs off the UI thread, so all work is marshalled back with
            // Dispatcher.Invoke, which blocks the pool thread until the action completes.
            this.Dispatcher.Invoke(
                new Action(
                    () =>
                    {
                        startTimer.Dispose();
                        startTimer = null;

                        if (!string.IsNullOrEmpty(App.InitialFile))
                        {
                            string fullName = "";
                            // Relative names are resolved against the demo files folder, e.g.
                            // "sample.xls" becomes <demo folder>\sample.xls; rooted paths are used
                            // as given.
                            if (Path.IsPathRooted(App.InitialFile))
                                fullName = App.InitialFile;
                            else
                                fullName = Path.Combine(App.GetDemoFilesFolder(), App.InitialFile);

                            // A missing file is skipped without any message.
                            if (File.Exists(fullName))
                            {
                                this.OpenInternal(
                                    fullName,
                                    new ExcelFileContentControl(fullName), 
                                    Path.GetFileName(fullName));
                            }
                        }

                    }

                )
            );
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Picks the tab to close from the element passed as the command parameter, falling back to
        /// the tab enclosing the sender. Nothing happens when neither lies inside a TabItem.
        /// </summary>
        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {

            TabItem parent = null;

            if (e.Parameter != null)
                parent = (e.Parameter as FrameworkElement).FindParent<TabItem>();

            if (parent == null)
                parent = (sender as FrameworkElement).FindParent<TabItem>();

            if (parent == null)
                return;

            // Unsaved work is detected in two ways: first the DataScopes under the tab, and only
            // when none has uncommitted changes, an IChangeTracking content or descendant.
            var scopes = DataScope.GetChildScopes(parent);

            if (scopes.HaveUncommittedChanges)
            {
                MessageBoxResult msresult = Alnotor.Windows.Controls.MessageBox.Show("Не все данные сохранены. Сохранить?", "", MessageBoxButton.YesNoCancel);

                if (msresult == MessageBoxResult.Cancel)
                    return;

                // Yes commits each dirty scope in turn. The first invalid result is shown and the
                // tab stays open, while scopes committed before it stay committed.
                if (msresult == MessageBoxResult.Yes)
                {
                    foreach (DataScope scope in scopes)
                    {
                        if (scope.HaveUncommittedChanges)
                        {
                            ValidationResult result = scope.TryCommit();
                            if (result.IsNotValid)
                            {
                                this.validationControl.DataContext = result;
                                return;
                            }
                        }
                    }
                }

                else if (msresult == MessageBoxResult.No)
                {
                    // No rolls back every dirty scope, and the tab is then removed.
                    foreach (DataScope scope in scopes)
                    {
                        if (scope.HaveUncommittedChanges)
                        {
                            scope.Rollback();
                        }
                    }
                }
            }
            else
            {
                if (parent.Content is FrameworkElement)
                {
                    IChangeTracking tr = null;

                    // The content itself is preferred; otherwise an IChangeTracking element found
                    // below it by FindChild is asked.
                    if (parent.Content is IChangeTracking)
                        tr = parent.Content as IChangeTracking;
                    else
                        tr = (parent.Content as FrameworkElement).FindChild<IChangeTracking>();

                    if (tr != null && tr.IsChanged)
                    {
                        MessageBoxResult msresult = Alnotor.Windows.Controls.MessageBox.Show("Изменения не сохранены.  Сохранить?", "Подтверждение выхода.", MessageBoxButton.YesNoCancel);

                        // Marking the event handled and returning keeps the tab open.
                        if (msresult == MessageBoxResult.Cancel)
                        {
                            e.Handled = true;
                            return;
                        }

                        if (msresult == MessageBoxResult.Yes)
                        {
                            // Save is routed with the tab content as its target, and removal
                            // follows as soon as Execute returns.
                            ApplicationCommands.Save.Execute(e.Parameter, parent.Content as IInputElement);
                        }
                    }
                }
            }
            // Reached when nothing was changed, after No, after Yes with all commits valid, and
            // after Yes or No in the change-tracking branch.
            this.tabControl.Items.Remove(parent);

            e.Handled = true;
        }


        /// <summary>
        /// Cancelling the event keeps the window open when the user chooses Cancel or when saving
        /// fails.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!CheckForSaveData())
            {
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Asks at most once. The first scope with unsaved changes triggers the question, and Yes
        /// saves every active scope, not just that one. No returns true and lets the window close
        /// without saving.
        /// </summary>
        private bool CheckForSaveData()
        {
            foreach (DataScope scope in DataScope.ActiveScopes)
            {
                if (scope.HaveUnsavedChanges)
                {
                    switch (Alnotor.Windows.Controls.MessageBox.Show(this.FindResource("SomeDataArentSavedQuestion") as string, this.FindResource("exitTitle") as string, MessageBoxButton.YesNoCancel))
                    {
                        case MessageBoxResult.Yes:
                            if (!SaveAll())
                                return false;

                            break;
                        case MessageBoxResult.Cancel:
                            return false;
                    }

                    // Leaves the loop after the first dirty scope, because the single answer
                    // applies to all scopes.
                    break;
                }
            }

            return true;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// Commits each active scope in order and stops at the first failure. A ValidationException
        /// puts its result in the validation control; any other exception is shown in a message box
        /// titled with the window title. Either failure returns false, and scopes committed earlier
        /// stay committed.
        /// </summary>
        public static bool SaveAll()
        {
            foreach (DataScope scope in DataScope.ActiveScopes)
            {
                try
                {
                    scope.Commit();
                }
                catch (ValidationException ex)
                {
                    MainWindow.ValidationResults.DataContext = ex.Result;
                    return false;
                }
                catch (Exception ex)
                {
                    Alnotor.Windows.Controls.MessageBox.Show(ex.Message, MainWindow.Window.Title, MessageBoxButton.OK);
                    return false;
                }
            }

            return true;
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        public static MainWindow Window
        {
            get
            {
                // Yields null when the application's main window is not a MainWindow.
                return System.Windows.Application.Current.MainWindow as MainWindow;
            }
        }

        public static ValidationResultControl ValidationResults
        {
            get
            {
                // Unlike Window, this dereferences the cast directly, so it throws when the main
                // window is not a MainWindow.
                return (System.Windows.Application.Current.MainWindow as MainWindow).validationControl;
            }
        }

        /// <summary>
        /// Wraps header text so that ToString returns it. TabItemButton_Close_Click finds tabs by
        /// reference equality with such an instance.
        /// </summary>
        class TabItemHeader
        {
            string text = null;

            public TabItemHeader(string text)
            {
                this.text = text;
            }

            public override string ToString()
            {
                return text;
            }
        }


        private void OnNewColumnClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Static entry point for other code. It reaches Application.Current.MainWindow, so it has
        /// to be called on the UI thread.
        /// </summary>
        public static void Open(object obj)
        {
            (Application.Current.MainWindow as MainWindow).OpenInternal(obj);
        }

        /// <summary>
        /// Searches existing tabs in order for an item equal to obj or to obj's type, or a TabItem
        /// whose DataContext is either. A type match selects that tab and sends OpenSelection with
        /// obj to its content, so the open view can move to obj. Only when nothing matches is a
        /// viewer built for the three report types; any other object opens nothing.
        /// </summary>
        private void OpenInternal(object obj)
        {
            // The finally block resets the wait cursor on every path, including the early returns
            // from the lookup.
            Mouse.OverrideCursor = Cursors.Wait;
            object result = null;
            try
            {
                Type type = obj.GetType();
                foreach (object item in this.tabControl.Items)
                {
                    if (item == obj)
                    {
                        tabControl.SelectedItem = obj;
                        return;
                    }

                    if (item == type)
                    {
                        tabControl.SelectedItem = type;
                        return;
                    }

                    if (item is TabItem)
                    {
                        if ((item as TabItem).DataContext == obj)
                        {
                            tabControl.SelectedItem = item;
                            return;
                        }
                        if ((item as TabItem).DataContext == type)
                        {
                            tabControl.SelectedItem = item;
                            IInputElement inputElement = tabControl.SelectedContent as IInputElement;
                            if (inputElement != null)
                            {
                                Alnotor.Windows.Controls.AppCommands.OpenSelection.Execute(obj, inputElement);
                            }
                            return;
                        }
                    }
                }

                if (obj is Alnotor.Reporting.FlowDocumentReportTemplate)
                {
                    var viewer = new Alnotor.Reporting.DocumentEditor();
                    viewer.ReportTemplate = obj as Alnotor.Reporting.FlowDocumentReportTemplate;
                    // The tab header is the template's ToString text, and obj becomes the tab's
                    // DataContext, so a later Open of the same template selects this tab.
                    this.OpenInternal(obj, viewer, obj.ToString());
                    return;
                }


                if (obj is Alnotor.Reporting.FlowDocumentReportTemplateDescriptor)
                {
                    var viewer = new Alnotor.Reporting.DocumentEditor();
                    var descriptor = obj as Alnotor.Reporting.FlowDocumentReportTemplateDescriptor;
                    // Reload runs before ReportTemplate is read, so the editor gets the template
                    // as it is loaded at this moment.
                    descriptor.Reload();
                    viewer.ReportTemplate = descriptor.ReportTemplate;
                    this.OpenInternal(obj, viewer, obj.ToString());
                    return;
                }

                if (obj is Alnotor.Reporting.FlowDocumentPrintedReport)
                {
                    var viewer = new Alnotor.Reporting.ReportPreviewControl();
                    viewer.Report = obj as Alnotor.Reporting.FlowDocumentPrintedReport;
                    this.OpenInternal(obj, viewer, obj.ToString());
                    return;
                }

            
            
            }
            finally
            {
                if (result != null)
                {
                    IInputElement inputElement = result as IInputElement;
                    if (inputElement != null && !(obj is Type))
                    {
                        Alnotor.Windows.Controls.AppCommands.OpenSelection.Execute(obj, inputElement);
                    }
                }
                Mouse.OverrideCursor = null;
            }
        }

        private void OpenInternal(object obj, Control control)
        {
            this.OpenInternal(obj, control, obj.SafeToString());
        }

        /// <summary>
        /// Sets the control's DataContext only for a non-null obj, so a null obj leaves the
        /// control's own context untouched. The tab's DataContext is always set to obj, and it is
        /// what the reuse lookup in OpenInternal(object) compares against.
        /// </summary>
        private void OpenInternal(object obj, Control control, string headerText)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (obj != null)
                    control.DataContext = obj;

                TabItem tabItem = new TabItem();
                tabItem.SetValue(PrefferedFocusManager.IsFocusSelectorProperty, true);
                tabItem.DataContext = obj;
                tabItem.Header = headerText;
                // The header string is displayed through the TabItem_Style data template;
                // FindResource throws if that key cannot be found.
                tabItem.HeaderTemplate = (System.Windows.DataTemplate)FindResource("TabItem_Style");
                tabItem.Content = control;
                this.tabControl.Items.Add(tabItem);
                this.tabControl.SelectedItem = tabItem;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }


        /// <summary>
        /// Builds the tab content from a DataTemplate and returns it, with no wait cursor. The data
        /// context is set on the tab only, not on the loaded content.
        /// </summary>
        private object OpenFromTemplate(System.Windows.DataTemplate template, object datacontext, string headerText)
        {
            TabItem tabItem = new TabItem();
            tabItem.SetValue(PrefferedFocusManager.IsFocusSelectorProperty, true);
            tabItem.Content = template.LoadContent();
            tabItem.DataContext = datacontext;
            tabItem.Header = headerText;
            tabItem.HeaderTemplate = (System.Windows.DataTemplate)FindResource("TabItem_Style");
            this.tabControl.Items.Add(tabItem);
            this.tabControl.SelectedItem = tabItem;
            return tabItem.Content;

        }

        private void OpenDocumentXamlTemplates_Click(object sender, RoutedEventArgs e)
        {
            // With a null obj, no lookup compares equal to this tab's DataContext, so each click
            // adds another templates tab.
            this.OpenInternal(null, new DocumentXamlTemplatesBrowser(), "Шаблоны этикеток");
        }

        private void Open_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Open_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenInternal(e.Parameter);
        }

        /// <summary>
        /// Moves focus from whatever element inside a tab received it to that tab's content
        /// element.
        /// </summary>
        private void StackPanel_GotFocus(object sender, RoutedEventArgs e)
        {
            TabItem parent = (e.Source as FrameworkElement).FindParent<TabItem>();

            if (parent != null && parent.Content is FrameworkElement)
            {
                (parent.Content as FrameworkElement).Focus();
            }
        }

        private void OpenExcel_Click(object sender, RoutedEventArgs e)
        {
            // XAML resources are shared by default, so the same dialog object is reused on each
            // click. The Xls folder under app data becomes the start folder only when it exists.
            var dialog = this.FindResource("OpenFileDialog_Excel") as Microsoft.Win32.OpenFileDialog;

            if (System.IO.Directory.Exists(System.IO.Path.Combine(App.GetAppDataFolder(), "Xls")))
                dialog.InitialDirectory = System.IO.Path.Combine(App.GetAppDataFolder(), "Xls");

            if (dialog.ShowDialog() == true)
            {
                // This overload does not run the reuse lookup, so opening the same file again adds
                // a second tab with the path as its DataContext.
                this.OpenInternal(
                    dialog.FileName, 
                    new ExcelFileContentControl(dialog.FileName), 
                    System.IO.Path.GetFileName(dialog.FileName));
            }
        }

        private void OpenCSV_Click(object sender, RoutedEventArgs e)
        {
            var dialog = this.FindResource("OpenFileDialog_CSV") as Microsoft.Win32.OpenFileDialog;

            if (dialog.ShowDialog() == true)
            {
                this.OpenInternal(
                    dialog.FileName,
                    new CsvFileContentControl(dialog.FileName), 
                    System.IO.Path.GetFileName(dialog.FileName));
            }
        }

        /// <summary>
        /// Removes the tab whose Header is this exact TabItemHeader instance. The break stops the
        /// enumeration right after the removal, since changing Items during a foreach would throw.
        /// </summary>
        private void TabItemButton_Close_Click(object sender, RoutedEventArgs e)
        {
            Button closeButton = sender as Button;

            if (closeButton == null || closeButton.DataContext == null || closeButton.DataContext.GetType() != typeof(TabItemHeader))
                return;

            TabItemHeader header = closeButton.DataContext as TabItemHeader;

            foreach (TabItem item in this.tabControl.Items)
            {
                if (item.Header == header)
                {
                    tabControl.Items.Remove(item);
                    break;
                }
            }


        }

        private void ExitItem_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Forwards the chosen broken rule to the selected tab's content when it implements
        /// IErrorShow, so that content can show the error. Any other content ignores the selection.
        /// </summary>
        private void validationControl_ErrorSelected(object sender, ValidationControlEventArgs e)
        {
            if (tabControl.SelectedItem is TabItem)
            {
                object item = (tabControl.SelectedItem as TabItem).Content;

                if (item is IErrorShow)
                {
                    (item as IErrorShow).ShowError(e.BrokenRule);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the application is a ClickOnce network deployment. It checks for an
        /// update, asks the user, then updates synchronously on the UI thread.
        /// </summary>
        private void CheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            UpdateCheckInfo info = null;

            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;

                try
                {
                    info = ad.CheckForDetailedUpdate();
                }
                catch (Exception ex)
                {
                    Alnotor.Windows.Controls.MessageBox.Show(
                        this.Resources["downloadUpdateError"].ToString() + ex.Message,
                        this.Resources["updateErrorTitle"].ToString(),
                        new String[] { this.Resources["okButton"].ToString() });

                    return;
                }

                if (info.UpdateAvailable == true)
                {
                    bool doUpdate = true;

                    // The result is compared with 0, the index of the OK caption in the button
                    // array, so any other answer cancels.
                    if (Alnotor.Windows.Controls.MessageBox.Show(
                        this.Resources["updateQuestion"].ToString(),
                        this.Resources["updateTitle"].ToString(),
                        new String[] { this.Resources["okButton"].ToString(), this.Resources["cancelButton"].ToString() }) == 0)
                    {
                        doUpdate = true;
                    }
                    else
                    {
                        doUpdate = false;
                    }

                    if (doUpdate == true)
                    {
                        try
                        {
                            this.Cursor = System.Windows.Input.Cursors.Wait;
                            // Update downloads and applies the new version, and only then is the
                            // afterUpdate message shown.
                            ad.Update();
                            this.Cursor = Cursors.Arrow;
                            Alnotor.Windows.Controls.MessageBox.Show(
                                this.Resources["afterUpdate"].ToString(),
                                this.Resources["updateTitle"].ToString(),
                                new String[] { this.Resources["okButton"].ToString() });
                        }
                        catch (DeploymentDownloadException dde)
                        {
                            // Only download failures are caught here. The cursor is reset before
                            // the message so it does not stay a wait cursor.
                            this.Cursor = Cursors.Arrow;
                            Alnotor.Windows.Controls.MessageBox.Show(
                                this.Resources["afterUpdateError"].ToString(),
                                this.Resources["updateErrorTitle"].ToString(),
                                new String[] { this.Resources["okButton"].ToString() });
                        }
                    }
                }
                else
                {
                    Alnotor.Windows.Controls.MessageBox.Show(
                        this.Resources["notNeedUpdate"].ToString(),
                        this.Resources["updateTitle"].ToString(),
                        new String[] { this.Resources["okButton"].ToString() });
                }
            }
        }

        /// <summary>
        /// Static wrapper that passes a result to the main window's validation control, replacing
        /// whatever it showed.
        /// </summary>
        public static void ShowValidationResult(object source, ValidationResult result)
        {
            (Application.Current.MainWindow as MainWindow).ShowValidationResultInternal(source, result);
        }

        private void ShowValidationResultInternal(object source, ValidationResult result)
        {
            validationControl.DataContext = result;
        }

        private void ShowNews_Click(object sender, RoutedEventArgs e)
        {
            NewsWindow window = new NewsWindow();
            window.ShowDialog();
        }

        private void ShowLog_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Always opens the default help page, whatever the command parameter is.
            HelpWindow.Open("default.htm");
        }
    }
}
