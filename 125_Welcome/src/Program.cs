/*
 * Finds the registered app instance this launcher belongs to and opens the form that matches its
 * app id. Main first parses the command line into ArgumentsAppInstanceId. SearchAppInstance then
 * reads that id and falls back to the startup folder. The result is stored in Instance, which
 * BaseDirectory reads afterwards.
 */
using System;
using System.Windows.Forms;
using Alnotor.Infrastructure;

namespace Welcome
{
    static class Program
    {
        
        public static AppInstance Instance { get; set; }
        
        /// <summary>
        /// Returns null on any exception as well as when nothing matches, so Main handles a failed
        /// lookup the same way as a missing instance.
        /// </summary>
        private static AppInstance SearchAppInstance()
        {
            try
            {
                AppsManager mgr = new AppsManager();
                AppInstanceCollection coll = mgr.GetAppInstances(true);

                // An id that matches no instance is not an error; the search falls through to the
                // folder lookup.
                if (!String.IsNullOrEmpty(ArgumentsAppInstanceId))
                {
                    AppInstance appI = coll.FindById(ArgumentsAppInstanceId);
                    if (null != appI) 
                        return appI;
                }

                return mgr.GetAppInstances(true).FindByFolder(Application.StartupPath, true);
            }
            catch { return null; }
        }

        public static string BaseDirectory
        {
            get
            {
                // Uses the startup path while Instance is still null, such as before Main assigns
                // it.
                if (Instance != null)
                    return Instance.Folder;

                return Application.StartupPath;
            }
        }

        public static string ArgumentsAppInstanceId { get;  set; }

        [STAThread]
        static void Main(string [] args)
        {
            // parse arguments
            for (int i = 0; i < args.Length; i++)
            {
                if (string.IsNullOrEmpty(args[i]))
                    continue;

                // The match ignores case, and only the first "/id" counts because the loop breaks
                // after it; a trailing "/id" with no value leaves the id unset.
                if (args[i].ToLower() == @"/id")
                {
                    if (i == args.Length - 1)
                        break;

                    // Strips surrounding spaces and single or double quotes, so an argument of
                    // "abc" in quotes becomes abc.
                    ArgumentsAppInstanceId = args[i + 1].Trim('\x20', '"', '\'');
                    
                    break;
                }
            }

            Instance = SearchAppInstance();
        
            if (Instance == null)
            {
                MessageBox.Show(String.Format(@"Не удалось найти зарегистрированную базу ZalvaVik в папке '{0}' и её родительских папках.", Application.StartupPath), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The Prof id gets MainFormProf and the other two ids share MainForm; any other id
            // only shows the incompatibility error, and Main ends.
            if (Instance.AppId == Apps.Driver1CWiFiProf.Id)
                Application.Run(new MainFormProf());
            else if (Instance.AppId == Apps.Driver1CWiFi.Id || Instance.AppId == Apps.Driver1C.Id)
                Application.Run(new MainForm());
            else
                MessageBox.Show(String.Format("База \"{0}\" ({1})  несовместима с этим приложением. Оно подходит только для \"{2}\",\"{3}\" и \"{4}\". ", Instance.Name, Instance.GetAppDescription().AppName, Apps.Driver1C.Name, Apps.Driver1CWiFi.Name, Apps.Driver1CWiFiProf.Name), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
