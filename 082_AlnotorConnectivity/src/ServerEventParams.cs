using System;
using System.Collections.Generic;
using Alnotor.Warehouse;
using System.Xml.Serialization;
using Alnotor.DataCollection;
using Alnotor.Barcoding;
using Alnotor.Connectivity;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Parameters data for events invocation. 
    /// </summary>
    public class ServerEventParams
    {
        private DeviceInfo di;
        private string documentType;
        private object[] customParameters;
        private bool addSessionToEventCalls;
        private string clientIp;
        private string appInstanceId;
        private FieldInfoCollection fields;
        /// <summary>
        /// Constructor for ServerEventParams with all out parameters
        /// </summary>
        public ServerEventParams(DeviceInfo di, string documentType, object[] customParameters, bool addSessionToEventCalls, string clientIp, string appInstanceId, FieldInfoCollection fields)
        {
            this.di = di;
            this.documentType = documentType;
            this.customParameters = customParameters;
            this.addSessionToEventCalls = addSessionToEventCalls;
            this.clientIp = clientIp;
            this.appInstanceId = appInstanceId;
            this.fields = fields;
        }

        /// <summary>
        /// Constructor for ServerEventParams without fields info (without barcodes).
        /// </summary>
        public ServerEventParams(DeviceInfo di, string documentType, object[] customParameters, bool addSessionToEventCalls, string clientIp, string appInstanceId)
            : this(di, documentType, customParameters, addSessionToEventCalls, clientIp, appInstanceId, null)
        { }

        /// <summary>
        /// Constructor for ServerEventParams without session, without connector Ip and ApplicationInstance (devices are thin clients)
        /// </summary>
        public ServerEventParams(DeviceInfo di, string documentType, object[] customParameters)
            : this(di, documentType, customParameters, false, null, null)
        { }

        /// <summary>
        /// Demo mode
        /// </summary>
        public bool IsDemo { get; set; }
        /// <summary>
        /// Device info
        /// </summary>
        public DeviceInfo DeviceInfo { get { return di; } }

        /// <summary>
        /// Type of document for operation
        /// </summary>
        public string DocumentType
        {
            // Falls back to the device's document type only when none was given directly; an
            // explicit non-empty value always wins over DeviceInfo.
            get
            {
                //Из параметра документа, или из параметра DeviceInfo
                if (String.IsNullOrEmpty(this.documentType) && (di != null))
                    return di.DocumentTypeName;
                else
                    return this.documentType;
            }
        }
        /// <summary>
        /// Custom parameters
        /// </summary>
        public object[] CustomParameters { get { return customParameters; } }
        /// <summary>
        /// Flag to transfer the session to Zalvavik calls.
        /// If true, zalvavik should provide to session.
        /// </summary>
        public bool AddSessionToEventCalls { get { return addSessionToEventCalls; } }
        /// <summary>
        /// Ip of connector, that transfers the event to MS server
        /// </summary>
        public string ClientIp { get { return clientIp; } }
        /// <summary>
        /// Id of application instance, that processes this session.
        /// It is needed to store VisualStudio.Tools.Applications.Runtime.AppDomainAppInstance.Id
        /// for dispose application instance.
        /// </summary>
        public string AppInstanceId { get { return appInstanceId; } }

        /// <summary>
        /// Request fields with settings for Product
        /// </summary>
        public FieldInfoCollection Fields { get { return fields; } }

        /// <summary>
        /// Old-style Connector parameters resolution.
        /// </summary>
        /// <param name="eventType"></param>
        /// <returns></returns>
        public object[] GetOldStyleConnectorParameters(EventType eventType)
        {
            // Event types not listed below leave this null, so callers get no argument list rather
            // than an empty one.
            object[] parameters = null;
            switch (eventType)
            {
                case EventType.DocumentAppointed:
                case EventType.DocumentAdded:
                case EventType.DocumentAdding:
                case EventType.DocumentAppointing:
                case EventType.DocumentChanged:
                case EventType.DocumentReleased:
                case EventType.DocumentRemoved:
                    // Every document lifecycle event except DocumentFinished passes the user id to
                    // old-style connectors.
                    parameters = GetOldStyleDocumentEventParameters(true);
                    break;
                case EventType.DocumentFinished:
                    // DocumentFinished is the one document event whose argument list leaves out
                    // the user id.
                    parameters = GetOldStyleDocumentEventParameters(false);
                    break;
                case EventType.ListDocuments:
                    parameters = GetOldStyleDocumentListParameters();
                    break;
                case EventType.GetDocument:
                    parameters = GetOldStyleDocumentParameters();
                    break;
                case EventType.ProductNotFound:
                    parameters = GetOldStyleProductParameters();
                    break;
                case EventType.ProductsNotFound:
                    parameters = GetOldStyleProductsParameters();
                    break;
                case EventType.TableRequest:
                case EventType.ListProducts:
                case EventType.GetProductByPartOfName:
                    parameters = GetOldStyleSearchParameters();
                    break;
            }

            return parameters;
        }


        /// <summary>
        /// Новый интерфейс для вызова коннекторов, строит параметры для вызова коннектора
        /// в зависимости от типа события, опираясь на массив параметров события и
        /// результат предыдущего шага выполнения операций.
        /// </summary>
        /// <param name="eventType"></param>
        /// <returns></returns>
        public object[] GetOrderedConnectorParameters(EventType eventType, ServerEventResult prevRes)
        {
            // Any event type not listed below returns null, as in the old-style switch.
            object[] parameters = null;
            switch (eventType)
            {
                case EventType.DocumentAppointed:
                case EventType.DocumentAdded:
                case EventType.DocumentAdding:
                case EventType.DocumentAppointing:
                case EventType.DocumentChanged:
                case EventType.DocumentReleased:
                case EventType.DocumentRemoved:
                    parameters = GetDocumentEventParameters();
                    break;
                case EventType.DocumentFinished:
                    parameters = GetDocumentCompletedOrderedParameters();
                    break;
                case EventType.ListDocuments:
                    parameters = GetDocumentEventParameters();
                    break;
                case EventType.GetDocument:
                    // Only GetDocument uses the previous step's result, to hand the connector the
                    // document found so far.
                    parameters = GetDocumentEventOrderedParametersWithDocsList(prevRes);
                    break;
                case EventType.TableRequest: 
                case EventType.ProductNotFound:
                case EventType.ProductsNotFound:
                case EventType.ListProducts:
                case EventType.GetProductByPartOfName:
                    parameters = GetGeneralEventParameters();
                    break;
            }

            return parameters;
        }

        /// <summary>
        /// Сборка параметров для вызова ServerEvent с параметрами для коннекторов, используя параметры из ServerSession 
        /// old style case
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="docId"></param>
        /// <param name="di"></param>
        /// <param name="addSessionXml"></param>
        /// <param name="withUserId"></param>
        /// <returns></returns>
        public static object[] GetDocumentEventParameters(ISerializer serializer, string docId, DeviceInfo di, bool addSessionXml = true, bool withUserId = true)
        {
            // The caller's flag only permits the session; the session's own AddSessionToEventCalls
            // then decides. The argument count follows from both: with user id and session it is
            // {docId, userId, xml}, three items; with neither it is just {docId}.
            string sessionXml = "";
            if (addSessionXml)
            {
                ServerSession sess = ServerSession.Get();
                // The flag is overwritten here, so the later choice of argument shape follows the
                // session setting, not the caller's request.
                addSessionXml = sess.AddSessionToEventCalls;
                if (addSessionXml)
                {
                    // A null serializer falls back to the shared connector serializer, which is
                    // why the old-style wrappers can pass null.
                    if (serializer == null)
                        serializer = ConnectorBase.Serializer;
                    sessionXml = (sess == null) ? "" : serializer.Serialize(sess);
                }
            }
            object[] ret;
            if (withUserId)
                ret = addSessionXml ? new object[] { docId, di?.UserId, sessionXml } : new object[] { docId, di?.UserId };
            else
                ret = addSessionXml ? new object[] { docId, sessionXml } : new object[] { docId };

            return ret;
        }

        /// <summary>
        /// Сборка параметров для вызова ServerEvent с параметрами для коннекторов, используя параметры из ServerSession
        /// old style
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="documentType"></param>
        /// <param name="di"></param>
        /// <param name="addSessionXml"></param>
        /// <returns></returns>
        public static object[] GetDocumentListParameters(ISerializer serializer, string documentType, DeviceInfo di, bool addSessionXml = true)
        {
            string sessionXml = "";
            if (addSessionXml)
            {
                ServerSession sess = ServerSession.Get();
                addSessionXml = sess.AddSessionToEventCalls;
                if (addSessionXml)
                {
                    if (serializer == null)
                        serializer = ConnectorBase.Serializer;
                    sessionXml = (sess == null) ? "" : serializer.Serialize(sess);
                }
            }

            // The order differs from the document event list: the user id comes first here, then
            // the document type.
            object[] ret = addSessionXml ? new object[] { di?.UserId, documentType, sessionXml } : new object[] { di?.UserId, documentType };
            return ret;
        }

        /// <summary>
        /// Сборка параметров для вызова ServerEvent с параметрами для коннекторов, используя параметры из ServerSession
        /// old style case
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="identity"></param>
        /// <param name="mode"></param>
        /// <param name="documentType"></param>
        /// <param name="di"></param>
        /// <param name="addSessionXml"></param>
        /// <returns></returns>
        public static object[] GetDocumentByIdentityParameters(ISerializer serializer, string identity, int mode, string documentType, DeviceInfo di, bool addSessionXml = true)
        {
            string sessionXml = "";
            if (addSessionXml)
            {
                ServerSession sess = ServerSession.Get();
                addSessionXml = sess.AddSessionToEventCalls;
                if (addSessionXml)
                {
                    if (serializer == null)
                        serializer = ConnectorBase.Serializer;
                    sessionXml = (sess == null) ? "" : serializer.Serialize(sess);
                }
            }

            // Order is user id, identity, document type, mode; mode comes after the type even
            // though the method takes it earlier.
            object[] ret = addSessionXml ? new object[] { di?.UserId, identity, documentType, mode, sessionXml } : new object[] { di?.UserId, identity, documentType, mode };
            return ret;
        }

        /// <summary>
        /// Сборка параметров для вызова ServerEvent с параметрами для коннекторов, используя параметры из ServerSession
        /// old style case
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="productId"></param>
        /// <param name="packingId"></param>
        /// <param name="mode"></param>
        /// <param name="di"></param>
        /// <param name="addSessionXml"></param>
        /// <returns></returns>
        public static object[] GetProductParameters(ISerializer serializer, string productId, string packingId, int mode, DeviceInfo di, bool addSessionXml = true)
        {
            string sessionXml = "";
            if (addSessionXml)
            {
                ServerSession sess = ServerSession.Get();
                addSessionXml = sess.AddSessionToEventCalls;
                if (addSessionXml)
                {
                    if (serializer == null)
                        serializer = ConnectorBase.Serializer;
                    sessionXml = (sess == null) ? "" : serializer.Serialize(sess);
                }
            }

            // Product events put the user id third, after both ids, unlike the document lists.
            object[] ret = addSessionXml ? new object[] { productId, packingId, di?.UserId, mode, sessionXml } : new object[] { productId, packingId, di?.UserId, mode };
            return ret;
        }


        /// <summary>
        /// Сборка параметров для вызова ServerEvent с параметрами для коннекторов, используя параметры из ServerSession
        /// old style case
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="productId"></param>
        /// <param name="packingId"></param>
        /// <param name="mode"></param>
        /// <param name="di"></param>
        /// <param name="addSessionXml"></param>
        /// <returns></returns>
        public static object[] GetProductByBarcodeParameters(ISerializer serializer, string productId, string packingId, int mode, DeviceInfo di, BarcodeData barcodeData=null, bool addSessionXml = true)
        {
            string sessionXml = "";
            if (addSessionXml)
            {
                ServerSession sess = ServerSession.Get();
                addSessionXml = sess.AddSessionToEventCalls;
                if (addSessionXml)
                {
                    // The barcode is written into the session's device info before serializing, so
                    // it only reaches the connector inside the session XML; without the session it
                    // is dropped.
                    if (barcodeData != null)
                        sess.DeviceInfo.SetField("BarcodeData", barcodeData);
                    if (serializer == null)
                        serializer = ConnectorBase.Serializer;
                    sessionXml = (sess == null) ? "" : serializer.Serialize(sess);
                }
            }

            object[] ret = addSessionXml ? new object[] { productId, packingId, di?.UserId, mode, sessionXml } : new object[] { productId, packingId, di?.UserId, mode };
            return ret;
        }

        /// <summary>
        /// Сборка параметров для вызова ServerEvent с параметрами для коннекторов, используя параметры из ServerSession
        /// old style case
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="productIds"></param>
        /// <param name="packingIds"></param>
        /// <param name="di"></param>
        /// <param name="addSessionXml"></param>
        /// <returns></returns>
        public static object[] GetProductsParameters(ISerializer serializer, string[] productIds, string[] packingIds, DeviceInfo di, bool addSessionXml = true)
        {
            string sessionXml = "";
            if (addSessionXml)
            {
                ServerSession sess = ServerSession.Get();
                addSessionXml = sess.AddSessionToEventCalls;
                if (addSessionXml)
                {
                    if (serializer == null)
                        serializer = ConnectorBase.Serializer;
                    sessionXml = (sess == null) ? "" : serializer.Serialize(sess);
                }
            }

            // The id arrays go through as whole arrays, one argument each, not spread out.
            object[] ret = addSessionXml ? new object[] { productIds, packingIds, di?.UserId, sessionXml } : new object[] { productIds, packingIds, di?.UserId };
            return ret;
        }

        public static object[] GetSearchParameters(ISerializer serializer, string searchStr, DeviceInfo di, bool addSessionXml = true)
        {
            string sessionXml = "";
            if (addSessionXml)
            {
                ServerSession sess = ServerSession.Get();
                addSessionXml = sess.AddSessionToEventCalls;
                if (addSessionXml)
                {
                    if (serializer == null)
                        serializer = ConnectorBase.Serializer;
                    sessionXml = (sess == null) ? "" : serializer.Serialize(sess);
                }
            }

            // The search text comes first, then the user id, then the session XML if it is
            // included.
            object[] ret = addSessionXml ? new object[] { searchStr, di?.UserId, sessionXml } : new object[] { searchStr, di?.UserId };
            return ret;
        }

        public static object[] GetCellParameters(ISerializer serializer, string identity, string warehouseId, DeviceInfo di, bool addSessionXml = true)
        {
            string sessionXml = "";
            if (addSessionXml)
            {
                ServerSession sess = ServerSession.Get();
                addSessionXml = sess.AddSessionToEventCalls;
                if (addSessionXml)
                {
                    if (serializer == null)
                        serializer = ConnectorBase.Serializer;
                    sessionXml = (sess == null) ? "" : serializer.Serialize(sess);
                }
            }

            // Cell lookups take identity, then warehouse id, then user id, with the session XML
            // last when it is included.
            object[] ret = addSessionXml ? new object[] { identity, warehouseId, di?.UserId, sessionXml } : new object[] { identity, warehouseId, di?.UserId };
            return ret;
        }

        #region Document event methods

        /// <summary>
        /// Сборка параметров для вызова коннектора с учетом параметров события.
        /// document event case
        /// </summary>
        /// <returns></returns>
        public object[] GetDocumentEventParameters()
        {
            object[] inpArr = CustomParameters;

            // Two fixed slots go before the custom parameters. Example: with 3 custom parameters
            // the result has 5 items: device, type, p0, p1, p2.
            object[] ret = new object[CustomParameters.Length + 2];
            ret[0] = DeviceInfo;
            ret[1] = DocumentType;

            for (int i = 2; i < ret.Length; i++)
            {
                ret[i] = inpArr[i - 2];
            }
            return ret;
        }

        /// <summary>
        /// Сборка параметров для вызова коннектора с учетом параметров события.
        /// generic event case
        /// </summary>
        /// <returns></returns>
        public object[] GetGeneralEventParameters()
        {
            object[] inpArr = CustomParameters;
            // One fixed slot for the device, then the custom parameters in order. Example: 2
            // parameters give 3 items.
            object[] ret = new object[inpArr.Length + 1];
            ret[0] = DeviceInfo;

            for (int i = 1; i < ret.Length; i++)
            {
                ret[i] = inpArr[i - 1];
            }
            return ret;
        }

        #region Ordered parameters

        /// <summary>
        /// Parameters with the list of documents.
        /// document event case
        /// </summary>
        /// <param name="prevRes"></param>
        /// <returns></returns>
        private object[] GetDocumentEventOrderedParametersWithDocsList(ServerEventResult prevRes)
        {
            object[] inpArr = CustomParameters;

            // Three extra slots: device and type in front, plus a last slot for the document list.
            // Example: 2 custom parameters give 5 items.
            object[] ret = new object[CustomParameters.Length + 3];
            ret[0] = DeviceInfo;
            ret[1] = DocumentType;

            // The loop stops one short of the end so the last slot stays free for the document
            // list.
            for (int i = 2; i < ret.Length - 1; i++)
            {
                ret[i] = inpArr[i - 2];
            }

            //заполнение списка документов из результата выполнения скрипта

            List<Document> docResult = new List<Document>();
            // Only a Document result is added. Anything else gives an empty list, so the last
            // argument is never null.
            if (prevRes.PreviousResult is Document)
                docResult.Add(prevRes.PreviousResult as Document);
            ret[ret.Length - 1] = docResult;

            return ret;
        }

        /// <summary>
        /// document completed - closed document event
        /// </summary>
        /// <returns></returns>
        private object[] GetDocumentCompletedOrderedParameters()
        {
            object[] inpArr = CustomParameters;

            // The length is fixed at 5 whatever the custom parameters are. Only the first custom
            // parameter is used, so at least one must be present.
            object[] ret = new object[5];
            ret[0] = DeviceInfo;
            ret[1] = DocumentType;

            ret[2] = inpArr[0];
            ret[3] = DeviceInfo?.DeviceIP;
            // The last argument is always true for this event.
            ret[4] = true;

            return ret;
        }

        #endregion

        /// <summary>
        /// Get event parameters into old style connector parameters
        /// document event case
        /// </summary>
        /// <param name="withUserId"></param>
        /// <returns></returns>
        private object[] GetOldStyleDocumentEventParameters(bool withUserId = true)
        {
            string docId = "";
            // docId stays empty when there are no parameters or the first one is not a Document.
            if (customParameters.Length > 0)
            {
                if (customParameters[0] is Document)
                    docId = (customParameters[0] as Document).Id;
            }
            return GetDocumentEventParameters(null, docId, di, AddSessionToEventCalls, withUserId);
        }

        #endregion Document event methods


        #region Connector execution methods

        /// <summary>
        /// Old style case
        /// </summary>
        /// <returns></returns>
        private object[] GetOldStyleDocumentListParameters()
        {
            // The list event uses the resolved DocumentType, so it can come from DeviceInfo.
            return GetDocumentListParameters(null, DocumentType, di, AddSessionToEventCalls);
        }

        /// <summary>
        /// Old style case
        /// </summary>
        /// <returns></returns>
        private object[] GetOldStyleDocumentParameters()
        {
            string identity = "";
            int mode = 0;
            // Identity and mode are read only when at least two parameters exist; otherwise an
            // empty identity and mode 0 are sent.
            if (customParameters.Length > 1)
            {
                // A non-string first parameter gives a null identity, not an empty one.
                identity = customParameters[0] as string;
                mode = Convertion.ToInt32(customParameters[1]);
            }
            return GetDocumentByIdentityParameters(null, identity, mode, DocumentType, di, AddSessionToEventCalls);
        }

        /// <summary>
        /// Old style case
        /// </summary>
        /// <returns></returns>
        private object[] GetOldStyleProductParameters()
        {
            string productId = "";
            string packingId = "";
            int mode = 0;
            // All three values are read only when at least three parameters exist; otherwise the
            // empty defaults and mode 0 are used.
            if (customParameters.Length > 2)
            {
                productId = customParameters[0] as string;
                packingId = customParameters[1] as string;
                mode = Convertion.ToInt32(customParameters[2]);
            }
            return GetProductParameters(null, productId, packingId, mode, di, AddSessionToEventCalls);
        }

        /// <summary>
        /// Old style case
        /// </summary>
        /// <returns></returns>
        private object[] GetOldStyleProductsParameters()
        {
            string[] productIds = null;
            string[] packingIds = null;
            // With fewer than two parameters, or with values that are not string arrays, null
            // arrays are passed on.
            if (customParameters.Length > 1)
            {
                productIds = customParameters[0] as string[];
                packingIds = customParameters[1] as string[];
            }
            return GetProductsParameters(null, productIds, packingIds, di, AddSessionToEventCalls);
        }

        /// <summary>
        /// Old style case
        /// </summary>
        /// <returns></returns>
        private object[] GetOldStyleSearchParameters()
        {
            string search = "";
            if (customParameters.Length > 0)
            {
                // A string is passed as it is and a DocumentQuery is serialized to text; any other
                // type leaves the search empty.
                if (customParameters[0] is string)
                    search = customParameters[0] as string;
                else if (customParameters[0] is DocumentQuery)
                    search = ConnectorBase.Serializer.Serialize((customParameters[0] as DocumentQuery));
            }
            return GetSearchParameters(null, search, di, AddSessionToEventCalls);
        }

        #endregion Connector execution methods

    }
}
