/*
 * Creates connections to remote plugin services, building on PluginManagerBase. Each public Create
 * method can first remove and stop a service already started for its intent. Next, except for the
 * barcode scanner, it installs the plugin package from the update server when FindPlugins finds
 * nothing for that intent. Last, it asks GetRemoteService for a connection. The overrides give
 * every new connection a 5000 invoker timeout and block on TimeoutHelper.Wait15sec until it
 * reports connected. Every Create method catches any exception, logs it under its own name and
 * returns null, so callers must check the result for null.
 */
using Alnotor.CompactForms;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.Compact;
using System;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnotor.Pinpad.Ingenico;

namespace Alnotor.Warehouse.Compact.Plugins
{
    public class PluginInteropFactory : PluginManagerBase<PluginInteropConnection>
    {
        public const string UNIVERSAL_REMOTE_BARCODE_SCANNER_PLUGIN_NAME = "com.alnotor.ZalvaVik.RemoteUniversalService";
        public const string UNIVERSAL_REMOTE_BARCODE_SCANNER_INTENT_NAME = "com.alnotor.intent.universalBarcodeDevicePlugin";
        /// <summary>
        /// Built from CheckUpdate.PATH_SERVER_ROOT when the factory is constructed. The last path
        /// segment also becomes the file name for the download, through GetFileName.
        /// </summary>
        private readonly string GENERAL_INTEGRATIONS_DOWNLOAD_PATH = CheckUpdate.PATH_SERVER_ROOT + "/downloads/plugins/com.alnotor.android.ZalvaVik.v3.GeneralIntegrations.apk";
        private readonly string CASH_REGISTER_SHTRIH_DOWNLOAD_PATH = CheckUpdate.PATH_SERVER_ROOT + "/downloads/plugins/com.alnotor.android.ZalvaVik.v3.ShtrihCashRegister.apk";
        private readonly string CASH_REGISTER_ORANGEDATA_DOWNLOAD_PATH = CheckUpdate.PATH_SERVER_ROOT + "/downloads/plugins/com.alnotor.android.ZalvaVik.v3.OrangeDataCashRegister.apk";
        private readonly string CASH_REGISTER_IXVENOR9000_DOWNLOAD_PATH = CheckUpdate.PATH_SERVER_ROOT + "/downloads/plugins/com.alnotor.android.ZalvaVik.v3.Ixvenor9000.apk";
        private const string GENERAL_INTEGRATIONS_PLUGIN_NAME = "com.alnotor.ZalvaVik.GeneralIntegrationsRfid";
        private const string GENERAL_INTEGRATIONS_PLUGIN_INTENT_NAME = "com.alnotor.intent.rfidPlugin";
        private const string CASH_REGISTER_PLUGIN_SHTRIH_INTENT_NAME = "com.alnotor.intent.cashRegisterPluginShtrihIntentName";
        private const string CASH_REGISTER_PLUGIN_ORANGEDATA_INTENT_NAME = "com.alnotor.intent.cashRegisterPluginOrangeDataIntentName";
        private const string CASH_REGISTER_PLUGIN_IXVENOR9000_INTENT_NAME = "com.alnotor.intent.cashRegisterPluginIxvenorIntent";

        /// <summary>
        /// This is the only Create method with no download step, so the scanner plugin has to be
        /// installed already.
        /// </summary>
        public PluginInteropConnection CreateUniversalRemoteBarcodeScannerService(bool stopStarted)
        {
            try
            {
                if (stopStarted)
                {
                    // When stopStarted is true, the service for this intent is removed and stopped
                    // before a connection is requested.
                    RemoveService(UNIVERSAL_REMOTE_BARCODE_SCANNER_INTENT_NAME);
                    StopService(UNIVERSAL_REMOTE_BARCODE_SCANNER_INTENT_NAME);
                }

                return GetRemoteService(UNIVERSAL_REMOTE_BARCODE_SCANNER_PLUGIN_NAME, UNIVERSAL_REMOTE_BARCODE_SCANNER_INTENT_NAME);
            }
            catch (Exception exc)
            {
                Log.Write("CreateUniversalRemoteBarcodeScannerService", exc);
                return null;
            }
        }

        public PluginInteropConnection CreateGeneralIntegrationsRfid(bool stopStarted)
        {
            try
            {
                if (stopStarted)
                {
                    RemoveService(GENERAL_INTEGRATIONS_PLUGIN_INTENT_NAME);
                    StopService(GENERAL_INTEGRATIONS_PLUGIN_INTENT_NAME);
                }

                // Installing comes before GetRemoteService so the plugin is present when the
                // connection is requested. The step is skipped when FindPlugins already finds the
                // intent.
                DownloadAndInstallIfNeeded2(GENERAL_INTEGRATIONS_PLUGIN_INTENT_NAME, GENERAL_INTEGRATIONS_DOWNLOAD_PATH);

                return GetRemoteService(GENERAL_INTEGRATIONS_PLUGIN_NAME, GENERAL_INTEGRATIONS_PLUGIN_INTENT_NAME);
            }
            catch (Exception exc)
            {
                Log.Write("CreateGeneralIntegrationsRfid", exc);
                return null;
            }
        }

