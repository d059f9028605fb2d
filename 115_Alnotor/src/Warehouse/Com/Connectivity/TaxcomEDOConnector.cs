using Alnotor.Connectivity;
using System;
using System.ComponentModel;

namespace Alnotor.Warehouse.Com.Connectivity
{
    /// <summary>
    /// Exposes connection settings as properties that read and write their backing fields directly,
    /// with no validation; the interface members below return fixed values and read none of these
    /// settings.
    /// </summary>
    public class TaxcomEDOConnector : IConnector
    {
        #region private instances
        private bool _isInitialized = false;
        // Общие
        private string _vendorId = "YOUR_VENDOR_ID";
        private string _edoId = "YOUR_EDO_ID";
        private string _certPath = @"c:\temp\certificate.cer";
        private string _serviceUrl = @"https://api-invoice.taxcom.ru/v1.3/";

        /// <summary>
        /// Zero means no time-out, as the Timeout description says; any value is stored as given,
        /// so a negative number is not rejected here.
        /// </summary>
        private int timeout = 0;
        /// <summary>
        /// TimeoutBehavaior reads and writes this field, which starts as ThrowException.
        /// </summary>
        private TimeoutBehavaior timeoutBehavaior = TimeoutBehavaior.ThrowException;

        #endregion

        /// <summary>
        /// The Description attribute supplies the text a property grid shows for this property.
        /// </summary>
        [Description("Идентификатор.")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private string id;

        public string VendorId
        {
            get
            {
                return _vendorId;
            }

            set
            {
                _vendorId = value;
            }
        }

        public string EDOId
        {
            get
            {
                return _edoId;
            }

            set
            {
                _edoId = value;
            }
        }

        public string CertPath
        {
            get
            {
                return _certPath;
            }

            set
            {
                _certPath = value;
            }
        }

        public string ServiceUrl
        {
            get
            {
                return _serviceUrl;
            }

            set
            {
                _serviceUrl = value;
            }
        }

        /// <summary>
        /// Browsable(false) hides Enabled from a property grid, while code can still read and set
        /// it.
        /// </summary>
        [Browsable(false)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        private bool enabled;

        [Description("Тайм-аут в миллисекундах, 0 - тайм-аут не используется")]
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        /// <summary>
        /// The editor and converter are named by assembly-qualified type-name strings, which the
        /// designer resolves at design time rather than at compile time.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
        public TimeoutBehavaior TimeoutBehavaior
        {
            get { return this.timeoutBehavaior; }
            set { this.timeoutBehavaior = value; }
        }

        /// <summary>
        /// Returns an empty string for every action, so no action gets a display text from this
        /// connector.
        /// </summary>
        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            return "";
        }

        /// <summary>
        /// Returns null for every action, so callers receive null rather than a result type.
        /// </summary>
        public Type GetResultType(InvokeMethodAction action)
        {
            return null;
        }

        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
        void IConnectivityBase.Initialize() { }
        /// <summary>
        /// Reports true whether or not Initialize has been called.
        /// </summary>
        bool IConnectivityBase.Initialized { get { return true; } }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
        /// <summary>
        /// Both flags are false: arguments carry no device info, and the connector does not claim
        /// its own time-out handling.
        /// </summary>
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }
    }
}
