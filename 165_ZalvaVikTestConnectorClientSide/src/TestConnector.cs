using System;
using Alnotor.Connectivity;
using System.ComponentModel;
using Alnotor.Warehouse.Design;

namespace ZalvaVik_TestConnector_ClientSide
{
    /// <summary>
    /// Main class of the connector. This is just a sample, intended for current module test purposes. 
    /// </summary>
    [DisplayTypeName("Мой тестовый коннектор, версия 0.1")]
    public class TestConnector : IConnector
    {
        /// <summary>
        /// Connector identificator. This parameter is used on MoibleSMARTS server side to identify and act with connector instance
        /// </summary>
        [Description("Идентификатор")]
        public string Id
        {
            // Id is backed by a plain field with no validation, so null or duplicate identifiers
            // are stored as given.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// A test parameter - just an example. You can use it for something other.
        /// </summary>
        [Description("Мой строковой параметр №1")]
        public int MyStringParam1 { get; set; }

        /// <summary>
        /// Indicates whether the connector instance is initialized by the host (ZalvaVik). 
        /// The host sets this parameter automatically - just DO NOT change it! 
        /// </summary>
        [Browsable(false)]
        public bool Initialized
        {
            get
            {
                return initialized;
            }
            set
            {
                initialized = value;
            }
        }

        /// <summary>
        /// Indicates whether the connector instance is in enabled state.
        /// The host (ZalvaVik) sets this parameter automatically - just DO NOT change it!
        /// </summary>
        [Browsable(false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Timeout in milliseconds, 0 = timeout is not used
        /// </summary>
        [Description("Тайм-аут в миллисекундах, 0 - тайм-аут не используется")]
        public int Timeout { get; set; }

        /// <summary>
        /// Timeout behavior. 
        /// When the timeout is exceeded then either an error message dialog will be shown to the user (TimeoutBehavaior.Notify) or OnTimeOut action will be invoked (TimeoutBehavaior.RiseEvent)
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
        public string TimeoutBehavaior
        {
            get
            {
                // Round-trips through the enum name rather than a number, so the string stored by
                // the designer matches the Notify or RiseEvent member names.
                return timeoutBehavaior.ToString();
            }
            set
            {
                // Enum.Parse ignores case here, so "notify" and "NOTIFY" are both accepted. A null
                // value throws ArgumentNullException, and a name that is not a TimeoutBehavaior
                // member throws ArgumentException, so the field keeps its previous value.
                timeoutBehavaior = (TimeoutBehavaior)Enum.Parse(typeof(TimeoutBehavaior), value, true);
            }
        }

        /// <summary>
        /// Returns a text to display in the script editor. This method is called during design phase. 
        /// </summary>
        /// <param name="action">The action definition to display</param>
        /// <returns>Text to display in the script editor</returns>
        public string GetDisplayTextForAction(Alnotor.Warehouse.InvokeMethodAction action)
        {
            // An empty string is returned for every action, so the script editor shows no text for
            // it, whatever the action holds.
            return ""; 
        }


        /// <summary>
        /// Returns CLR type of actions' return type. This method is called during the design phase.
        /// The method must return data type for variables that assigned with action return value.
        /// </summary>
        /// <param name="action">The action definition</param>
        /// <returns>CLR type of the action return type</returns>
        public Type GetResultType(Alnotor.Warehouse.InvokeMethodAction action)
        {
            // Returning null gives no CLR type for any action, so no variable type can be inferred
            // from an action's return value.
            return null;
        }

        /// <summary>
        /// Starts false and changes only when the host assigns Initialized; the connector itself
        /// never sets it.
        /// </summary>
        private bool initialized = false;
        private string id;
        /// <summary>
        /// ThrowException (the error goes to the user, what the older enum called Notify) is the behaviour reported until the designer assigns another value.
        /// </summary>
        private TimeoutBehavaior timeoutBehavaior = Alnotor.Connectivity.TimeoutBehavaior.ThrowException;

        // The members of the server's IConnector that this sample, written for the designer's older interface (the
        // timeout behaviour as a string, Initialized set by the host), lacks: the host's Initialize sets the flag, the
        // sample has no methods to call and no licence limitation.
        void IConnectivityBase.Initialize() { initialized = true; }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        TimeoutBehavaior IConnector.TimeoutBehavaior { get { return timeoutBehavaior; } set { timeoutBehavaior = value; } }
        object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }

    }
}
