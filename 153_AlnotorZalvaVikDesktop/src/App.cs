using System;
using System.Diagnostics;
using System.Windows;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Alnotor.ZalvaVik.Desktop.Products;
using Alnotor.ZalvaVik.Desktop.Products.Cloud;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// The wizard's application state: the database (app instance) it sets up, its settings and the storage
    /// connector to its data server. Written from its callers. Start: ZalvaVik.Desktop.exe /id &lt;database id&gt;
    /// [/cloud] [/update]; /cloud opens the Internet exchange wizard, else the product's start wizard.
    /// </summary>
    public static class App
    {
        public static AppInstance Instance { get; set; }

        public static AppDescription AppDescription
        {
            get { return Instance == null ? null : Instance.GetAppDescription(); }
        }

        public static AppInstanceSettings AppSettings { get; private set; }

        public static StorageConnector Connector { get; set; }

        public static System.Drawing.Icon AppIcon { get; set; }

        public static bool UpdateMode { get; set; }
        public static bool FrontolMode { get; set; }
        public static bool NeedDosTSD { get; set; }

        public static event EventHandler OnRefresh;

        /// <summary>
        /// Reads the settings again; with raise, OnRefresh tells the open windows.
        /// </summary>
        public static void Refresh(bool raise)
        {
            AppSettings = Instance.GetSettings();
            if (raise)
                RaiseOnRefresh();
        }

        public static void RaiseOnRefresh()
        {
            OnRefresh?.Invoke(null, EventArgs.Empty);
        }

        public static void SaveSettings(AppInstanceSettings settings)
        {
            Instance.SaveSettings(settings);
        }

        private static OneCConnectionInfoObject oneCConnectionInfo;

        /// <summary>
        /// The 1C connection of the database, read once; reload reads it again from the settings.
        /// </summary>
        public static OneCConnectionInfoObject GetOneCConnectionInfo(bool reload)
        {
            if (oneCConnectionInfo == null || reload)
                oneCConnectionInfo = new OneCConnectionInfoObject(AppSettings ?? Instance.GetSettings());
            return oneCConnectionInfo;
        }

        public static void OpenPage(string url, string arguments = "")
        {
            Process.Start(new ProcessStartInfo(url, arguments) { UseShellExecute = true });
        }

        [STAThread]
        public static void Main(string[] args)
        {
            string id = null;
            bool cloud = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (string.Equals(args[i], "/id", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                    id = args[i + 1];
                else if (string.Equals(args[i], "/cloud", StringComparison.OrdinalIgnoreCase))
                    cloud = true;
                else if (string.Equals(args[i], "/update", StringComparison.OrdinalIgnoreCase))
                    UpdateMode = true;
            }

            Instance = new AppsManager().GetAppInstances(true).FindById(id);
            if (Instance == null)
            {
                MessageBox.Show(string.Format("ZalvaVik database '{0}' not found", id));
                return;
            }
            Connector = new StorageConnector();
            Connector.SelectCurrentAppWithoutAuth(Instance.Id);
            Refresh(false);

            var application = new Application();
            Window wizard = cloud ? new MSCloudLiteConnectionWizard(AppDescription) : new DefaultSelector().GetWizard(AppDescription);
            application.Run(wizard);
        }
    }
}
