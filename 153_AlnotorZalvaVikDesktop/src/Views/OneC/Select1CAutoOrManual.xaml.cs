/*
 * Wizard page where the user picks automatic connection to a chosen 1C base or manual setup, and
 * sees details of the selected base. On load it takes the OneCContext it receives as DataContext
 * and then binds the page to itself, so every display property reads the context's selected base.
 * The select button opens a modal form and writes the result back into the context. The Close
 * command gates the "Next" step and saves settings, and GetNextPage builds the following page,
 * handing it the same context.
 */
using Alnotor.ZalvaVik.Desktop.Views.Forms;
using System;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Management;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Windows.Interop;
using System.Windows.Media;
using Alnotor.Infrastructure;
using System.Runtime;

namespace Alnotor.ZalvaVik.Desktop.Views.OneC
{
    /// <summary>
    /// Interaction logic for Select1CAutoOrManual.xaml
    /// </summary>
    public partial class Select1CAutoOrManual : UserForm, IOneCWizardPage
    {
        /// <summary>
        /// Held weakly so this page does not keep the owning window alive; GetNextPage passes it on
        /// only if it still exists.
        /// </summary>
        private WeakReference<Window> parent;

        /// <summary>
        /// Assigned in OnLoaded from the incoming DataContext; all selected-base properties and
        /// handlers read through it.
        /// </summary>
        OneCContext oneCContext;

        /// <summary>
        /// Single backing flag for both IsAutoSetup and IsManualSetup, so the two are always
        /// opposites.
        /// </summary>
        bool autoSetup = false;
        
        /// <summary>
        /// Автоподключение к проверенной 1С базе
        /// </summary>
        public bool IsAutoSetup
        {
            get { return autoSetup; }
            // An empty property name tells bindings that all properties changed, which refreshes
            // every derived display value at once.
            set { autoSetup = value; OnPropertyChanged(""); }
        }
        /// <summary>
        /// Ручное подключение к базе 1С
        /// </summary>
        public bool IsManualSetup
        {
            get { return !autoSetup; }
            set { autoSetup = !value; OnPropertyChanged(""); }
        }
        /// <summary>
        /// Заглушка в виде кнопки "выбор базы 1С"
        /// </summary>
        public bool IsStubVisible
        {
            get { return !IsBaseVisible; }
        }
        /// <summary>
        /// База 1С выбрана
        /// </summary>
        public bool IsBaseVisible
        {
            get 
            {
                // A base counts as chosen only when its Path is non-empty; a missing base or a
                // null path both give false through the null-conditional.
                return (!string.IsNullOrEmpty(oneCContext.GetSelectedBase()?.Path));
            }
        }

        /// <summary>
        /// Надпись на кнопке выбора базы "выбрать" / "изменить"
        /// </summary>
        public string SelectButtonText
        {
            get
            {
                if (!IsBaseVisible)
                    return MultiLang.TR.Translate("AV4bVQ-234", "Select");
                else
                    return MultiLang.TR.Translate("AzOYYw-1894", "Change");
            }
        }
        /// <summary>
        /// Имя базы
        /// </summary>
        public string SelectedBaseName
        {
            get
            {
                string strConnStr = oneCContext.GetSelectedBase()?.Path;
                // If parsing the path yields a database name, that name is shown; a path with no
                // database part is shown as manually configured; no path at all gives "not
                // selected".
                OneCBase.GetServerAndDataBase(strConnStr, out string server, out string db);

                if (!string.IsNullOrEmpty(db))
                    return db;
                else if (!string.IsNullOrEmpty(strConnStr))
                    return MultiLang.TR.Translate("AzOojg-1898", "Configured manually");
                else
                    return MultiLang.TR.Translate("AzOYlg-1895", "not selected");
            }
        }

