/*
 * Configures the exchange-via-Internet connector and answers the setup wizard's calls against a
 * cloud service. Besides the settings (server address, upload part size, event handler names and
 * timeout), the only state shared between calls is the cached CloudService. Each InvokeMethod call
 * reads the URL from its first argument and keeps the cached service while that URL matches;
 * otherwise it replaces the service with one holding a newly generated key, then dispatches on the
 * method name. Initialized stays false until IConnectivityBase.Initialize sets it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using Alnotor.Connectivity.MedusaCloud;
using Alnotor.Connectivity.MedusaCloud.Cloud.Model;
using Alnotor.Connectivity.MedusaCloud.Security;
using MultiLang;

namespace Alnotor.Connectivity.CloudLite
{
    [SingleModuleAttribute]
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL-GQ-674", "Exchange via the Internet")]
    public class CloudLiteConnector : IConnector, IConnectivityBase, IEventsProcessor
    {
        /// <summary>
        /// Static and shared by every instance; Id returns it, so all CloudLiteConnector objects
        /// report this same id, and Id has no setter.
        /// </summary>
        static public readonly string connectorId = "InternetExchangeConnector";

        [Browsable(false)]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        private bool _enabled = false;

        [ml_Description("BLL-Dw-671", "ID.")]
        public string Id => connectorId;

        /// <summary>
        /// It starts false, and in this class only IConnectivityBase.Initialize sets it to true.
        /// </summary>
        [Browsable(false)]
        public bool Initialized { get; protected set; }

        [ml_DisplayName("BLL-Eg-672", "Server address")]
        [ml_Category("BLL-Fw-673", "Exchange Parameters")]
        public string ConnectionUrl { get; set; } = "https://cloud-exchange.example";

        /// <summary>
        /// 100 * 1024 * 1024 = 104,857,600. The product is computed as an int, well below
        /// int.MaxValue, before it widens to long.
        /// </summary>
        public long UploadPartSize { get; set; } = 100 * 1024 * 1024;

        [Browsable(false)]
        [ml_Category("BLL-Cg-669", "Event Handlers")]
        [ml_DisplayName("BLL9DA-594", "Document added")]
        [EventHandlerProperty(EventType.DocumentAdded, true)]
        public string DocumentAddedHandler { get; set; }

        [Browsable(false)]
        [ml_Category("BLL-Cg-669", "Event Handlers")]
        [ml_DisplayName("BLL-Cw-670", "New external document found")]
        [EventHandlerProperty(EventType.ListDocuments, true)]
        public string NewExternalDocumentListHandler { get; set; }

        [Browsable(false)]
        [ml_Category("BLL-Cg-669", "Event Handlers")]
        [ml_DisplayName("BLL-CA-668", "The inventory has been unloaded")]
        [EventHandlerProperty(EventType.ProductsUploaded, true)]
        public string ProductsUploadedHandler { get; set; }

        [Browsable(false)]
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        int _timeout = 0;

        [Browsable(false)]
        public bool IsSelfTimeoutBehavior
        {
            get { return true; }
        }

        [Browsable(false)]
        public bool IsSupportDeviceInfoInArgs
        {
            get { return false; }
        }

        [Browsable(false)]
        public TimeoutBehavaior TimeoutBehavaior { get; set; }

        public string GetDisplayTextForAction(Warehouse.InvokeMethodAction action)
        {
            return "";
        }

        public Type GetResultType(Warehouse.InvokeMethodAction action)
        {
            return null;
        }

        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start.
        void IConnectivityBase.Initialize() { Initialized = true; }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }

        /// <summary>
        /// The cloud service at the URL of the last call (003's client); the connection check registers the server
        /// with it, and its tokens and key serve the later calls.
        /// </summary>
        private CloudService cloud;

        /// <summary>
        /// The methods the setup wizard calls by "InternetExchangeConnector:method" (its MSCloudLiteConnectorHelper),
        /// each with one InvokeArgs; another name answers nothing.
        /// </summary>
        object IConnector.InvokeMethod(string methodName, object[] args)
        {
            // For every method name, args must hold an InvokeArgs at index 0; an empty array or
            // another type throws here before any cloud call.
            var invokeArgs = (Warehouse.InvokeArgs)args[0];
            string url = invokeArgs.GetString("URL");
            // A different URL gets a new CloudService with a key from
            // SecurityHelper.ECCGenKey(256) and without the old instance's tokens. Going back to
            // an earlier URL also builds a fresh instance, because only one is cached.
            if (cloud == null || cloud.Url != url)
                cloud = new CloudService { Url = url, PrivateKey = SecurityHelper.ECCGenKey(256) };
            switch (methodName)
            {
                case "ПроверитьСоединение":
                    // The reply is token@publicKey: the token and key the devices get in the registration barcode.
                    ServerInfo server = cloud.RegisterServer(new ServerRegInfo { DeviceId = global::System.Environment.MachineName });
                    // A repeated check registers again and overwrites both tokens, while the
                    // private key stays the one generated for this URL.
                    cloud.Token = server.ClientToken;
                    cloud.ServerToken = server.ServerToken;
                    return cloud.Token + "@" + SecurityHelper.ExportPublic(cloud.PrivateKey);
                case "ПолучитьШтрихкодРегистрации":
                    return cloud.GetRegisterData(invokeArgs.GetString("DataId"));
                case "УстановитьШтрихкодРегистрации":
                    cloud.SetRegisterData(invokeArgs.GetString("DataId"), invokeArgs.GetString("BarcodeRegisterData"));
                    // The register, unregister and barcode cases return true once the cloud call
                    // comes back. An exception from that call is not caught here and reaches the
                    // caller.
                    return true;
                case "ОчиститьШтрихкодРегистрации":
                    cloud.ClearRegisterData(invokeArgs.GetString("DataId"));
                    return true;
                case "УдалитьУстройство":
                    cloud.UnRegisterClient(invokeArgs.GetString("DeviceId"));
                    return true;
                case "ЗарегистрироватьУстройство":
                    cloud.RegisterClient(invokeArgs.GetString("DeviceId"));
                    return true;
                // Two devices, A waiting and B not, give "A@1|B@0"; an empty device list gives an
                // empty string.
                case "СписокУстройство":
                    // id@1 for a device waiting for registration, joined by '|'.
                    return string.Join("|", cloud.GetNewDeviceList().Select(d => d.DeviceId + "@" + (d.IsNew ? "1" : "0")));
            }
            return null;
        }
    }
}
