using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Connectivity.CloudLite
{
    /// <summary>
    /// Settings for exchange through an internet server; the Id is fixed.
    /// </summary>
    [SingleModuleAttribute]
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL-GQ-674", "Exchange via the Internet")]
    public class CloudLiteConnector : IConnector, IConnectivityBase, IEventsProcessor
    {
        /// <summary>
        /// Shared fixed Id; assigning an Id is not possible, so every instance reports this value.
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

        [Browsable(false)]
        public bool Initialized { get; protected set; }

        [ml_DisplayName("BLL-Eg-672", "Server address")]
        [ml_Category("BLL-Fw-673", "Exchange Parameters")]
        public string ConnectionUrl { get; set; } = "https://cloud-exchange.example";

        /// <summary>
        /// 100 * 1024 * 1024 = 104857600 bytes, i.e. 100 MB per upload part.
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
        [EventHandlerProperty(EventType.AllEvents, true)]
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

        /// <summary>
        /// Zero by default.
        /// </summary>
        int _timeout = 0;

        [Browsable(false)]
        public bool IsSelfTimeoutBehavior
        {
            // Always true: the connector handles its own timeouts.
            get { return true; }
        }

        [Browsable(false)]
        public bool IsSupportDeviceInfoInArgs
        {
            // Always false: device info is not added to call arguments.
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

        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
        void IConnectivityBase.Initialize() { Initialized = true; }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
    }
}
