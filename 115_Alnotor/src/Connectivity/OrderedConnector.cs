using MultiLang;
using MultiLang.Attribute;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using System.Xml.Serialization;
using System.Security.Permissions;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Атрибут класса расширения. Указывает дочерний класс, на основе которого пользователь не сможет создать экземпляр подключаемого модуля.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class)]
    public class AbstractConnectorAttribute : Attribute
    {
    }

    /// <summary>
    /// Атрибут класса расширения. Определяет порядок вызова подключаемого модуля.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class)]
    public class ConnectionExecutionOrderAttribute : Attribute
    {
        /// <summary>
        /// Stores the priority value as given. OrderedConnector uses -1 for its own.
        /// </summary>
        public ConnectionExecutionOrderAttribute(int order)
        {
            ExecutionOrder = order;
        }

        /// <summary>
        /// Приоритет вызова.
        /// </summary>
        public int ExecutionOrder { get; set; }
    }

    /// <summary>
    /// Метод zalvaVik, обрабатывающий события.
    /// Методы zalvaVik - callback-методы, которые вызываются ZalvaVik при возникновении определенных событий.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Method)]
    public class EventProcessorAttribute : Attribute
    {
        /// <summary>
        /// Тип обрабатываемого события.
        /// </summary>
        public EventType EventType { get; set; }

        /// <summary>
        /// Имя приложения, для событий которого будет вызван метод. Совпадение имени приложения определяется в соответствии с NameMatching.
        /// </summary>
        public string Application { get; set; }

        /// <summary>
        /// Способ сопоставления с именем приложения.
        /// </summary>
        public AppNameMatchingType NameMatching { get; set; }

    }

    /// <summary>
    /// Атрибут свойства является типовой реализацией назначения обработчиков событий.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Property)]
    public class EventHandlerPropertyAttribute : Attribute
    {
        /// <summary>
        /// Создает новый экземпляр EventHandlerProperty.
        /// </summary>
        public EventHandlerPropertyAttribute() { }

        /// <summary>
        /// Создает новый экземпляр EventHandlerProperty с указанием типа обрабатываемых событий и способа подписки на событие.
        /// </summary>
        public EventHandlerPropertyAttribute(EventType eventType, bool linkWithCommonEvent = true)
        {
            // When linkWithCommonEvent is false, the handler is not linked to the common event.
            // The product lookups by Id, by identity and packing pass false.
            EventType = eventType;
            LinkWithCommonEvent = linkWithCommonEvent;
        }

        /// <summary>
        /// Тип обрабатываемого события.
        /// </summary>
        public EventType EventType { get; set; }

        /// <summary>
        /// Определяет подписывать ли данный метод обработки события на общее событие.
        /// </summary>
        public bool LinkWithCommonEvent { get; set; }
    }

    /// <summary>
    /// Метод осуществляющий обработку событий документа    
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    [ComVisible(false)]
    public class DocumentEventProcessorAttribute : EventProcessorAttribute
    {
        /// <summary>
        /// Тип обрабатываемого документа.
        /// </summary>
        public string DocumentType { get; set; }
    }

    /// <summary>
    /// Helpers over EventType flag values.
    /// </summary>
    [ComVisible(false)]
    public static class EventTypeExtension
    {
        /// <summary>
        /// Требует ли событие флаг ошибки.
        /// </summary>
        public static bool ErrorFlagSet(this EventType eventType)
        {
            // EventType is tested as a bit mask. The result is true only when every bit of
            // ErrorProcessor is set in the value.
            return ((eventType & EventType.ErrorProcessor) == EventType.ErrorProcessor);
        }
    }

    /// <summary>
    /// Carries execution order -1 and is marked abstract, hidden from browsing and obsolete.
    /// </summary>
    [ConnectionExecutionOrderAttribute(-1)]
    [AbstractConnector]
    [Browsable(false)]
    [ComVisible(false)]
    [Obsolete]
    public class OrderedConnector : IPlugin, IConnectivityBase
    {
        /// <summary>
        /// Set by Initialize only after UserInit returns, so a throwing UserInit leaves it false.
        /// </summary>
        protected bool _initialized = false;
        public string _id = null;   
        /// <summary>
        /// -1 means not configured. The setter ignores negative values, so once a value of 0 or
        /// more is set, it can never go back to -1.
        /// </summary>
        private int _configuredOrder = -1;

        private object initSyncRoot = new object();

        /// <summary>
        /// Initializes every OrderedConnector in the collection, in collection order. The type
        /// array and app Id are not used. Other connector types are skipped.
        /// </summary>
        internal static void InitTypes(Type[] connectortypes, string appID, ConnectorCollection connectors)
        {
            foreach (IConnectivityBase connector in connectors)
            {
                if (connector is OrderedConnector)
                    (connector as OrderedConnector).Initialize();
            }
        }

        /// <summary>
        /// Порядок вызова функции модуля
        /// </summary>
        [ml_DisplayName("BMHYjA-870", "The order of the call")]
        public int ConfiguredOrder
        {
            get { return _configuredOrder; }
            set
            {
                if (value >= 0)
                    _configuredOrder = value;
            }
        }

        /// <summary>
        /// The private setter discards its value. The flag only ever changes through Initialize.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool Initialized { get => _initialized; private set { } }

        #region IConnectivityBase

        /// <summary>
        /// On first read with no Id set, the type name plus "1" is assigned and kept, for example
        /// "OrderedConnector1". Setting null brings that default back on the next read.
        /// </summary>
        public string Id
        {
            get
            {
                if (this._id == null)
                {
                    this._id = this.GetType().Name + "1";
                }
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        [Browsable(false)]
        public bool Enabled { get; set; }

        [Browsable(false)]
        public int Timeout { get; set; }

        public string TimeoutBehavaior { get; set; }

        public string GetDisplayTextForAction(Warehouse.InvokeMethodAction action)
        {
            return null;
        }

        public Type GetResultType(Warehouse.InvokeMethodAction action)
        {
            return null;
        }

        [Browsable(false)]
        public bool IsSupportDeviceInfoInArgs { get { return true; } }

        [Browsable(false)]
        public bool IsSelfTimeoutBehavior
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Does nothing here. Derived connectors override it to apply their own checks.
        /// </summary>
        [Browsable(false)]
        public virtual void CheckLicenseLimitations(List<Licensing.LicenseExternalSystem> supportedSystems)
        {
            //Реализовать в конкретных коннекторах
        }

        private object DocumentsAppointed(Warehouse.DeviceInfo di, string[] documentIds, string clientIp)
        {
            return null;
        }

        #region Окончание

        private object DocumentsFinished(Warehouse.DeviceInfo di, string[] documentIds, string clientIp, bool isFinished)
        {
            return null;
        }

        #endregion

        #region Методы для работы с документом

        /// <summary>
        /// The base handlers below return null or do nothing. A derived connector overrides only
        /// the events it handles.
        /// </summary>
        public virtual object GetDocument(Warehouse.DeviceInfo di, string documentTypeName, string identity, int searchMode, List<Warehouse.Document> loadedDocsChain)
        {
          return null;
        }

        public virtual void GetDocumentError(Warehouse.DeviceInfo di, string documentTypeName, Exception ex, Warehouse.Document doc)
        {
          return;
        }

        public virtual object DocumentAdding(Warehouse.DeviceInfo di, string documentTypeName, Warehouse.Document doc)
        {
          return null;
        }

        public virtual void DocumentAddingError(Warehouse.DeviceInfo di, string documentTypeName, Exception ex, Warehouse.Document doc)
        {
          return;
        }        

        #endregion



        public virtual void DocumentComplited(Warehouse.DeviceInfo di, string docType, Warehouse.Document storageDoc, string clientIp, bool isFinished)
        {
            return;
        }

        public virtual void DocumentComplitedError(Warehouse.DeviceInfo di, string documentTypeName, Exception ex, Warehouse.Document doc)
        {
            return;
        }

        public virtual void DocumentAppointed(Warehouse.DeviceInfo di, string documentTypeName, Warehouse.Document storageDoc)
        {
            return;
        }

        public virtual object ListDocuments(Warehouse.DeviceInfo di, string DocumentTypeName)
        {
            return null;
        }


        /// <summary>
        /// UserInit runs before the flag is set. Initialize takes no lock, so calling it twice runs
        /// UserInit twice.
        /// </summary>
        public void Initialize()
        {

            UserInit();
            _initialized = true;
        }

        public virtual void Deinitialize()
        {
        }

        /// <summary>
        /// Вызывается при инициализации модуля. 
        /// Здесь должен производиться "свободный" код, инициализирующий модуль
        /// </summary>
        public virtual void UserInit()
        {
        }

        /// <summary>
        /// Действия модуля для метода InvokeMethodAction
        /// </summary>
        /// <param name="methodName">Имя метода</param>
        /// <param name="args">Аргументы метода</param>
        /// <returns></returns>
        public virtual object InvokeMethod(string methodName, object[] args)
        {
            return null;
        }

        /// <summary>
        /// Null means that no product was supplied by this connector.
        /// </summary>
        public virtual Warehouse.Product ProductNotFound(Warehouse.DeviceInfo di, string productId, string packingId, SearchProductMode searchMode)
        {
            return null;
        }

        public virtual Warehouse.RowCollection InvokeProcessRequest(Warehouse.DeviceInfo di, Warehouse.DocumentQuery dq, Warehouse.DocumentTableInfo tableInfo)
        {
            return null;
        }
    }
}