        /// <summary>
        /// Версия 1С
        /// </summary>
        public string SelectedBaseVersion
        {
            get
            {
                var Version = oneCContext.GetSelectedBase()?.OneCVersion;

                if (!string.IsNullOrEmpty(Version))
                    return Version;
                else
                    return MultiLang.TR.Translate("AzOYlg-1895", "not selected");
            }
        }
        /// <summary>
        /// Путь к серверу
        /// </summary>
        public string SelectedBasePath
        {
            get
            {
                var strConnStr = oneCContext.GetSelectedBase()?.Path;

                if (!string.IsNullOrEmpty(strConnStr))
                    return strConnStr;
                else
                    return MultiLang.TR.Translate("AzOYlg-1895", "not selected");
            }
        }
        public Brush SelectedBaseColor
        {
            get
            {
                // Unlike the other properties, the colour depends on Name rather than Path: black
                // when a name exists, red otherwise.
                if (!string.IsNullOrEmpty(oneCContext?.GetSelectedBase()?.Name))
                    return Brushes.Black;
                else
                    return Brushes.Red;
            }
        }
        /// <summary>
        /// Окно для выбора базы 1С
        /// </summary>
        /// <param name="parent"></param>
        public Select1CAutoOrManual(Window parent)
        {
            this.parent = new WeakReference<Window>(parent);

            InitializeComponent();
            // The page starts in automatic mode.
            IsAutoSetup = true;
            OnPropertyChanged("");
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {

            base.OnLoaded(sender, e);

            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

            // The context is captured only when it arrives as DataContext; DataContext is then
            // replaced by the page so XAML bindings target these properties.
            if (this.DataContext is OneCContext)
            {
                oneCContext = (OneCContext)this.DataContext;
                DataContext = this;
            }
        }

        /// <summary>
        /// Кнопка "выбрать/изменить" - открывает форму выбора базы 1С
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectBase_Click(object sender, RoutedEventArgs e)
        {
            SelectOneCBaseForm form = new SelectOneCBaseForm();
            // Copies the hosting window's merged dictionaries so the dialog gets the same styles
            // and resources.
            foreach (var dict in Window.GetWindow(this).Resources.MergedDictionaries)
            {
                form.Resources.MergedDictionaries.Add(dict);
            }
            form.Owner = Application.Current.MainWindow;

            var oldOneCBase = oneCContext.GetSelectedBase();
            // Preselects the current base in the dialog.
            form.SelectedBase = oldOneCBase;

            var res = form.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true commits the new base, so a
            // cancelled or closed dialog leaves the context unchanged.
            if (res.HasValue && res.Value)
            {
                var newOneCBase = form.SelectedBase;
                oneCContext.SetSelectedBase(newOneCBase);
                OnPropertyChanged("IsAutoSetup");
                OnPropertyChanged("");
            }
        }

        private void Web_Click(object sender, RoutedEventArgs e)
        {
            App.OpenPage("https://www.vendor.example/support/231278/", "");
        }

        /// <summary>
        /// Кнопка "Далее" - проверка, выбрана ли база, через которую подключаемся к 1С
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A false bool parameter always allows the command, skipping the base check.
            if (e.Parameter != null && e.Parameter is bool && (bool)e.Parameter == false)
            {
                e.CanExecute = true;
                e.Handled = true;
                return;
            }
            // In automatic mode "Next" stays disabled while Connection1CString is empty; in manual
            // mode it is always enabled.
            if ((string.IsNullOrEmpty(oneCContext.Connection1CString)) && (IsManualSetup == false))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Кнопка "Далее" - сохранение сведений о базе и переход на следующую страницу
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            App.Instance.SaveSettings(App.AppSettings);
            App.Refresh(true);

            // The true parameter is routed to the parent element; Close_CanExecute does not treat
            // it like false, so the connection check still applies to it.
            ApplicationCommands.Close.Execute(true, Parent as IInputElement);
        }

        /// <summary>
        /// Следующая страница - в режиме ручной настройки это ручное подключение, в режиме авто-настройки - выбор пользователя 1С
        /// </summary>
        /// <returns></returns>
        public FrameworkElement GetNextPage()
        {
            Window parentWin = null;
            // If the window has been collected, parentWin stays null and the online page receives
            // null.
            if (parent != null)
                parent.TryGetTarget(out parentWin);

            FrameworkElement nextPage;

            if (IsManualSetup)
            {
                nextPage = new OneCManualConnectionInfo();
            }
            else
            {
                nextPage = new OnlineSelectForm(parentWin);
            }

            // Either page gets the same context, so the base chosen here carries forward.
            nextPage.DataContext = oneCContext;

            return nextPage;
        }
    }
}
