/*
 * Stores a connector's settings (id, flags, SQL Server connect string, timeout) and maps a fixed
 * set of method names to labels for a tree view. GetDisplayTextForAction looks up an action's
 * MethodName in the static rowsetMethods table, and GetResultType reports Row for every action.
 * Calls through InvokeMethod return null, so the table supplies labels only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.Bralaza
{
    /// <summary>
    /// No access modifier is given, so the class is internal to its assembly.
    /// </summary>
    [ComVisible(false),DisplayTypeName("Bralaza Connector")]
    class BralazaConnector : IConnector
    {
        private string id;
        /// <summary>
        /// Идентификатор
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        bool enabled;
        /// <summary>
        /// Включен
        /// </summary>
        [Browsable(false)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        bool _strictCheck;
        [DisplayName("Строгая проверка"), Description("Проверка доступа с учетом даты")]
        public bool StrictCheck
        {
            get { return _strictCheck; }
            set { _strictCheck = value; }
        }
        bool _debugOutput;
        [DisplayName("Отладочная инфомация"), Description("Вывод в лог дополнительной информации")]
        public bool DebugOutput
        {
            get { return _debugOutput; }
            set { _debugOutput = value; }
        }
        /// <summary>
        /// Stored as entered and never parsed or opened here.
        /// </summary>
        string _connectString;
        [DisplayName("Connect string для MS SQL")]
        public string ConnectString
        {
            get { return _connectString; }
            set { _connectString = value; }
        }

        /// <summary>
        /// No initializer, so the timeout starts at 0.
        /// </summary>
        int timeout;
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// Default ThrowException.
        /// </summary>
        TimeoutBehavaior timeoutBehavaior = Alnotor.Connectivity.TimeoutBehavaior.ThrowException;
        public TimeoutBehavaior TimeoutBehavaior
        {
            get { return timeoutBehavaior; }
            set { timeoutBehavaior = value; }
        }

        public BralazaConnector()
        {
        }    
        /// <summary>
        /// Keys are method names, matched case-sensitively by the default string comparer. Each
        /// value is the tree label shown for an action that calls that method. The table is static
        /// and shared by every instance.
        /// </summary>
        static Dictionary<string, string> rowsetMethods = new Dictionary<string, string>
        {
            {
                "GetVisitsByBarcode",
                "GetVisitsByBarcode - список проходов по коду"
            },
            {
                "GetPlaces",
                "GetPlaces - список мест"
            },
            {
                "GetVisitsByService",
                "GetVisitsByService - список проходов по сервису"
            },
            {
                "GetAvailableServices",
                "GetAvailableServices Список доступных услуг по коду"
            },
            {
                "CheckUserAuthentication",
                "CheckUserAuthentication - проверка авторизации"
            },
            {
                "CreateVisit",
                "CreateVisit - погашенеие прохода"
            }
        };

        #region IConnector Members

        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            // For example, "GetPlaces" yields its label from the table, while "Foo" yields
            // "Неизвестный метод:Foo" with no space after the colon. A null MethodName throws,
            // because the dictionary rejects null keys.
            if (rowsetMethods.Keys.Contains(action.MethodName))
                return rowsetMethods[action.MethodName];
            else return "Неизвестный метод:" + action.MethodName;
        }

        public Type GetResultType(InvokeMethodAction action)
        {
            // Returns Row for every action, including those whose method is not in the table.
            return typeof(Row);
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
