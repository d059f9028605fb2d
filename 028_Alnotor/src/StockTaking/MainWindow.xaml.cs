/*
 * Hosts the application's documents (report templates, printed reports, Excel and CSV files, the
 * label template browser) as tabs in one tab control, and shows validation results in a shared
 * validation panel. The constructor runs application startup and shuts down if it fails. The first
 * activation closes the splash screen and uses a one-shot timer to open an initial file on the UI
 * thread. The object-based OpenInternal first looks for an existing tab to reuse, then builds an
 * editor control and passes it to the three-argument overload, which wraps it in a new TabItem.
 * Closing a tab or the window asks the user to save, discard or cancel when data scopes or
 * change-tracking content still hold changes. Static members let other code reach this window's
 * open method and validation panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Deployment.Application;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Alnotor.EasyWarehouse3;
using Alnotor.Eaf;
using Alnotor.Eaf.Client;
using Alnotor.Reporting;
using Alnotor.Windows.Controls;
using DialogResult = System.Windows.MessageBoxResult;
using MessageBox = Alnotor.Windows.Controls.MessageBox;
using ValidationResult = Alnotor.Eaf.ValidationResult;

namespace Alnotor.StockTaking
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public static readonly RoutedUICommand OpenJournal = new RoutedUICommand("Открыть журнал", "OpenJournal", typeof(Application));

        /// <summary>
        /// Set when startup initialization fails and the window shuts the application down instead
        /// of building its UI.
        /// </summary>
        bool abortshutdown = false;
        public MainWindow()
        {
            // On failure InitializeComponent is never called, so the named controls stay null and
            // no handlers are attached. The splash is closed here because the normal path closes
            // it in OnActivated.
            if (!App.StartupInitialize())
            {
                abortshutdown = true;
                App.CloseSplash();
                Application.Current.Shutdown();
            }
            else
            {
                this.InitializeComponent();

                tabControl.Loaded += new RoutedEventHandler(tabControl_Loaded);
                tabControl.SelectionChanged += tabControl_SelectionChanged;
                validationControl.ErrorSelected += validationControl_ErrorSelected;
                // A failed server validation fills the validation panel and a completed one clears
                // it.
                ServerData.ValidationFails += ServerData_ValidationFails;
                ServerData.ValidationCompleted += ServerData_ValidationCompleted;
            }
        }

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
        /// Unlike ServerData_ValidationCompleted, this keeps the result in the panel instead of
        /// clearing it.
        /// </summary>
        void Spreadsheet_ValidationCompleted(object sender, ValidationEventArgs e)
        {
            validationControl.DataContext = e.Result;
        }

        /// <summary>
        /// Due time 0 and period -1 (Timeout.Infinite) make the timer fire its callback once, on a
        /// thread-pool thread.
        /// </summary>
        System.Threading.Timer startTimer = null;
        bool first = true;

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // OnActivated runs every time the window gains focus, and the first flag limits splash
            // closing and initial-file loading to the first activation.
            if (first)
            {
                App.CloseSplash();
                startTimer = new System.Threading.Timer(new TimerCallback(this.AfterLoad), null, 0, -1);
            }

            first = false;
        }

        private void AfterLoad(object state)
        {
            // The timer callback is not on the UI thread, so all work is marshalled through the
            // Dispatcher before touching the timer field or the tab control.
            this.Dispatcher.Invoke(new Action(() =>
            {
                startTimer.Dispose();
                startTimer = null;

                if (!String.IsNullOrEmpty(App.InitialFile))
                {
                    var filePath = "";
                    // A rooted path is used as given, while a relative one is resolved against the
                    // demo files folder, so "sample.xlsx" becomes Path.Combine(demoFolder,
                    // "sample.xlsx"). A missing file is silently skipped.
                    if (Path.IsPathRooted(App.InitialFile))
                        filePath = App.InitialFile;
                    else
                        filePath = Path.Combine(App.GetDemoFilesFolder(), App.InitialFile);

                    if (File.Exists(filePath))
                        OpenInternal(filePath, new ExcelFileContentControl(filePath), System.IO.Path.GetFileName(filePath));
                }

            }));
        }

        void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Looks for the tab to close first among the parents of the command parameter, then among
        /// those of the sender. If neither lies inside a TabItem, nothing happens.
        /// </summary>
        void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            TabItem tabItem = null;

            if (e.Parameter != null)
                tabItem = (e.Parameter as FrameworkElement).FindParent<TabItem>();

            if (tabItem is null)
                tabItem = (sender as FrameworkElement).FindParent<TabItem>();

            if (tabItem is null)
                return;

            // Data scopes under the tab take priority. The IChangeTracking check in the else
            // branch only runs when no child scope has uncommitted changes.
            var childScopes = DataScope.GetChildScopes(tabItem);
            if (childScopes.HaveUncommittedChanges)
            {
                var result = MessageBox.Show("Не все данные сохранены. Сохранить?", "", MessageBoxButton.YesNoCancel);
                if (result == System.Windows.MessageBoxResult.Cancel) return;

                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    foreach (var item in childScopes)
                    {
                        if (item.HaveUncommittedChanges)
                        {
                            // The first scope that fails validation shows its result and keeps the
                            // tab open. Scopes committed before it in this loop stay committed.
                            var valresult = item.TryCommit();
                            if (valresult.IsNotValid)
                            {
                                validationControl.DataContext = valresult;
                                return;
                            }
                        }
                    }
                }
                else
               if (result == System.Windows.MessageBoxResult.No)
                {
                    foreach (var item in childScopes)
                    {
                        if (item.HaveUncommittedChanges)
                            item.Rollback();
                    }
                }
            }
            else
            {
                if (tabItem.Content is FrameworkElement)
                {
                    IChangeTracking ch;
                    // Change tracking is taken from the tab content itself or, failing that, from
                    // the first matching descendant.
                    if (tabItem.Content is IChangeTracking)
                        ch = tabItem.Content as IChangeTracking;
                    else
                        ch = (tabItem.Content as FrameworkElement).FindChild<IChangeTracking>();

                    // Yes runs the Save command against the content and then falls through to
                    // removing the tab. No closes without saving, and Cancel marks the command
                    // handled and keeps the tab.
                    if (ch != null && ch.IsChanged)
                        switch (MessageBox.Show("Изменения не сохранены.  Сохранить?", "Подтверждение выхода.", MessageBoxButton.YesNoCancel))
                        {
                            case System.Windows.MessageBoxResult.Yes:
                                ApplicationCommands.Save.Execute(e.Parameter, tabItem.Content as IInputElement);
                                break;
                            case System.Windows.MessageBoxResult.Cancel:
                                e.Handled = true;
                                return;
                        }
                }
            }

            // Reached after a Yes or No answer, or when nothing was changed.
            tabControl.Items.Remove(tabItem);
            e.Handled = true;

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // A false result from CheckForSaveData cancels the window close.
            bool chanel = CheckForSaveData();
            if (!chanel)
                e.Cancel = true;

            base.OnClosing(e);
        }

        /// <summary>
        /// Only the first active scope with unsaved changes triggers the question, because the
        /// break after the switch ends the loop. A Yes answer then saves every scope through
        /// SaveAll, not just that one. Returns true when nothing is unsaved, when the user answers
        /// No, or when SaveAll succeeds.
        /// </summary>
        private bool CheckForSaveData()
        {
            foreach (var activeScope in DataScope.ActiveScopes)
                if (activeScope.HaveUnsavedChanges)
                {
                    switch (MessageBox.Show(this.FindResource("SomeDataArentSavedQuestion") as string, this.FindResource("exitTitle") as string, MessageBoxButton.YesNoCancel))
                    {
                        case System.Windows.MessageBoxResult.Yes:
                            if (SaveAll() == false) return false;
                            break;
                        case System.Windows.MessageBoxResult.Cancel:
                            return false;
                    }
                    break;
                }

            return true;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }


        /// <summary>
        /// Commits the active scopes in order and stops at the first failure. A ValidationException
        /// puts its result in the validation panel, and any other exception is shown in a message
        /// box titled with the main window's title. Scopes committed before the failure stay
        /// committed. Being static, it reaches the window only through the Window and
        /// ValidationResults properties.
        /// </summary>
        public static bool SaveAll()
        {
            foreach (DataScope item in DataScope.ActiveScopes)
            {
                try
                {
                    item.Commit();
                }
                catch (ValidationException ex)
                {
                    ValidationResults.DataContext = ex.Result;
                    return false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Window.Title, MessageBoxButton.OK);
                    return false;
                }
            }
            return true;
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void OnNewColumnClick(object sender, MouseButtonEventArgs e)
        {

        }


        /// <summary>
        /// Requires Application.Current.MainWindow to be a MainWindow; otherwise the cast yields
        /// null and the call throws.
        /// </summary>
        public static void Open(object obj)
        {
            (Application.Current.MainWindow as MainWindow).OpenInternal(obj);
        }

        /// <summary>
        /// obj must not be null, because GetType is called on it first. The cursor stays as a wait
        /// cursor until the finally block restores it.
        /// </summary>
        private void OpenInternal(object obj)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            object oldContent = null;

            try
            {
                var type = obj.GetType();

                // Reuse rules, checked per item: an item equal to obj or to its Type, or a TabItem
                // whose DataContext is obj, is simply selected. A TabItem bound to obj's Type is
                // selected and sent OpenSelection, so one tab per type can switch to the new
                // object. All comparisons are reference equality on object operands.
                foreach (var item in tabControl.Items)
                {
                    if (item == obj)
                    {
                        tabControl.SelectedItem = obj;
                        return;
                    }
                    else if (item == type)
                    {
                        tabControl.SelectedItem = type;
                        return;
                    }
                    else if (item is TabItem)
                    {
                        if ((item as TabItem).DataContext == obj)
                        {
                            tabControl.SelectedItem = item;
                            return;
                        }
                        else if ((item as TabItem).DataContext == type)
                        {
                            tabControl.SelectedItem = item;

                            //обновить диалог на новом объекте
                            var element = tabControl.SelectedContent as IInputElement;
                            if (element != null)
                                AppCommands.OpenSelection.Execute(obj, element);

                            return;
                        }
                    }
                }

                // Only these three types produce a new tab. Any other object leaves the tab
                // control unchanged.
                if (obj is FlowDocumentReportTemplate)
                {
                    var control = new DocumentEditor();
                    control.ReportTemplate = obj as FlowDocumentReportTemplate;

                    OpenInternal(obj, control, obj.ToString());
                }
                else if (obj is FlowDocumentReportTemplateDescriptor)
                {
                    var control = new DocumentEditor();
                    var descr = obj as FlowDocumentReportTemplateDescriptor;
                    // The descriptor is reloaded before its template is read, so the editor gets
                    // the descriptor's freshly loaded ReportTemplate.
                    descr.Reload();
                    control.ReportTemplate = descr.ReportTemplate;

                    OpenInternal(obj, control, obj.ToString());
                }
                else if (obj is FlowDocumentPrintedReport)
                {
                    ReportPreviewControl control = new ReportPreviewControl();
                    control.Report = obj as FlowDocumentPrintedReport;

                    OpenInternal(obj, control, obj.ToString());
                }


            }
            finally
            {
                if (oldContent != null)
                {
                    //обновить диалог на старом объекте
                    var element = oldContent as IInputElement;
                    if (element != null && !(obj is Type))
                        AppCommands.OpenSelection.Execute(obj, element);
                }

                // Runs on every exit, including the early returns that reuse an existing tab.
                Mouse.OverrideCursor = null;
            }
        }

        private void OpenInternal(object obj, Control control)
        {
            OpenInternal(obj, control, obj.SafeToString());
        }

        /// <summary>
        /// Always adds a new tab and never searches for an existing one. The TabItem's DataContext
        /// is what the object-based overload later matches against to reuse the tab.
        /// </summary>
        private void OpenInternal(object obj, Control control, string headerText)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // With a null obj, as for the label template browser, the control's DataContext is
                // left unset.
                if (obj != null)
                    control.DataContext = obj;

                TabItem tabItem = new TabItem();
                tabItem.SetValue(PrefferedFocusManager.IsFocusSelectorProperty, true);
                tabItem.DataContext = obj;
                tabItem.Header = headerText;
                // FindResource throws if "TabItem_Style" is missing from the resource lookup
                // chain.
                tabItem.HeaderTemplate = (DataTemplate)FindResource("TabItem_Style");
                tabItem.Content = control;
                tabControl.Items.Add(tabItem);
                tabControl.SelectedItem = tabItem;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Builds a tab from a DataTemplate, and the loaded content inherits the data context from
        /// the tab. Returns that content so the caller can configure it. Unlike OpenInternal, it
        /// sets no wait cursor and does no reuse check.
        /// </summary>
        private object OpenFromTemplate(DataTemplate template, object datacontext, string headerText)
        {            
            TabItem tabItem = new TabItem();
            tabItem.SetValue(PrefferedFocusManager.IsFocusSelectorProperty, true);
            tabItem.Content = template.LoadContent();
            tabItem.DataContext = datacontext;
            tabItem.Header = headerText;
            tabItem.HeaderTemplate = (DataTemplate)FindResource("TabItem_Style");

            tabControl.Items.Add(tabItem);
            tabControl.SelectedItem = tabItem;

            return tabItem.Content;
        }


        private void OpenDocumentXamlTemplates_Click(object sender, RoutedEventArgs e)
        {
            // Opened with a null object through the three-argument overload, so each click adds
            // another browser tab.
            OpenInternal(null, new DocumentXamlTemplatesBrowser(), "Шаблоны этикеток");
        }

        private void Open_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        void Open_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter becomes the object to open, so the command needs a non-null
            // parameter.
            OpenInternal(e.Parameter);
        }


        /// <summary>
        /// When focus lands on an element inside a tab, it is moved to that tab's content when the
        /// content is a FrameworkElement.
        /// </summary>
        private void StackPanel_GotFocus(object sender, RoutedEventArgs e)
        {
            var tabitem = (e.Source as FrameworkElement).FindParent<TabItem>();
            if (tabitem != null)
                if (tabitem.Content is FrameworkElement)
                    (tabitem.Content as FrameworkElement).Focus();
        }



        private void OpenExcel_Click(object sender, RoutedEventArgs e)
        {
            var dlg = FindResource("OpenFileDialog_Excel") as Microsoft.Win32.OpenFileDialog;
            // The Xls folder under the application data folder is used as the starting directory
            // only if it exists. Otherwise the dialog keeps its own default.
            if (Directory.Exists(Path.Combine(App.GetAppDataFolder(), "Xls")))
                dlg.InitialDirectory = Path.Combine(App.GetAppDataFolder(), "Xls");

            var dlgresult = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true opens the file.
            // Reopening the same file adds a second tab, because this path never checks existing
            // tabs.
            if (dlgresult == true)
                OpenInternal(dlg.FileName, new ExcelFileContentControl(dlg.FileName), System.IO.Path.GetFileName(dlg.FileName));
        }


        private void OpenCSV_Click(object sender, RoutedEventArgs e)
        {
            var dlg = FindResource("OpenFileDialog_CSV") as Microsoft.Win32.OpenFileDialog;
            var dlgresult = dlg.ShowDialog();
            if (dlgresult == true)
                OpenInternal(dlg.FileName, new CsvFileContentControl(dlg.FileName), System.IO.Path.GetFileName(dlg.FileName));

        }

        private void TabItemButton_Close_Click(object sender, RoutedEventArgs e)
        {
            Button clbutton = sender as Button;
            // Accepts only a DataContext of exactly TabItemHeader; GetType comparison also rejects
            // derived types.
            if (clbutton == null || clbutton.DataContext == null || clbutton.DataContext.GetType() != typeof(TabItemHeader))
                return;
            TabItemHeader header = clbutton.DataContext as TabItemHeader;
            // Matches the tab whose Header is the same header instance and removes it without any
            // unsaved-changes check, unlike Close_Executed. The break right after removal stops
            // enumeration of the modified Items collection.
            foreach (TabItem item in tabControl.Items)
                if (item.Header == header)
                {
                    tabControl.Items.Remove(item);
                    break;
                }
        }

        private void ExitItem_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// The broken rule is passed to the selected tab's content only when that content
        /// implements IErrorShow; otherwise the selection is ignored.
        /// </summary>
        void validationControl_ErrorSelected(object sender, ValidationControlEventArgs e)
        {
            if (tabControl.SelectedItem is TabItem)
            {
                object ob = (tabControl.SelectedItem as TabItem).Content;
                if (ob is IErrorShow)
                    (ob as IErrorShow).ShowError(e.BrokenRule);
            }
        }

              

        private void CheckUpdate_Click(object sender, RoutedEventArgs e)
        {

            UpdateCheckInfo info = null;

            // Update checking only applies to network-deployed (ClickOnce) installs, and otherwise
            // the click does nothing.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;

                try
                {
                    // A failed check shows the error text after the localized prefix and stops.
                    info = ad.CheckForDetailedUpdate();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this.Resources["downloadUpdateError"].ToString() + ex.Message, this.Resources["updateErrorTitle"].ToString(), new[] { this.Resources["okButton"].ToString() }, 0);
                    return;
                }

                if (info.UpdateAvailable)
                {
                    Boolean doUpdate = true;

                    int question = MessageBox.Show(this.Resources["updateQuestion"].ToString(), this.Resources["updateTitle"].ToString(), new[] { this.Resources["okButton"].ToString(), this.Resources["cancelButton"].ToString() }, 0);
                    // Any result other than 0 cancels the update.
                    if (question != 0)
                        doUpdate = false;
                    else
                        doUpdate = true;
                    if (doUpdate)
                    {
                        try
                        {
                            // The cursor is reset after a successful update and in the
                            // DeploymentDownloadException handler. Other exceptions from Update
                            // are not caught here.
                            Cursor = Cursors.Wait;

                            ad.Update();
                            Cursor = Cursors.Arrow;

                            MessageBox.Show(this.Resources["afterUpdate"].ToString(), this.Resources["updateTitle"].ToString(), new[] { this.Resources["okButton"].ToString() }, 0);

                        }
                        catch (DeploymentDownloadException)
                        {
                            Cursor = Cursors.Arrow;
                            MessageBox.Show(this.Resources["afterUpdateError"].ToString(), this.Resources["updateErrorTitle"].ToString(), new[] { this.Resources["okButton"].ToString() }, 0);
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(this.Resources["notNeedUpdate"].ToString(), this.Resources["updateTitle"].ToString(), new[] { this.Resources["okButton"].ToString() }, 0);
                }
            }
        }

        /// <summary>
        /// Wraps a header string and returns it from ToString so it displays as text.
        /// TabItemButton_Close_Click identifies the clicked tab by this header object.
        /// </summary>
        private class TabItemHeader
        {
            private string text;

            public TabItemHeader(string text)
            {
                this.text = text;
            }

            public override string ToString()
            {
                return text;
            }
        }


        /// <summary>
        /// Returns null when the application's main window is not a MainWindow.
        /// </summary>
        public static MainWindow Window
        {
            get { return (Application.Current.MainWindow as MainWindow); }
        }

        /// <summary>
        /// Used by SaveAll to show validation failures from static code.
        /// </summary>
        public static ValidationResultControl ValidationResults
        {
            get { return (Application.Current.MainWindow as MainWindow).validationControl; }
        }

        /// <summary>
        /// Shows the result in the main window's validation panel, and a null result clears it.
        /// </summary>
        public static void ShowValidationResult(object source, ValidationResult result)
        {
            (Application.Current.MainWindow as MainWindow).ShowValidationResultInternal(source, result);
        }

        void ShowValidationResultInternal(object source, ValidationResult result)
        {
            validationControl.DataContext = result;
        }

      
    

        private void ShowNews_Click(object sender, RoutedEventArgs e)
        {
             
            // ShowDialog blocks until the news window is closed.
            NewsWindow nw = new NewsWindow();
            nw.ShowDialog();

        }



        private void ShowLog_Click(object sender, RoutedEventArgs e)
        {
        }


        void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Always opens the same help page, whatever the command parameter.
            HelpWindow.Open("default.htm");
        }


    }
}
