/*
 * Starts the WPF application and provides static startup services for it. Main sets the Russian UI
 * culture, records the first command-line argument as InitialFile, then runs an App whose startup
 * window is MainWindow.xaml. Exceptions are routed to a shared handler that logs them (when the
 * log is ready) and shows an ExceptionWindow. StartupInitialize prepares the log and the template
 * folders, and Labels rescans the template folder tree on each read. The nested Enumerable and
 * Enumerator classes interleave two sequences into one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Alnotor.Excel;
using Alnotor.Reporting;
using Alnotor.StockTaking.Properties;
using Alnotor.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using Xceed.Wpf.Controls;

namespace Alnotor.StockTaking
{
    /// <summary>
    /// Класс приложения WPF
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// Возвращает название сборки приложения.
        /// </summary>
        public static string AssemblyName
        {
            get
            {
                // Computed on the first read from the module file name with ".exe" removed, then
                // cached in assemblyName.
                if (assemblyName.IsEmptyOrNull())
                    assemblyName = typeof(App).Module.Name.Replace(".exe", "");
                return assemblyName;
            }
        }

        static string assemblyName = "";
        public static string DocumentXamlTemplatesFolder = "";

        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                // Set before any window is created, so resources and UI text for the whole run
                // resolve with the ru-RU culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");

                Licenser.LicenseKey = "XXXXX-XXXXX-XXXXX-XXXX";

                // Only the first argument is used, with surrounding double quotes trimmed off.
                if (args != null && args.Length > 0)
                    InitialFile = args[0].Trim(new char[] { '"' });

                App app = new App() { StartupUri = new Uri("MainWindow.xaml", UriKind.Relative) };
                // Subscribed before Run, so exceptions raised on the dispatcher while the main
                // window loads also reach the handler.
                app.DispatcherUnhandledException += app_DispatcherUnhandledException;
                app.Run();
            }
            catch (Exception exc)
            {
                // A failure before StartupInitialize has set up the log is only shown in the
                // window, not written.
                if(Log.IsInitialized)
                    Log.Write("Старт программы", exc);

                ExceptionWindow errorWindow = new ExceptionWindow(exc);
                errorWindow.ShowDialog();
            }
        }

        public static string InitialFile { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            // A class handler applies to every TextBox in the application, so each one selects all
            // of its text when it gets focus.
            EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus));

            base.OnStartup(e);
        }

        /// <summary>
        /// Logs and shows the error, then marks it handled so WPF does not end the process. The run
        /// continues only if the main window exists.
        /// </summary>
        static void app_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (Log.IsInitialized)
                Log.Write("Необработанная ошибка", e.Exception);

            ExceptionWindow errorWindow = new ExceptionWindow(e.Exception);
            errorWindow.ShowDialog();

            // With no main window there is nothing to return to: the splash is closed at once, a
            // message is shown and the application shuts down.
            if (StockTaking.MainWindow.Window == null)
            {
                if (splashScreen != null)
                    splashScreen.Close(TimeSpan.Zero);
                MessageBox.Show("Произошла непредсказуемая ошибка приложения - пожалуйста, запустите программу еще раз, возможно это решит проблему.", e.GetType().FullName, MessageBoxButton.OK, MessageBoxImage.Hand);
                Application.Current.Shutdown();
            }

            // Clears any busy cursor left by the interrupted operation.
            Mouse.OverrideCursor = null;
            e.Handled = true;
        }

        void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        static SplashScreen splashScreen;

        /// <summary>
        /// Fades the splash out over 2000 ms and clears the field, so later calls do nothing. If
        /// closing throws, the field is still cleared and the error is ignored.
        /// </summary>
        public static void CloseSplash()
        {
            try
            {
                if (splashScreen != null)
                {
                    splashScreen.Close(TimeSpan.FromMilliseconds(2000));
                    splashScreen = null;
                }
            }
            catch
            {
                splashScreen = null;
            }
        }

        static string initialCatalog = "";

        public static string InitialCatalog
        {
            get { return initialCatalog; }
        }


        /// <summary>
        /// Must run before the log is used. It creates the per-user Excel templates folder,
        /// ignoring any failure to create it. It then points the Excel and report template lookups
        /// at their folders. It always returns true.
        /// </summary>
        public static bool StartupInitialize()
        {
            Log.Initialize(Path.Combine(
              Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
              @"Alnotor\Logs\LabelsPrinting.log"),
              false);


            String DataFolder = Path.Combine(
              Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
              @"StockTaking\ExcelTemplates");
            try
            {
                if (!Directory.Exists(DataFolder))
                    Directory.CreateDirectory(DataFolder);
            }
            catch { }

            ExcelOperations.UserTemplatesPath = DataFolder;
            FlowDocumentReportTemplateDescriptor.UserDefinedTemplateFolder = GetTemplatesDataFolder();

            return true;
        }



        static List<FlowDocumentReportTemplateDescriptor> templateDescriptors = null;

        /// <summary>
        /// Shown only while the ShowNews setting is true; the flag is cleared and saved after the
        /// dialog closes, so the news appears once.
        /// </summary>
        public static void ShowNews()
        {
            if (Settings.Default.ShowNews)
            {
                var o = new NewsWindow();
                o.ShowDialog();
                Settings.Default.ShowNews = false;
                Settings.Default.Save();
            }
        }

        public static void SaveInterfaceSettings()
        {
        }

        public static void LoadInterfaceSettings()
        {
        }

        /// <summary>
        /// Rescans the disk on every read, so each access returns a fresh list.
        /// </summary>
        public static List<FlowDocumentReportTemplateDescriptor> Labels
        {
            get
            {
                return ScanForTemplates("");
            }
        }

        /// <summary>
        /// Walks the tree recursively, subfolders first and then the *.xaml files of the current
        /// folder. An empty or relative path falls back to the templates data folder. Files whose
        /// descriptor constructor throws are skipped. Each call overwrites templateDescriptors, and
        /// the outermost call assigns last, so the field ends up holding the full list.
        /// </summary>
        private static List<FlowDocumentReportTemplateDescriptor> ScanForTemplates(string p)
        {
            var descriptors = new List<FlowDocumentReportTemplateDescriptor>();

            string templatesFolder = p;
            if (string.IsNullOrEmpty(templatesFolder) || !Path.IsPathRooted(templatesFolder))
                templatesFolder = GetTemplatesDataFolder();

            foreach (var dir in Directory.GetDirectories(templatesFolder))
                descriptors.AddRange(ScanForTemplates(dir));
            foreach (var file in Directory.GetFiles(templatesFolder, "*.xaml"))
                try
                {
                    descriptors.Add(new FlowDocumentReportTemplateDescriptor(file));
                }
                catch { }

            templateDescriptors = descriptors;
            return templateDescriptors;
        }

        public static string GetAppDataFolder()
        {
            string appFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\LabelsPrinting");
            if (!Directory.Exists(appFolder)) Directory.CreateDirectory(appFolder);
            return appFolder;
        }

        public static string GetDemoFilesFolder()
        {
            return Path.Combine(GetAppDataFolder(), "Xls");
        }

        private static string OverridenTemplatesBaseFolder { get; set; }

        /// <summary>
        /// Uses the override folder when one is set, otherwise DocumentXamlTemplates under the
        /// application data folder, and creates the folder if it is missing.
        /// </summary>
        public static string GetTemplatesDataFolder()
        {
            string templatesFolder = "";
            if (!String.IsNullOrEmpty(OverridenTemplatesBaseFolder))
                templatesFolder = OverridenTemplatesBaseFolder;
            else
                templatesFolder = Path.Combine(GetAppDataFolder(), "DocumentXamlTemplates");
            if (!Directory.Exists(templatesFolder)) Directory.CreateDirectory(templatesFolder);

            return templatesFolder;
        }

        /// <summary>
        /// Pairs a persistent and a local sequence; each enumeration gets a new merging enumerator
        /// over fresh enumerators of both.
        /// </summary>
        private class Enumerable<T> : IEnumerable<T>
        {
            private IEnumerable<T> persistent;
            private IEnumerable<T> local;

            public Enumerable(IEnumerable<T> persistent, IEnumerable<T> local)
            {
                this.persistent = persistent;
                this.local = local;
            }

            public IEnumerator<T> GetEnumerator()
            {
                return new Enumerator<T>(persistent.GetEnumerator(), local.GetEnumerator());
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// Keeps the pending head item of each source, with flags for whether each source is
        /// exhausted and which source supplied the last item.
        /// </summary>
        private class Enumerator<T> : IEnumerator<T>
        {
            private IEnumerator<T> persistent;
            private IEnumerator<T> local;
            private bool initialized;
            private T current;
            private T persistentCurrent;
            private T localCurrent;
            private bool persistentHasValue;
            private bool localHasValue;
            private bool persistentDepleted;
            private bool localDepleted;
            private bool lastCurrentWasFromLocal;

            public Enumerator(IEnumerator<T> persistent, IEnumerator<T> local)
            {
                this.persistent = persistent;
                this.local = local;
            }

            public T Current
            {
                get { return current; }
            }

            object System.Collections.IEnumerator.Current
            {
                get { return current; }
            }

            public void Dispose()
            {
            }

            /// <summary>
            /// The first call advances both sources. Later calls advance only the source that
            /// supplied the previous item. Example: persistent [1,3] and local [2], with Compare
            /// giving Less for (1,2) and Greater for (3,2). The calls yield 1 (persistent), then 2
            /// (local), then 3 (persistent, since local is exhausted), then false.
            /// </summary>
            public bool MoveNext()
            {
                if (persistentDepleted && localDepleted)
                    return false;

                if (!initialized)
                {
                    TryPersistentMoveNext();
                    TryLocalMoveNext();
                    initialized = true;
                }
                else if (lastCurrentWasFromLocal)
                    TryLocalMoveNext();
                else
                    TryPersistentMoveNext();

                // Reached when both sources are exhausted; with no held values, enumeration ends
                // here.
                if (persistentDepleted && localDepleted)
                {
                    if (persistentHasValue)
                        current = persistentCurrent;
                    else if (localHasValue)
                        current = localCurrent;
                    else
                    {
                        current = default(T);
                        return false;
                    }
                }

                if (persistentDepleted)
                {
                    current = localCurrent;
                    lastCurrentWasFromLocal = true;
                }
                else if (localDepleted)
                {
                    current = persistentCurrent;
                    lastCurrentWasFromLocal = false;
                }
                else
                {
                    // On Equal the persistent item goes first, and the local item stays pending
                    // for the next call.
                    ComparisonResult result = Comparison.Compare(persistentCurrent, localCurrent);
                    if (result == ComparisonResult.Equal || result == ComparisonResult.Less)
                    {
                        current = persistentCurrent;
                        lastCurrentWasFromLocal = false;
                    }
                    else if (result == ComparisonResult.Greater)
                    {
                        current = localCurrent;
                        lastCurrentWasFromLocal = true;
                    }
                }

                return true;
            }

            private void TryLocalMoveNext()
            {
                localDepleted = !local.MoveNext();
                localHasValue = !localDepleted;
                if (localHasValue)
                    localCurrent = local.Current;
            }

            private void TryPersistentMoveNext()
            {
                persistentDepleted = !persistent.MoveNext();
                persistentHasValue = !persistentDepleted;
                if (persistentHasValue)
                    persistentCurrent = persistent.Current;
            }

            /// <summary>
            /// Rewinds both sources and clears the flags, so the next MoveNext reads both heads
            /// again.
            /// </summary>
            public void Reset()
            {
                persistent.Reset();
                local.Reset();
                persistentDepleted = false;
                localDepleted = false;
                initialized = false;
            }
        }

    }
}