        public PluginInteropConnection CreateShtrih(bool stopStarted)
        {
            try
            {
                if (stopStarted)
                {
                    RemoveService(CASH_REGISTER_PLUGIN_SHTRIH_INTENT_NAME);
                    StopService(CASH_REGISTER_PLUGIN_SHTRIH_INTENT_NAME);
                }

                DownloadAndInstallIfNeeded2(CASH_REGISTER_PLUGIN_SHTRIH_INTENT_NAME, CASH_REGISTER_SHTRIH_DOWNLOAD_PATH);

                // Here the intent name is passed as both arguments, while the two methods above
                // pass a separate plugin name first.
                return GetRemoteService(CASH_REGISTER_PLUGIN_SHTRIH_INTENT_NAME, CASH_REGISTER_PLUGIN_SHTRIH_INTENT_NAME);
            }
            catch (Exception exc)
            {
                Log.Write("CreateShtrih", exc);
                return null;
            }
        }

        public PluginInteropConnection CreateOrangeData(bool stopStarted)
        {
            try
            {
                if (stopStarted)
                {
                    RemoveService(CASH_REGISTER_PLUGIN_ORANGEDATA_INTENT_NAME);
                    StopService(CASH_REGISTER_PLUGIN_ORANGEDATA_INTENT_NAME);
                }

                DownloadAndInstallIfNeeded2(CASH_REGISTER_PLUGIN_ORANGEDATA_INTENT_NAME, CASH_REGISTER_ORANGEDATA_DOWNLOAD_PATH);

                // Same order as the other Create methods: optional stop, install if missing, then
                // connect.
                return GetRemoteService(CASH_REGISTER_PLUGIN_ORANGEDATA_INTENT_NAME, CASH_REGISTER_PLUGIN_ORANGEDATA_INTENT_NAME);
            }
            catch (Exception exc)
            {
                Log.Write("CreateOrangeData", exc);
                return null;
            }
        }

        public PluginInteropConnection CreateIxvenor9000(bool stopStarted)
        {
            try
            {
                if (stopStarted)
                {
                    RemoveService(CASH_REGISTER_PLUGIN_IXVENOR9000_INTENT_NAME);
                    StopService(CASH_REGISTER_PLUGIN_IXVENOR9000_INTENT_NAME);
                }

                DownloadAndInstallIfNeeded2(CASH_REGISTER_PLUGIN_IXVENOR9000_INTENT_NAME, CASH_REGISTER_IXVENOR9000_DOWNLOAD_PATH);

                // A failure in any of the three steps is caught below and turns into a null
                // result.
                return GetRemoteService(CASH_REGISTER_PLUGIN_IXVENOR9000_INTENT_NAME, CASH_REGISTER_PLUGIN_IXVENOR9000_INTENT_NAME);
            }
            catch (Exception exc)
            {
                Log.Write("CreateIxvenor9000", exc);
                return null;
            }
        }

        protected override PluginInteropConnection CreatePluginConnection()
        {
            // The 5000 value takes effect when the connection's Invoker is first read.
            return new PluginInteropConnection() { InvokerTimeout = 5000 };
        }

        protected override void OnReturnCreatePluginConnection(PluginInteropConnection pluginConnection)
        {
            // Waits for IsConnected to become true, which happens once OnServiceConnected has
            // stored a binder.
            TimeoutHelper.Wait15sec(() => pluginConnection.IsConnected, null);
        }
        
        private string GetFileName(string uri)
        {
            // Keeps the text after the last '/', e.g. ".../plugins/Ixvenor9000.apk" gives
            // "Ixvenor9000.apk"; a trailing '/' gives an empty name.
            string[] arrUri = uri.Split('/');
            return arrUri[arrUri.Length - 1];
        }

        private void DownloadAndInstallIfNeeded(string intentName, string downloadPath)
        {
            if (FindPlugins(intentName))
                return;

            // Same check as DownloadAndInstallIfNeeded2, but deploys through DeployPluginFromUrl
            // with extra arguments.
            AndroidOps.DeployPluginFromUrl(FormStack.OwnerForm, downloadPath, GetFileName(downloadPath), null, null, true);
        }

        private void DownloadAndInstallIfNeeded2(string intentName, string downloadPath)
        {
            // When FindPlugins reports the intent as already present, nothing is downloaded.
            if (FindPlugins(intentName))
                return;

            // Passes the full URL and its last segment, for example
            // "com.alnotor.android.ZalvaVik.v3.Ixvenor9000.apk", with FormStack.OwnerForm as the
            // owner form.
            AndroidOps.DeployFromUrl2(FormStack.OwnerForm, downloadPath, GetFileName(downloadPath));
        }
    }
}
