/*
 * Supplies a connector base whose connectivity members all have do-nothing defaults: query methods
 * return null and notification methods return without acting, so a subclass overrides only what it
 * needs. InitTypes walks a ConnectorCollection and calls Initialize on every member that is an
 * OrderedConnector, skipping other connector types. Configuration properties such as Id and
 * ConfiguredOrder carry defaults that apply until they are set.
 */
using System;
using System.Collections.Generic;
using Alnotor.Warehouse;
using System.Linq.Expressions;
using Alnotor.DataCollection;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Alnotor.Common;
using System.Web;
using System.ComponentModel;
using MultiLang;
namespace Alnotor.Connectivity
{
    [ConnectionExecutionOrder(-1)]
    [AbstractConnector]
    [Browsable(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Obsolete]
    public class OrderedConnector : IPlugin, IConnectivityBase
    {
        #region IConnectivityBase
        /// <summary>
        /// _initialized is protected, so subclasses can read or change it directly; the Initialized
        /// property only reads it.
        /// </summary>
        protected bool _initialized = false;
        /// <summary>
        /// _id is public, so code can set it directly and bypass the lazy default in Id.
        /// </summary>
        public string _id;
        private int _configuredOrder = -1;
        private object initSyncRoot = new object();

        internal static void InitTypes(Type[] connectortypes, string appID, ConnectorCollection connectors)
        {
            // Members that are not OrderedConnector instances are left untouched. An exception
            // from one connector's Initialize stops the loop, so the connectors after it stay
            // uninitialized.
            foreach (IConnectivityBase connector in connectors)
            {
                if (connector is OrderedConnector)
                    (connector as OrderedConnector).Initialize();
            }
        }

        [ml_DisplayName("BMHYjA-870", "The order of the call")]
        public int ConfiguredOrder
        {
            get
            {
                return _configuredOrder;
            }
            set
            {
                // Negative values are ignored without error. The field starts at -1, but once it
                // is set to, say, 3, assigning -1 leaves it at 3, so the initial -1 cannot be
                // restored through this setter.
                if (value >= 0)
                    _configuredOrder = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public bool Initialized
        {
            get
            {
                return _initialized;
            }
            private set { }
        }

        public string Id
        {
            get
            {
                // The default is built lazily from the runtime type, so a subclass named
                // StockConnector reads as "StockConnector1". Assigning null makes the next read
                // rebuild that default.
                if (_id == null)
                    _id = GetType().Name + "1";

                return _id;
            }
            set { _id = value; }
        }

        [Browsable(false)]
        public bool Enabled
        {
            set;
            get;
        }

        [Browsable(false)]
        public int Timeout
        {
            set;
            get;
        }

        [Browsable(false)]
        public TimeoutBehavaior TimeoutBehavaior { get; set; }

        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            return null;
        }

        public Type GetResultType(InvokeMethodAction action)
        {
            return null;
        }

        /// <summary>
        /// Both capability flags are fixed to true and cannot be changed by configuration;
        /// subclasses cannot override them because they are not virtual.
        /// </summary>
        [Browsable(false)]
        public bool IsSupportDeviceInfoInArgs { get { return true; } }

        [Browsable(false)]
        public bool IsSelfTimeoutBehavior { get { return true; } }

        [Browsable(false)]
        public virtual void CheckLicenseLimitations(List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }

        private object DocumentsAppointed(DeviceInfo di, string[] documentIds, string clientIp)
        {
            return null;
        }

        private object DocumentsFinished(DeviceInfo di, string[] documentIds, string clientIp, bool isFinished)
        {
            return null;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="di"></param>
        /// <param name="documentTypeName">document template/type name</param>
        /// <param name="identity"></param>
        /// <param name="searchMode"></param>
        /// <param name="loadedDocsChain"></param>
        /// <returns></returns>
        public virtual object GetDocument(DeviceInfo di, string documentTypeName, string identity, int searchMode, List<Document> loadedDocsChain)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="di"></param>
        /// <param name="documentTypeName">document template/type name</param>
        /// <param name="ex"></param>
        /// <param name="doc"></param>
        public virtual void GetDocumentError(DeviceInfo di, string documentTypeName, Exception ex, Document doc) { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="di"></param>
        /// <param name="documentTypeName">document template/type name</param>
        /// <param name="doc"></param>
        /// <returns></returns>
        virtual public object DocumentAdding(DeviceInfo di, string documentTypeName, Document doc)
        {
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="di"></param>
        /// <param name="documentTypeName">document template/type name</param>
        /// <param name="ex"></param>
        /// <param name="doc"></param>
        virtual public void DocumentAddingError(DeviceInfo di, string documentTypeName, Exception ex, Document doc) { }


        virtual public void DocumentComplited(DeviceInfo di, string docType, Document storageDoc, string clientIp, bool isFinished) { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="di"></param>
        /// <param name="documentTypeName">document template/type name</param>
        /// <param name="ex"></param>
        /// <param name="doc"></param>
        virtual public void DocumentComplitedError(DeviceInfo di, string documentTypeName, Exception ex, Document doc) { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="di"></param>
        /// <param name="documentTypeName">document template/type name</param>
        /// <param name="storageDoc"></param>
        virtual public void DocumentAppointed(DeviceInfo di, string documentTypeName, Document storageDoc) { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="di">device info</param>
        /// <param name="DocumentTypeName">document template/type name</param>
        /// <returns></returns>
        public virtual object ListDocuments(DeviceInfo di, string DocumentTypeName)
        {
            return null;
        }

        /// <summary>
        /// UserInit runs before the flag is set, so an exception thrown from an override leaves
        /// Initialized false and propagates to the caller, such as InitTypes. Calling Initialize
        /// again runs UserInit again, since nothing here blocks repeated initialization.
        /// </summary>
        public void Initialize()
        {
            UserInit();
            _initialized = true;
        }

        public virtual void Deinitialize() { }

        /// <summary>
        /// Empty hook for subclasses, called from Initialize.
        /// </summary>
        public virtual void UserInit()
        {
        }

        /// <summary>
        /// Returns null whatever method name and arguments are given; subclasses that dispatch by
        /// name must override it.
        /// </summary>
        public virtual object InvokeMethod(string methodName, object[] args)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every search mode until overridden.
        /// </summary>
        public virtual Product ProductNotFound(DeviceInfo di, string productId, string packingId, SearchProductMode searchMode)
        {
            return null;
        }


        public virtual RowCollection InvokeProcessRequest(DeviceInfo di, DocumentQuery dq, DocumentTableInfo tableInfo)
        {
            return null;
        }

        #endregion IConnecitvityBase
    }
}
