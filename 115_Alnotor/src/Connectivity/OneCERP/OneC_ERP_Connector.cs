/*
 * Holds the settings of a 1C ERP web service connector: service URL, user name, password, timeout
 * and timeout behaviour, plus the Id and Enabled flags. Each property just stores its value. The
 * IConnector members return an empty string, null, false or true, or do nothing, so this class
 * describes a connection without making one.
 */
using System.Runtime.InteropServices;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Alnotor.Connectivity.OneCERP
{
    /// <summary>
    /// Коннектор к сервисам 1С через WebService
    /// </summary>
    [ComVisible(false), DisplayTypeName("1C ЕРП")]
    public class OneC_ERP_Connector : IConnector
    {
        private string id;
        /// <summary>
        /// Идентификатор
        /// </summary>
        [Description("Идентификатор.")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// The service address is stored as given, with no format check; it is null until set.
        /// </summary>
        private string _url;
        /// <summary>
        /// Адрес службы
        /// </summary>
        [Description("Адрес службы.")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        private string _userName;
        /// <summary>
        /// Имя пользователя
        /// </summary>
        [Description("Имя пользователя.")]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// The password is a plain string property with no converter attribute, so the grid shows
        /// it like any other text.
        /// </summary>
        private string _userPass;
        /// <summary>
        /// Пароль пользователя
        /// </summary>
        [Description("Пароль пользователя.")]
        public string UserPass
        {
            get { return _userPass; }
            set { _userPass = value; }
        }

        /// <summary>
        /// Explicitly false, which is also a bool's default. Browsable(false) hides it from the
        /// grid.
        /// </summary>
        private bool enabled = false;
        /// <summary>
        /// Включен
        /// </summary>
        [Browsable(false)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// 0 is the default and, per the Description, means no timeout. The value is in
        /// milliseconds.
        /// </summary>
        private int timeout = 0;
        [Description("Тайм-аут в миллисекундах, 0 - тайм-аут не используется")]
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// ThrowException is the default. The type is fully qualified because the property below
        /// shares the enum's name.
        /// </summary>
        private TimeoutBehavaior timeoutBehavaior = Alnotor.Connectivity.TimeoutBehavaior.ThrowException;

        [TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
        [Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public TimeoutBehavaior TimeoutBehavaior
        {
            get { return timeoutBehavaior; }
            set { timeoutBehavaior = value; }
        }

        #region IConnector Members

        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            // Every action gets an empty tree label.
            return "";
        }

        public System.Type GetResultType(InvokeMethodAction action)
        {
            // No result type is reported for any action.
            return null;
        }

        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
        void IConnectivityBase.Initialize() { }
        bool IConnectivityBase.Initialized { get { return true; } }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }

        #endregion
    }
}
