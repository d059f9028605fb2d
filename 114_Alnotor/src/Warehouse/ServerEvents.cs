/*
 * Routes warehouse events and data requests to external connector methods. The requests cover
 * document notifications, document fetches, product lookups, document table queries and server
 * collections. The connector method names are held in static string properties, and in-process
 * event handlers are used as a fallback or merged in where they are registered. Named connector
 * methods are called through Invoke, which also records statistics, or through _InvokeGet; each
 * can raise a demo flag when the remote-call licence check returns a message. When
 * AddSessionToEventCalls is on, calls are wrapped in a temporary ServerSession that is serialised
 * to XML and removed in a finally block. Connector results can arrive as rows, object arrays, 1C
 * list objects or XML strings; they are converted through ProductConvert, OneC_ObjectUtils or the
 * DataStorage serializer and then type-checked before being returned.
 */
using System;
using System.Web;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Alnotor.Collections;
using Alnotor.Connectivity;
using Alnotor.Connectivity.OneC;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// All fields, properties and methods of ServerEvents itself are static and the private
    /// constructor blocks instances, so every method name, handler and flag here is shared by the
    /// whole process.
    /// </summary>
    [EntityBind("Alnotor.Warehouse.ServerEvents")]
    [ProgId("Alnotor.Warehouse.ServerEvents")]
    [Guid("3243BB85-FFEF-4d5f-A54E-B55F450AD367")]
    [EntityType(EntityTypeCode.ServerEvent)]
    public class ServerEvents
    {
        /// <summary>
        /// Obtained once in the static constructor and used both to read and to write the singleton
        /// data for this type, so Persist and Update rely on the static constructor having run,
        /// which the runtime ensures before any static member is touched.
        /// </summary>
        [NonSerialized]
        private static ISerializationReader dataReader;
        /// <summary>
        /// Shared connector registry: every method-name lookup and remote call in this class goes
        /// through it, and its ServerId selects the server node in the statistics tree.
        /// </summary>
        static ConnectivityManager manager = new ConnectivityManager();
        static Alnotor.DataCollection.Xml.XmlSerializer serializer = null;

        /// <summary>
        /// Connector method names per event; an empty or null name means the event is not routed to
        /// a connector, and the helpers that use these names return early in that case.
        /// </summary>
        static string getDocumentsList = "";
        static string getDocument = "";
        static string documentAdded = "";
        static string documentCompleted = "";
        static string documentRemoved = "";
        static string documentAppointed = "";
        static string documentChanged = "";
        static string documentReleased = "";
        static string productNotFound = "";
        static string productsNotFound = "";
        /// <summary>
        /// These fields have no initializer and start as null, unlike the empty-string fields
        /// above; where this class reads them it uses string.IsNullOrEmpty, which treats null and
        /// empty the same.
        /// </summary>
        static string _strGetProductsList;
        static string _strFindProductsByPartOfName;
        static string _strProcessRequest;

        /// <summary>
        /// Connector method names for a server collection, for its items and for its item count,
        /// used by the three InvokeGetServerCollection* methods.
        /// </summary>
        static string _strGetCollection;
        static string _strGetCollectionItems;
        static string _strGetCollectionCount;

        /// <summary>
        /// Shared thread-safe list exposed through InvokeParams for recording connector id, method
        /// path and argument triples.
        /// </summary>
        static InvokeInfoCollection invokeInfo = new InvokeInfoCollection();

        /// <summary>
        /// Runs once before the first use of the class: the assembly is added to
        /// SerializationContext at most once (the Contains check prevents duplicates), and only
        /// then is the reader fetched and the stored singleton data for this type loaded.
        /// </summary>
        static ServerEvents()
        {
            if (!SerializationContext.RegisteredAssemblies.Contains(typeof(ServerEvents).Assembly))
            {
                SerializationContext.RegisteredAssemblies.Add(typeof(ServerEvents).Assembly);
            }
            // The same key string is used by the EntityBind and ProgId attributes, by Persist and
            // by Update, so all of them address the same stored data.
            dataReader = SerializationContext.GetReader("Alnotor.Warehouse.ServerEvents");
            dataReader.ReadSingletonData("Alnotor.Warehouse.ServerEvents", typeof(ServerEvents));
        }

        /// <summary>
        /// Метод закрытого конструктора предотвращает создание экземпляров класса.
        /// </summary>
        private ServerEvents() { }

        /// <summary>
        /// Name of a method invoked directly on a 1C connector to obtain the connection object that
        /// OneC_ObjectUtils needs to turn a 1C list result into rows; used by both product lookups
        /// and by _InvokeGet.
        /// </summary>
        private const string GET_CONNECTION_TO_MAIN_1C_BASE = "ПолучитьПодключениеКРабочейБазе1С";

        #region Класс InvokeInfo
        /// <summary>
        /// Plain holder of a connector id, method path and argument string; the setters and
        /// constructor accept any value, including null, without checks.
        /// </summary>
        public class InvokeInfo
        {
            public InvokeInfo() { }
            public InvokeInfo(string connectorId, string methodPath, string invokeArgs)
            {
                this.connectorId = connectorId;
                this.methodPath = methodPath;
                this.invokeArgs = invokeArgs;
            }

            private string connectorId;
            public string ConnectorId
            {
                get { return connectorId; }
                set { connectorId = value; }
            }


            private string methodPath;
            public string MethodPath
            {
                get { return methodPath; }
                set { methodPath = value; }
            }

            private string invokeArgs;
            public string InvokeArgs
            {
                get { return invokeArgs; }
                set { invokeArgs = value; }
            }
        }
        /// <summary>
        /// Thread-safe list of InvokeInfo entries with two linear filters that return new
        /// collections.
        /// </summary>
        public class InvokeInfoCollection : ThreadSafeCollection<InvokeInfo>
        {
            public InvokeInfoCollection() { }

            /// <summary>
            /// Builds a new collection of the entries whose ConnectorId equals the argument by
            /// ordinal string equality; the source list is not changed, no match gives an empty
            /// collection rather than null, and a null argument matches entries whose ConnectorId
            /// is null.
            /// </summary>
            public InvokeInfoCollection FindByConnectorId(string connectorId)
            {
                InvokeInfoCollection result = new InvokeInfoCollection();
                foreach (InvokeInfo ii in this)
                {
                    if (ii.ConnectorId == connectorId)
                    {
                        result.Add(ii);
                    }
                }
                return result;
            }
            /// <summary>
            /// Same filtering as FindByConnectorId but on MethodPath, with the same empty-result
            /// and null behaviour.
            /// </summary>
            public InvokeInfoCollection FindByMethodPath(string methodPath)
            {
                InvokeInfoCollection result = new InvokeInfoCollection();
                foreach (InvokeInfo ii in this)
                {
                    if (ii.MethodPath == methodPath)
                    {
                        result.Add(ii);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the live shared collection itself, so entries added by any caller are visible to
        /// every other caller.
        /// </summary>
        public static InvokeInfoCollection InvokeParams
        {
            get { return invokeInfo; }
        }
        #endregion

        #region Существующие события
        /// <summary>
        /// Метод, сохраняющий состояние класса ServerEvents.
        /// </summary>
        public static void Persist()
        {
            // Writes the current static state through the same reader and key that the static
            // constructor and Update use.
            dataReader.WriteSingletonData("Alnotor.Warehouse.ServerEvents", typeof(ServerEvents));
        }
        /// <summary>
        /// Метод, обновляющий состояние класса ServerEvents.
        /// </summary>
        public static void Update()
        {
            // Re-reads the stored singleton data under the same key that the static constructor
            // loaded it from.
            dataReader.ReadSingletonData("Alnotor.Warehouse.ServerEvents", typeof(ServerEvents));
        }

        #region ConnectivityManager

        /// <summary>
        /// Связывает объект ConnectivityManager с сервером.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Readonly)]
        public static ConnectivityManager ConnectivityManager { get { return manager; } }
        #endregion
        #region ProductNotFound

        /// <summary>
        /// Метод обрабатывает событие отсутствия товара в инф. базе.
        /// </summary>
        /// <param name="productId">Код(идентификатор) товара.</param>
        /// <param name="packingId">Код(идентификатор) упаковки.</param>
        /// <param name="userId">Идентификатор пользователя.</param>
        /// <returns></returns>
        public static object OnProductNotFound(string productId,
            string packingId, string userId, int mode, DeviceInfo di)
        {
            // Sends productId, packingId, userId and mode to the ProductNotFound connector method
            // and returns the raw connector result, with no session, conversion or type check; the
            // demo flag from Invoke is discarded, and an unset method name gives null.
            bool isDemo;
            return Invoke(productNotFound, new object[] { productId, 
                packingId, userId, mode}, di, out isDemo);
        }
        #endregion
        /// <summary>
        /// Вызывает метод, выбирая коннектор, который его обрабатывает.
        /// </summary>
        /// <param name="methodName">Имя метода.</param>
        /// <param name="args">Аргументы метода.</param>
        /// <returns>Результат вызовая метода.</returns>
        public static object Invoke(string methodName, object[] args, 
            DeviceInfo dInfo, out bool isDemo)
        {
            // isDemo is cleared first, so the early null return for an unnamed method, and any
            // call made without a DeviceInfo, leaves it false.
            isDemo = false;
            if (methodName == "" || methodName == null) return null;
            // Here, in _InvokeGet and in the lookups made after a product call, the connector is
            // requested with true; the availability properties and InvokeDocumentCall pass false
            // and then test for null.
            IConnector conn = manager.GetConnectorForMethod(methodName, true);
            Statistics.StatServer.StatConnector ss;
            // Connectors that report IsSupportDeviceInfoInArgs get the DeviceInfo appended as one
            // extra last argument in a new array one element longer, so the caller's array is left
            // as it was; for example, {id, sesStr} becomes {id, sesStr, dInfo}. Without a
            // DeviceInfo the arguments pass unchanged.
            if (conn.IsSupportDeviceInfoInArgs && dInfo != null)
            {
                object[] newArgs = new object[args.Length + 1];
                System.Array.Copy(args, newArgs, args.Length);
                newArgs[newArgs.Length - 1] = dInfo;
                args = newArgs;
            }
            // With a DeviceInfo, statistics are kept per device under the current application
            // instance, and the remote-call licence check runs; any non-empty message it returns
            // marks the call as demo. Without a DeviceInfo, statistics hang directly under the
            // server's connector node and no licence check runs.
            if (dInfo != null)
            {
                ss =((Statistics)Statistics.Get()
                    .GetServer(manager.ServerId))
                    .GetAppInstance(Main.AppInstance)
                    .GetDevice(dInfo)
                    .GetConnector(conn.Id);
                if (!string.IsNullOrEmpty(DataStorage.intCheckLicenseForRemoteCalls(dInfo.DeviceId, conn,
                                                                                    dInfo.DocumentTypeName,
                                                                                    null)))
                    isDemo = true;
            }
            else
            {
                ss = Statistics.Get()
                .GetServer(manager.ServerId)
                .GetConnector(conn.Id);
            }
            // The method's counters are reset and started before the synchronous InvokeMethod call
            // and stopped after it; if the call throws, the exception propagates to the caller
            // before EndInvoke is reached.
            Statistics.StatServer.StatConnector.StatMethod sm = ss.GetMethod(methodName);
            sm.ResetInvoke();
            sm.BeginInvoke();
            object result = manager.InvokeMethod(methodName, args);
            sm.EndInvoke();
            return result;
        }
        #endregion

        #region Делегаты

        #region GetDocumentList

        /// <summary>
        /// Signature of in-process handlers that supply document descriptions for a document type;
        /// InvokeGetDocumentsList_EventHandlers merges their results with the connector's, removing
        /// duplicates by Id.
        /// </summary>
        public delegate DocumentDescriptionCollection GetDocumentsListDelegate(string documentTypeName, DeviceInfo di, HttpContext context);
        /// <summary>
        /// Handlers are called one at a time from the invocation list, so one handler that throws
        /// is logged and does not stop the others.
        /// </summary>
        public static event GetDocumentsListDelegate GetDocumentsListEvent = null;

        /// <summary>
        /// True when a connector method name or at least one handler is set; unlike
        /// GetDocumentsListAvaible, it does not check that the name resolves to a connector.
        /// </summary>
        internal static bool IsExistsGetDocumentListEvent()
        {
            return !string.IsNullOrEmpty(GetDocumentsList) || GetDocumentsListEvent != null;
        }
        /// <summary>
        /// Метод вызывающий функцию входного документа 
        /// </summary>
        public static string GetDocumentsList
        {
            get { return getDocumentsList; }
            set { getDocumentsList = value; }
        }
        /// <summary>
        /// Проверка является ли метод получения списка документов корректным.
        /// (null==false)
        /// </summary>
        public static bool GetDocumentsListAvaible
        {
            // A registered handler is enough on its own; otherwise a name must be set and the
            // manager must find a connector for it, so a configured name with no matching
            // connector reports false.
            get
            {
                if (GetDocumentsListEvent != null) return true;
                if (String.IsNullOrEmpty(GetDocumentsList))
                    return false;
                return !(manager.GetConnectorForMethod(GetDocumentsList, false) == null);
            }
        }

        #endregion

        #region GetDocument

        /// <param name="identity">Идентификатор документа.</param>
        /// <param name="documentTypeName">Имя типа документа.</param>
        /// <param name="mode">Режим получения документа.</param>
        /// <param name="di">Информация об устройстве.</param>
        /// <returns></returns>
        public delegate object GetDocumentDelegate(string identity, string documentTypeName, GetDocumentMode mode, DeviceInfo di, HttpContext context);
        /// <summary>
        /// InvokeGetDocument consults these handlers only when the connector path returns null, and
        /// the first non-null handler result is used.
        /// </summary>
        public static event GetDocumentDelegate GetDocumentEvent = null;

        /// <summary>
        /// Sent to connectors as its integer value (0 or 1) in the argument list.
        /// </summary>
        public enum GetDocumentMode
        {
            /// <summary>
            /// Произвести поиск по внутреннему коду документа.
            /// </summary>
            ByCode = 0,
            /// <summary>
            /// Произвести поиск по внешнему коду документа.
            /// </summary>
            ByBarcode = 1
        }

        /// <summary>
        /// Same rule as IsExistsGetDocumentListEvent: a name or a handler is enough, and the
        /// connector is not resolved.
        /// </summary>
        internal static bool IsExistsGetDocumentEvent()
        {
            return !string.IsNullOrEmpty(GetDocument) || GetDocumentEvent != null;
        }

        /// <summary>
        /// Метод, возвращающий событие получения документа по коду.
        /// </summary>
        public static string GetDocument
        {
            get { return getDocument; }
            set { getDocument = value; }
        }
        /// <summary>
        /// Проверка является ли метод получения документа корректным.
        /// (null==false)
        /// </summary>
        public static bool GetDocumentAvaible
        {
            // Same rule as GetDocumentsListAvaible: a handler is enough; otherwise the name must
            // be set and must resolve to a connector.
            get
            {
                if (GetDocumentEvent != null)
                    return true;
                if (String.IsNullOrEmpty(GetDocument))
                    return false;
                return !(manager.GetConnectorForMethod(GetDocument, false) == null);
            }
        }

        #endregion

        #region DocumentAdded

        /// <summary>
        /// Метод, возвращающий событие добавления документа.
        /// </summary>
        public static string DocumentAdded
        {
            get { return documentAdded; }
            set { documentAdded = value; }
        }
        #endregion

        #region DocumentCompleted
        /// <summary>
        /// Handler signature shared by the completed and appointed notifications; a handler
        /// receives the whole id array in one call, whereas the connector method is called once per
        /// id.
        /// </summary>
        public delegate void InvokeDocumentCallDelegate(string[] documentIds, string clientIp, DeviceInfo di);
        public static event InvokeDocumentCallDelegate DocumentCompletedEvent = null;

        /// <summary>
        /// Checks only that a name or a handler is set, not that a connector resolves for the name.
        /// </summary>
        internal static bool IsExistsDocumentFinishedEvent()
        {
            return !string.IsNullOrEmpty(DocumentCompleted) || DocumentCompletedEvent != null;
        }

        /// <summary>
        /// Метод, возвращающий событие об отметке документа как выполненного.
        /// </summary>
        public static string DocumentCompleted
        {
            get { return documentCompleted; }
            set { documentCompleted = value; }
        }

        /// <summary>
        /// Метод обрабатывает событие Документ выполнен.
        /// </summary>
        public static void InvokeDocumentCompleted(string[] documentIds, string clientIp, DeviceInfo di, bool isFinished)
        {
            // The connector part runs on its own thread and this call returns at once, so the
            // handlers below run at the same time as the connector calls and may finish first.
            InvokeDocumentCall(documentCompleted, documentIds, clientIp, di);

            if (DocumentCompletedEvent != null)
            {
                // The invocation list is walked instead of raising the event directly, because a
                // multicast call would stop at the first handler that throws; here each failure is
                // logged and the next handler still runs.
                foreach(InvokeDocumentCallDelegate del in DocumentCompletedEvent.GetInvocationList())
                {
                    try { del(documentIds, clientIp, di); }
                    catch(Exception ex) { Log.Write("InvokeDocumentCall Event ", ex); }
                }
            }
        }

        #endregion

        #region DocumentRemoved

        /// <summary>
        /// Метод, возвращающий событие об отмене регистрации документа в инф. базе.
        /// </summary>

        public static string DocumentRemoved
        {
            get { return documentRemoved; }
            set { documentRemoved = value; }
        }
        #endregion
        #region DocumentAppointed

        /// <summary>
        /// Raised by InvokeDocumentAppointed in the same way that DocumentCompletedEvent is raised
        /// for completion.
        /// </summary>
        public static event InvokeDocumentCallDelegate DocumentAppointedEvent = null;

        /// <summary>
        /// Метод, возвращающий событие назначения документа исполнителю.
        /// </summary>
        public static string DocumentAppointed
        {
            get { return documentAppointed; }
            set { documentAppointed = value; }
        }

        /// <summary>
        /// Метод обрабатывает событие Документа назначен исполнителью.
        /// </summary>
        public static void InvokeDocumentAppointed(string[] documentIds, string clientIp, DeviceInfo di)
        {
            // Same sequence as InvokeDocumentCompleted: per-id connector calls on a background
            // thread, then each handler synchronously, with any handler exception logged.
            InvokeDocumentCall(documentAppointed, documentIds, clientIp, di);

            if (DocumentAppointedEvent != null)
                foreach(InvokeDocumentCallDelegate del in DocumentAppointedEvent.GetInvocationList())
                {
                    try { del(documentIds, clientIp, di); }
                    catch(Exception ex) { Log.Write("InvokeDocumentCall Event ", ex); }
                }
        }
        #endregion
        #region DocumentChanged
        /// <summary>
        /// Метод, возвращающий событие об изменении документа в инф. базе.
        /// </summary>

        public static string DocumentChanged
        {
            get { return documentChanged; }
            set { documentChanged = value; }
        }
        #endregion
        #region DocumentReleased

        /// <summary>
        /// Метод, возвращающий событие об отмене выполнения документа.
        /// </summary>
        public static string DocumentReleased
        {
            get { return documentReleased; }
            set { documentReleased = value; }
        }
        #endregion

        #region DocumentCall

        /// <summary>
        /// Метод обрабатывает вызов документа.
        /// </summary>
        public static void InvokeDocumentCall(string method, string[] documentIds, string clientIp, DeviceInfo di)
        {
            // Returns quietly when no name is set or no connector resolves for it, and logs and
            // skips a null or empty id list; otherwise the work runs on a new thread that is not
            // awaited, so its exceptions, results and demo flags never reach the caller.
            if (string.IsNullOrEmpty(method)) return;
            if (manager.GetConnectorForMethod(method, false) == null) return;
            if (documentIds == null || documentIds.Length == 0)
            {
                Log.Write("Произведен вызов события документа '" + method + "' с пустыми идентификаторами документа.");
                return;
            }
            // On the thread, one session (when enabled) serves all ids and is removed after the
            // last one. Each id gets its own connector call inside its own try/catch, so a failing
            // id is logged and the rest still run; for example, ids {A, B} with sessions on give
            // Invoke(method, {A, sesStr}) and then Invoke(method, {B, sesStr}).
            Thread thread = new Thread(new ThreadStart(delegate()
            {
                bool isDemo = false;
                ServerSession ses =  null;
                string sesStr = "";
                try
                {
                    if (AddSessionToEventCalls)
                    {
                        // Unlike the request-bound methods, the client address recorded in the
                        // session comes from the clientIp argument rather than from an
                        // HttpContext.
                        ses = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                    }
                    foreach (string id in documentIds)
                    {
                        try
                        {
                            Document doc = DocumentStorage.Documents.FindById(id);
                            // The shared DeviceInfo gets the type of the document being notified,
                            // so the licence check inside Invoke uses that type.
                            if (doc != null && di != null) di.DocumentTypeName = doc.DocumentTypeName;
                            if(!AddSessionToEventCalls)
                                ServerEvents.Invoke(method, new object[] { id }, di,
                                    out isDemo);
                            else
                            {
                                // The same session object is serialised again for each id and sent
                                // as the second argument.
                                sesStr = SaveObjectToString(ses);
                                ServerEvents.Invoke(method, new object[] { id, sesStr }, di,
                                    out isDemo);
                            }
                        }
                        catch (Exception exc)
                        {
                            Log.Write("Ошибка вызова метода '" + method + "'", exc);
                        }
                    }
                }
                finally
                {
                    if (ses != null)
                    {
                        // Runs in finally, so the session is removed however the loop ends.
                        ServerSession.Remove(ses.Id);
                    }
                }
            }));
            thread.Start();
        }
        #endregion

        #region ProductNotFound

        /// <summary>
        /// Passed to connectors as (int)mode. InvokeProductNotFound handles modes 0 to 3 in both of
        /// its switches; other values skip both switches, so the result passes through without
        /// conversion, type check or registration. InvokeProductsNotFound passes
        /// Products_ByProductAndPackingIds to ProductConvert.
        /// </summary>
        public enum SearchProductMode
        {
            Product_ByProductId = 0,
            Product_ByIdentity = 1,
            Product_ByProductAndPackingIds = 2,
            Packing_ByProductAndPackingId = 3,
            Products_ByProductAndPackingIds = 4,
            Products_GetList = 100
        }

        /// <summary>
        /// Метод, возвращающий события отсутствия товара в инф. базе.
        /// </summary>
        public static string ProductNotFound
        {
            get { return productNotFound; }
            set { productNotFound = value; }
        }

        /// <summary>
        /// Проверка является ли метод получения товара по идентификатору корректным.
        /// (null==false)
        /// </summary>
        public static bool ProductNotFoundAvaible
        {
            // There is no handler event for this lookup, so only a configured name that resolves
            // to a connector counts.
            get
            {
                if (String.IsNullOrEmpty(ProductNotFound))
                    return false;

                return !(manager.GetConnectorForMethod(ProductNotFound, false) == null);
            }
        }
        #endregion

        #region ProductsNotFound

        /// <summary>
        /// Метод, возвращающий события отсутствия товара в инф. базе.
        /// </summary>
        public static string ProductsNotFound
        {
            get { return productsNotFound; }
            set { productsNotFound = value; }
        }

        /// <summary>
        /// Convenience overload that discards the out flag.
        /// </summary>
        public static object InvokeProductsNotFound(string[] productIds, string[] packingIds, DeviceInfo di, HttpContext context)
        {
            bool isdemoLicense = false;

            return InvokeProductsNotFound(productIds, packingIds, di, out isdemoLicense, context);
        }

        /// <summary>
        /// Looks up several products through the ProductsNotFound connector method, using parallel
        /// arrays of product and packing codes. The raw result is normalised: a 1C list object is
        /// first turned into rows; rows or an object array are then converted into a
        /// ProductCollection; anything else goes through LoadResult and is unwrapped from
        /// InvokeResult. Null or an empty string gives null, and any other type than
        /// ProductCollection throws. A demo state is reported only by wrapping the collection in an
        /// InvokeResult; isdemoLicense is set to false on entry.
        /// </summary>
        public static object InvokeProductsNotFound(string[] productIds,
            string[] packingIds, DeviceInfo di, out bool isdemoLicense, HttpContext context)
        {
            ServerSession ses = null;
            try
            {
                isdemoLicense = false;
                if (string.IsNullOrEmpty(ProductsNotFound))
                    return null;
                // userId falls back to an empty string, so the argument array never carries null
                // in that position.
                string userId = di != null ? di.UserId : "";
                string sesStr = "";
                // The client address comes from the HttpContext request when one is present and is
                // otherwise empty; the session is serialised to XML so that it can travel as a
                // string argument.
                if (AddSessionToEventCalls)
                {
                    ses = ServerSession.Add(di, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                    sesStr = SaveObjectToString(ses);
                }
                object result = null;
                bool isDemo;
                // An empty sesStr means sessions are off (SaveObjectToString also returns empty
                // for null), giving {productIds, packingIds, userId}; otherwise sesStr is a fourth
                // element. Invoke may append the DeviceInfo after either form.
                if (string.IsNullOrEmpty(sesStr))
                {
                    result = Invoke(productsNotFound, new object[] { productIds, packingIds,
                    userId }, di, out isDemo);
                }
                else
                {
                    result = Invoke(productsNotFound, new object[] { productIds, packingIds,
                    userId, sesStr }, di, out isDemo);
                }

                // The connector is looked up again after the call to decide whether a 1C list
                // object needs converting. A non-1C connector or a non-list result skips this
                // step. If the connection object comes back null, the 1C object is left as is and
                // later fails the ProductCollection check.
                IConnector conn = manager.GetConnectorForMethod(productsNotFound, true);
                if (OneC_Operations.IsOneCConnector(conn) && OneC_ObjectUtils.IsOneCListObject(result))
                {
                    object connection = conn.InvokeMethod(GET_CONNECTION_TO_MAIN_1C_BASE);
                    if (connection != null)
                        result = OneC_ObjectUtils.GetRowListFrom1CObject(connection, result, DataStorage.Serializer, Environment.Instance.ProductSchema.AllFields);
                }

                // Rows and object arrays are both matched against the requested ids in
                // Products_ByProductAndPackingIds mode; rows are passed directly, while arrays are
                // first wrapped in ArrayProductSource.
                if (result is IList<Row>)
                {
                    result = ProductConvert.ConvertToProducts((IList<Row>)result, productIds, packingIds, SearchProductMode.Products_ByProductAndPackingIds);
                }
                else if (result is Object[])
                {
                    result = ProductConvert.ConvertToProducts(new ArrayProductSource((Object[])result), productIds, packingIds, SearchProductMode.Products_ByProductAndPackingIds);
                }
                else
                {
                    // Other results may be XML strings that start with the XML declaration, which
                    // LoadResult deserialises. An InvokeResult, whether it arrived serialised or
                    // not, is replaced by its payload, so its own demo flag is not kept.
                    result = LoadResult(result);
                    if (result is InvokeResult)
                        result = ((InvokeResult)result).Result;
                }

                if (result == null)
                    return null;
                // An empty string from the connector counts as no result, just like null.
                if (result is String && (string)result == "")
                    return null;

                // Only ProductCollection is accepted here; for example, a single Product returned
                // by the connector throws with "Product" in the message, and the finally block
                // still removes the session.
                if (!(result is ProductCollection))
                {
                    throw new Exception(string.Format(
                                            "Для режима получения товаров из учетной системы по кодам товаров и упаковок" +
                                            " корректным результатом является объект типа ProductCollection или null." +
                                            " Был возвращен объект типа {0}.",
                                            result.GetType().Name));
                }

                // Each product is switched to small serialization before the optional demo
                // wrapping, so a wrapped payload is already switched.
                TurnOnSerializingForExternalSystem(result);

                if (isDemo)
                {
                    result = new InvokeResult() { Result = result, IsDemo = true, Wrapped = true };
                }

                return result;
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
        }

        /// <summary>
        /// Convenience overload that discards the out flag.
        /// </summary>
        public static object InvokeProductNotFound(string productCode, string packingId, DeviceInfo di,
            SearchProductMode mode, HttpContext context)
        {
            bool isdemoLicense = false;

            return InvokeProductNotFound(productCode, packingId, di, mode, out isdemoLicense, context);
        }

        /// <summary>
        /// Looks up a single product, or a single packing, through the ProductNotFound connector
        /// method, in the shape chosen by mode. Row or array results are converted according to the
        /// mode, while other results are deserialised and unwrapped. A second switch then checks
        /// the result type and registers products with ProductsManager. When a DeviceInfo is given,
        /// search statistics are recorded for that device and product code. isdemoLicense is set to
        /// false on entry, and any demo state is reported by wrapping the result in an
        /// InvokeResult.
        /// </summary>
        public static object InvokeProductNotFound(string productCode, string packingId, DeviceInfo di,
            SearchProductMode mode, out bool isdemoLicense, HttpContext context)
        {
            ServerSession ses = null;
            try
            {
                isdemoLicense = false;
                if (string.IsNullOrEmpty(ProductNotFound))
                    return null;

                string userId = di != null ? di.UserId : "";

                // Validation runs before any session is added, so an argument error throws with no
                // session left to remove.
                if (string.IsNullOrEmpty(productCode))
                    throw new Exception("При вызове получения товара из учетной системы код или identity товара не может быть пустым.");
                // For example, Product_ByProductAndPackingIds with a null packingId throws, while
                // Product_ByProductId with a null packingId continues and sends an empty string.
                if (mode == SearchProductMode.Product_ByProductAndPackingIds || mode == SearchProductMode.Packing_ByProductAndPackingId)
                {
                    if (string.IsNullOrEmpty(packingId))
                        throw new Exception("При вызове получения товара c конкретной упаковкой из учетной системы код упаковки не может быть пустым.");
                }
                if (packingId == null)
                    packingId = "";
                string sesStr = "";
                if (AddSessionToEventCalls)
                {
                    ses = ServerSession.Add(di, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                    sesStr = SaveObjectToString(ses);
                }
                // The product's search value is cleared, and its counters are reset and started
                // before the call; StopSearch is called only just before the final return of a
                // converted result.
                Statistics.StatProduct pd = null;
                if (di != null)
                {
                    pd = ((Statistics)Statistics.Get()
                        .GetServer(manager.ServerId))
                        .GetAppInstance(Main.AppInstance)
                        .GetDevice(di)
                        .GetProduct(productCode);
                    ((Statistics)pd).SetValue("Alnotor.Statistics.Product.Search", null);
                    pd.ResetSearch();
                    pd.StartSearch();
                }
                object result = null;
                bool isDemo;
                // Arguments are {productCode, packingId, userId, (int)mode}, with sesStr appended
                // when sessions are on; for example, Product_ByIdentity sends 1 as the fourth
                // element.
                if (string.IsNullOrEmpty(sesStr))
                {
                    result = Invoke(productNotFound, new object[] { productCode, packingId,
                    userId, (int)mode }, di, out isDemo);
                }
                else
                {
                    result = Invoke(productNotFound, new object[] { productCode, packingId,
                    userId, (int)mode, sesStr }, di, out isDemo);
                }
                // Same 1C conversion step as in InvokeProductsNotFound, using the full field list
                // of the product schema.
                IConnector conn = manager.GetConnectorForMethod(productNotFound, true);
                if (OneC_Operations.IsOneCConnector(conn) && OneC_ObjectUtils.IsOneCListObject(result))
                {
                    object connection = conn.InvokeMethod(GET_CONNECTION_TO_MAIN_1C_BASE);
                    if (connection != null)
                        result = OneC_ObjectUtils.GetRowListFrom1CObject(connection, result, DataStorage.Serializer, Environment.Instance.ProductSchema.AllFields);
                }

                // Rows and object arrays are wrapped in a common IRowSource, so the mode switch
                // treats both the same way.
                if (result is IList<Row> || result is Object[])
                {
                    IRowSource rs = null;
                    if (result is IList<Row>)
                    {
                        rs = new RowsProductSource((IList<Row>)result);
                    }
                    else
                    {
                        rs = new ArrayProductSource((Object[])result);
                    }
                    switch (mode)
                    {
                        case SearchProductMode.Product_ByProductId:
                            result = ProductConvert.ConvertToProduct(rs, productCode, packingId, mode);
                            break;

                        // An identity lookup can match several packed products. Exactly one match
                        // is returned on its own, while zero or several matches are returned as
                        // the collection, so callers must accept both shapes.
                        case SearchProductMode.Product_ByIdentity:
                            PackedProductCollection ppc = ProductConvert.ConvertToPackedProducts(rs, productCode, packingId, mode);
                            if (ppc.Count == 1)
                            {
                                result = ppc[0];
                            }
                            else
                            {
                                result = ppc;
                            }
                            break;

                        case SearchProductMode.Product_ByProductAndPackingIds:
                            result = ProductConvert.ConvertToProduct(rs, productCode, packingId, mode);
                            break;

                        // In packing mode only the packing is returned, and nothing is registered
                        // with ProductsManager below.
                        case SearchProductMode.Packing_ByProductAndPackingId:
                            result = ProductConvert.ConvertToPacking(rs, productCode, packingId);
                            break;
                    }
                }
                else
                {
                    // For results that are neither rows nor arrays, XML strings are deserialised
                    // and an InvokeResult is unwrapped, so the type checks below see the payload.
                    result = LoadResult(result);
                    if (result is InvokeResult)
                        result = ((InvokeResult)result).Result;
                }

                if (result == null)
                    return null;
                if (result is String && (string)result == "")
                    return null;

                // Checks that the result type fits the mode and registers products with
                // ProductsManager for the device; a mismatch throws with the actual type name
                // after the statistics search has been started.
                switch (mode)
                {
                    case SearchProductMode.Product_ByProductId:
                        if (!(result is Product))
                        {
                            throw new Exception(string.Format(
                                "Для режима получения товара из учетной системы по коду корректным результатом является объект типа Product или null. Был возвращен объект типа {0}.",
                                result.GetType().Name));
                        }
                        ProductsManager.Register((Product)result, di);
                        break;

                    case SearchProductMode.Product_ByIdentity:
                        if (!(result is PackedProduct || result is PackedProductCollection))
                        {
                            throw new Exception(string.Format(
                                "Для режима получения товара из учетной системы по identity корректным результатом является объект типа PackedProduct, PackedProductCollection или null. Был возвращен объект типа {0}.",
                                result.GetType().Name));
                        }
                        // A single PackedProduct registers its Product; a collection registers the
                        // Product of each element, and an empty collection registers nothing.
                        if (result is PackedProduct)
                        {
                            ProductsManager.Register(((PackedProduct)result).Product, di);
                        }
                        else
                        {
                            foreach (PackedProduct pp in (PackedProductCollection)result)
                            {
                                ProductsManager.Register(pp.Product, di);
                            }
                        }
                        break;

                    case SearchProductMode.Product_ByProductAndPackingIds:
                        if (!(result is Product))
                        {
                            throw new Exception(string.Format(
                                "Для режима получения товара из учетной системы по коду товара и упаковки корректным результатом является объект типа Product или null. Был возвращен объект типа {0}.",
                                result.GetType().Name));
                        }
                        ProductsManager.Register((Product)result, di);
                        break;

                    case SearchProductMode.Packing_ByProductAndPackingId:
                        if (!(result is Packing))
                        {
                            throw new Exception(string.Format(
                                "Для режима получения упаковки для товара из учетной системы корректным результатом является объект типа Packing или null. Был возвращен объект типа {0}.",
                                result.GetType().Name));
                        }
                        break;
                }

                // Same small-serialization switch as in the batch lookup; a Packing matches none
                // of its cases and is left as it is.
                TurnOnSerializingForExternalSystem(result);

                if (isDemo)
                {
                    result = new InvokeResult() { Result = result, IsDemo = true, Wrapped = true };
                }
                if (pd != null)
                {
                    pd.StopSearch();
                }
                return result;
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
        }

        /// <summary>
        /// Dispatches on the runtime type to the typed overloads; any other type, including Packing
        /// and null, is ignored.
        /// </summary>
        static void TurnOnSerializingForExternalSystem(object result)
        {
            if (result is Product)
            {
                TurnOnSerializingForExternalSystem((Product)result);
            }
            else if (result is ProductCollection)
            {
                TurnOnSerializingForExternalSystem((ProductCollection)result);
            }
            else if (result is PackedProduct)
            {
                TurnOnSerializingForExternalSystem((PackedProduct)result);
            }
            else if (result is PackedProductCollection)
            {
                TurnOnSerializingForExternalSystem((PackedProductCollection)result);
            }
        }

        static void TurnOnSerializingForExternalSystem(PackedProductCollection pps)
        {
            foreach (PackedProduct pp in pps)
            {
                pp.TurnOnSmallSerializing(null);
            }
        }

        static void TurnOnSerializingForExternalSystem(PackedProduct pp)
        {
            pp.TurnOnSmallSerializing(null);
        }

        /// <summary>
        /// Products are switched with both boolean options true, as is each element of a
        /// ProductCollection below.
        /// </summary>
        static void TurnOnSerializingForExternalSystem(Product product)
        {
            product.TurnOnSmallSerializing(null, true, true);
        }

        static void TurnOnSerializingForExternalSystem(ProductCollection products)
        {
            foreach (Product prod in products)
            {
                prod.TurnOnSmallSerializing(null, true, true);
            }
        }

        /// <summary>
        /// Removes from obj, in place, every field whose name matches none of the allowed fields by
        /// field name, alias or uni, and keeps the order of the rest. The index steps back after
        /// each RemoveAt so that the field shifted into position i is checked too. For example,
        /// with fields [a, x, b] where only a and b are allowed, x is removed at i=1, i drops to 0
        /// and then rises to 1, and b is checked at index 1.
        /// </summary>
        static void FilterFields(Expandable obj, FieldInfoCollection flds)
        {
            for (int i = 0; i < obj.Fields.Count; i++)
            {
                FieldValue value = obj.Fields[i];
                if (flds.FindByFieldName(value.FieldName) == null && flds.FindByAlias(value.FieldName) == null && flds.FindByUni(value.FieldName) == null)
                {
                    obj.Fields.RemoveAt(i);
                    i--;
                }
            }
        }

        #endregion

        #endregion

        #region Java methods

        #region ProcessRequest

        #region Делегаты

        /// <summary>
        /// Signature for handlers that answer table queries in process; they receive the query with
        /// WhereRootElement already built by ParseWhereExpression.
        /// </summary>
        public delegate RowCollection InvokeProcessRequestDelegate(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, HttpContext context);
        public static event InvokeProcessRequestDelegate InvokeProcessRequestEvent = null;

        #endregion

        /// <summary>
        /// Operator precedence makes this (ErpSide and a ProcessRequest name) or any handler, so a
        /// handler alone is enough even for a table that is not on the ERP side.
        /// </summary>
        internal static bool IsExiststProcessRequestEvent(DocumentTableInfo tableInfo)
        {
            return tableInfo.ErpSide && !string.IsNullOrEmpty(ProcessRequest) || InvokeProcessRequestEvent != null;
        }

        /// <summary>
        /// Метод, возвращающий события запроса по таблицам документов.
        /// </summary>
        public static string ProcessRequest
        {
            get { return _strProcessRequest; }
            set { _strProcessRequest = value; }
        }

        /// <summary>
        /// Внутренний метод получения значений документов.
        /// </summary>
        /// <param name="dq">Object specifying document database request query.</param>
        /// <param name="tableInfo">Document table description.</param>
        /// <param name="di">Device for which the query is being made.</param>
        public static RowCollection InvokeProcessRequest(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, HttpContext context)
        {
            // The connector is tried first. Its rows are returned when non-empty or when no
            // handler exists, so an empty collection comes back only when there is no handler.
            // Otherwise handlers run in order: the first non-null answer wins, a handler that
            // throws is logged and skipped, and null is returned if none answers.
            RowCollection rows = InvokeProcessRequest_Connector(dq, tableInfo, di, context);
            if ((rows != null && rows.Count > 0) || InvokeProcessRequestEvent == null)
            {
                return rows;
            }
            // parse expression to tree structure
            ParseWhereExpression(dq);
            // invoke event
            foreach(InvokeProcessRequestDelegate del in InvokeProcessRequestEvent.GetInvocationList())
            {
                try
                {
                    rows = del(dq, tableInfo, di, context);
                    if (rows != null)
                    {
                        return rows;
                    }
                }
                catch(Exception ex)
                {
                    Log.Write("InvokeProcessRequestEvent", ex);
                }
            }
            return null;
        }

        /// <summary>
        /// parse where expression to tree structure with WhereRootElement property
        /// </summary>
        /// <param name="dq"></param>
        public static void ParseWhereExpression(DocumentQuery dq)
        {
            // The textual where expression is compiled and evaluated against a TableLocalScope
            // whose item is a DocumentQueryMathItem, and the QueryElement of the resulting item
            // becomes the root. A QueryItemGroup root is reduced first. A result of any other type
            // sets the root to null, and an empty expression leaves WhereRootElement unchanged.
            if (!string.IsNullOrEmpty(dq.SourceWhereExpression))
            {
                CompiledExpression compiled = CompiledExpression.Compile(dq.SourceWhereExpression);
                string tableName = dq.GetTableNameForWhereExpression();
                ActionSession s = new ActionSession();
                ILocalScope localScope = new TableLocalScope(tableName, new DocumentQueryMathItem(), s);
                object e = compiled.Evaluate(localScope, CompiledExpression.DefaultGlobalScope, new DocumentQueryMath());

                IQueryElement la = null;
                if (e is DocumentQueryMathItem)
                {
                    la = (e as DocumentQueryMathItem).QueryElement;
                    if (la is QueryItemGroup)
                    {
                        la = (la as QueryItemGroup).Reduce();
                    }
                }
                dq.WhereRootElement = la;
            }
        }

        /// <summary>
        /// Connector side of a table query. It builds the where tree on dq, sets dq.From to the
        /// table name, serialises dq to XML and sends it through _InvokeGet together with the
        /// table's fields. The returned rows are trimmed to the table's fields and then passed
        /// through dq.SelectLines. dq is changed in place, so callers afterwards see the new From
        /// and WhereRootElement.
        /// </summary>
        public static RowCollection InvokeProcessRequest_Connector(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, HttpContext context)
        {
            ServerSession ses = null;
            try
            {
                if (String.IsNullOrEmpty(ProcessRequest)) return null;

                // _InvokeGet creates, sends and removes a separate session of its own for the
                // actual connector call when sessions are on.
                if (AddSessionToEventCalls)
                {
                    ses = ServerSession.Add(di, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                    SaveObjectToString(ses);
                }

                // Builds WhereRootElement in the same way as ParseWhereExpression, before dq is
                // serialised.
                if (!string.IsNullOrEmpty(dq.SourceWhereExpression))
                {
                    CompiledExpression compiled = CompiledExpression.Compile(dq.SourceWhereExpression);
                    string tableName = dq.GetTableNameForWhereExpression();
                    ActionSession s = new ActionSession();
                    ILocalScope localScope = new TableLocalScope(tableName, new DocumentQueryMathItem(), s);
                    object e = compiled.Evaluate(localScope, CompiledExpression.DefaultGlobalScope, new DocumentQueryMath());

                    IQueryElement la = null;
                    if (e is DocumentQueryMathItem)
                    {
                        la = (e as DocumentQueryMathItem).QueryElement;
                        if (la is QueryItemGroup)
                        {
                            la = (la as QueryItemGroup).Reduce();
                        }
                    }
                    dq.WhereRootElement = la;
                }

                // correct From property
                dq.From = tableInfo.Name;

                // convert to xml 
                string stringDQ = SaveObjectToString(dq);
                bool isDemo;
                // получим данные
                IList<Row> rows = _InvokeGet(ProcessRequest, stringDQ, tableInfo.Fields, di, context, out isDemo) as IList<Row>;
                // The result is cast with as, so an object array or any other shape than a row
                // list counts as no result.
                if (rows == null) return null;

                RowCollection rcErp = new RowCollection();
                // remove unusable fields
                foreach (Row row in rows)
                {
                    FilterFields(row, tableInfo.Fields);
                    rcErp.Add(row);
                }
                // The SelectLines result is also cast with as, so a return of another type gives
                // null.
                return dq.SelectLines(rcErp, new ActionSession()) as RowCollection;
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
        }
        #endregion

        #region GetServerCollection

        /// <summary>
        /// Fetches a server collection described by strObject through the GetCollection connector
        /// method, with arguments {strObject} or {strObject, sesStr}. The result is deserialised
        /// only when it is an XML string, and an InvokeResult is returned still wrapped, unlike in
        /// the product lookups. An unset method name gives null.
        /// </summary>
        public static object InvokeGetServerCollection(string strObject, DeviceInfo di,
            HttpContext context)
        {
            ServerSession ses = null;
            try
            {
                if (String.IsNullOrEmpty(GetCollection)) return null;
                string sesStr = "";
                if (AddSessionToEventCalls)
                {
                    ses = ServerSession.Add(di, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                    sesStr = SaveObjectToString(ses);
                }
                bool isDemo;

                object result = null;
                if (string.IsNullOrEmpty(sesStr))
                {
                    result = Invoke(GetCollection, new object[] { strObject }, di,
                                out isDemo);
                }
                else
                {
                    result = Invoke(GetCollection, new object[] { strObject, sesStr }, di,
                                out isDemo);
                }

                result = LoadResult(result);
                return result;
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
        }

        public static string GetCollection
        {
            get { return _strGetCollection; }
            set { _strGetCollection = value; }
        }

        #endregion

        #region GetServerCollectionItems

        /// <summary>
        /// Sends the serialised request to the GetCollectionItems method through _InvokeGet with
        /// the full product schema, then converts the reply into a PackedProductCollection with
        /// _ConvertProductsRequestResult; the result is null when no name is set or the reply has
        /// none of the handled shapes.
        /// </summary>
        public static PackedProductCollection InvokeGetServerCollectionItems(ServerCollectionRequest request, DeviceInfo di,
            HttpContext context)
        {
            ServerSession ses = null;
            try
            {
                if (String.IsNullOrEmpty(GetCollectionItems)) return null;
                if (AddSessionToEventCalls)
                {
                    ses = ServerSession.Add(di, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                    SaveObjectToString(ses);
                }
                bool isDemo;

                string sr = SaveObjectToString(request);
                return _ConvertProductsRequestResult(_InvokeGet(GetCollectionItems, sr,
                    Environment.Instance.ProductSchema.AllFields,
                    di, context, out isDemo));
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
        }

        public static string GetCollectionItems
        {
            get { return _strGetCollectionItems; }
            set { _strGetCollectionItems = value; }
        }

        #endregion

        #region GetServerCollectionCount

        /// <summary>
        /// Returns the item count reported by the GetCollectionCount method, sent as {infoStr} or
        /// {infoStr, sesStr}. -1 is returned both when no method is configured and when Convertion
        /// cannot turn the reply into an int, so -1 also stands for an unusable answer.
        /// </summary>
        public static int InvokeGetServerCollectionCount(ServerCollectionInfo info, DeviceInfo di, HttpContext context)
        {
            ServerSession ses = null;
            try
            {
                if (String.IsNullOrEmpty(GetCollectionCount))
                    return -1;
                string sesStr = "";
                if (AddSessionToEventCalls)
                {
                    ses = ServerSession.Add(di, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                    sesStr = SaveObjectToString(ses);
                }
                bool isDemo;

                string infoStr = SaveObjectToString(info);
                object result = null;
                if (string.IsNullOrEmpty(sesStr))
                {
                    result = Invoke(GetCollectionCount, new object[] { infoStr }, di, out isDemo);
                }
                else
                {
                    result = Invoke(GetCollectionCount, new object[] { infoStr, sesStr }, di, out isDemo);
                }

                int res = -1;
                if (Convertion.CanConvert(result, typeof(int)))
                {
                    res = (int)Convertion.Convert(result, typeof(int));
                }

                return res;
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
        }

        public static string GetCollectionCount
        {
            get { return _strGetCollectionCount; }
            set { _strGetCollectionCount = value; }
        }
        #endregion

        #region Common302.1C_methods


        /// <summary>
        /// Десерилиазация строки.
        /// </summary>
        /// <param name="result">Строка для десериализации.</param>
        /// <returns>Десериализованный объект.</returns>
        private static object LoadResult(object result)
        {
            // Only strings that begin with the XML declaration are deserialised; other strings, an
            // InvokeResult and all other objects pass through unchanged.
            if (result == null)
                return null;
            if (result is InvokeResult)
                return result;
            if (result is String && ((string)result).StartsWith("<?xml"))
                return LoadObjectFromString((string)result);
            return result;
        }

        private static object LoadObjectFromString(string objectXml)
        {
            try
            {
                // Null or empty text gives null; a deserialisation error is logged together with
                // the full text and rethrown with its original stack.
                if (objectXml == null || objectXml == "")
                    return null;
                return DataStorage.Serializer.Deserialize(objectXml);
            }
            catch (Exception exc)
            {
                Log.Write("Не удалось десериализовать строку " + objectXml, exc);
                throw;
            }
        }

        private static string SaveObjectToString(object obj)
        {
            try
            {
                // Null serialises to an empty string, which callers read as "no session" and
                // answer by sending the shorter argument list; a serialisation error is logged
                // with the object's text and type name and then rethrown.
                if (obj == null)
                    return "";
                return DataStorage.Serializer.Serialize(obj);
            }
            catch (Exception exc)
            {
                Log.Write(string.Format("Не удалось сериализовать объект '{0}({1})' в строку.", obj.ToString(),
                    obj.GetType().Name),
                    exc);
                throw;
            }
        }

        #endregion

        #endregion

        #region RealCameras Methods

        #region GetDocument

        /// <summary>
        /// Applied to documents that come from handlers. When the auto-exchange licence check
        /// returns a message, the document is cut to its first three declared items and marked
        /// Demo; for example, 5 items become items 0 to 2. The device's warehouse and user are then
        /// stamped onto the document. A null document is ignored, and a null DeviceInfo sends an
        /// empty device id to the check.
        /// </summary>
        private static void CheckDocumetLicense(Document doc, DeviceInfo di)
        {
            if (doc == null)
                return;
            if (!string.IsNullOrEmpty(DataStorage.intCheckLicenseForAutoExchange(di != null ? di.DeviceId : "", "", null)))
            {
                while (doc.DeclaredItems.Count > 3)
                {
                    doc.DeclaredItems.RemoveAt(doc.DeclaredItems.Count - 1);
                }
                doc.LicenseStatus = (int) Document.LicenseStatusEnum.Demo;
            }
            if (di != null)
            {
                doc.WarehouseId = di.WarehouseId;
                doc.UserId = di.UserId;
            }
        }

        /// <summary>
        /// The connector path is tried first, and handlers run only when it yields null. The first
        /// non-null handler result is returned; if it is a Document, it goes through
        /// CheckDocumetLicense first. A handler exception is logged and the next handler is tried,
        /// and null comes back when none answers.
        /// </summary>
        public static object InvokeGetDocument(string identity, string documentTypeName,
            GetDocumentMode mode, DeviceInfo di, HttpContext context)
        {
            object res = InvokeGetDocument_Connector(identity, documentTypeName, mode, di, context);
            if (res != null || GetDocumentEvent == null)
            {
                return res;
            }
            foreach(GetDocumentDelegate del in GetDocumentEvent.GetInvocationList())
            {
                try
                {
                    object result = del(identity, documentTypeName, mode, di, context);
                    if (result != null)
                    {
                        CheckDocumetLicense(result as Document, di);
                        return result;
                    }
                }
                catch(Exception ex)
                {
                    Log.Write(ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Метод, возвращающий событие получения документа по коду.
        /// </summary>
        /// <param name="identity">Идентификатор документа.</param>
        /// <param name="documentTypeName">Имя типа документа</param>
        /// <param name="mode">Режим получения документа.</param>
        /// <param name="di">Информация об устройстве.</param>
        /// <returns></returns>
        public static object InvokeGetDocument_Connector(string identity, string documentTypeName, GetDocumentMode mode,
            DeviceInfo di, HttpContext context)
        {
            // Returns null before any session work when no name is set; the arguments are {userId,
            // identity, documentTypeName, (int)mode}, plus sesStr when sessions are on.
            if (string.IsNullOrEmpty(GetDocument)) return null;
            ServerSession ses = null;
            try
            {
                string userId = di != null ? di.UserId : "";
                string deviceId = di != null ? di.DeviceId : "";
                string sesStr = "";
                if (AddSessionToEventCalls)
                {
                    ses = ServerSession.Add(di, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                    sesStr = SaveObjectToString(ses);
                }
                object result = null;
                bool isDemo;
                if (string.IsNullOrEmpty(sesStr))
                {
                    result = Invoke(GetDocument,
                                    new object[] {userId, identity, documentTypeName, (int) mode}, di,
                                    out isDemo);
                }
                else
                {
                    result = Invoke(GetDocument,
                                    new object[] {userId, identity, documentTypeName, (int) mode, sesStr}, di,
                                    out isDemo);
                }
                result = LoadResult(result);
                // An InvokeResult is returned still wrapped when its payload is null or is neither
                // a Document nor a DocumentDescriptionCollection. Otherwise it is unwrapped, and
                // its own demo flag gives way to the licence logic below.
                if (result is InvokeResult)
                {
                    InvokeResult invokeResult = (InvokeResult) result;
                    if (invokeResult.Result == null)
                    {
                        return invokeResult;
                    }
                    if (!(invokeResult.Result is Document || invokeResult.Result is DocumentDescriptionCollection))
                    {
                        return invokeResult;
                    }
                    result = invokeResult.Result;
                }

                // A description collection is returned without licence trimming or device
                // stamping.
                if (result is DocumentDescriptionCollection)
                {
                    return result;
                }

                Document doc = result as Document;
                // Any other result type, including a string that is not XML, gives null.
                if(doc == null) return null;

                // The auto-exchange check is skipped when Invoke has already reported demo; either
                // source leads to the same trimming to three declared items and the Demo status.
                string license = "";
                if (!isDemo)
                { 
                     license = DataStorage.intCheckLicenseForAutoExchange(deviceId, "", null);
                }
                if (isDemo || !string.IsNullOrEmpty(license))
                {
                    while (doc.DeclaredItems.Count > 3)
                    {
                        doc.DeclaredItems.RemoveAt(doc.DeclaredItems.Count - 1);
                    }
                    doc.LicenseStatus = (int) Document.LicenseStatusEnum.Demo;
                }

                if (di != null)
                {
                    doc.WarehouseId = di.WarehouseId;
                    doc.UserId = di.UserId;
                }
                // DistributeByBarcode is set only on documents from the connector, not on those
                // returned by handlers.
                doc.DistributeByBarcode = true;
                return doc;
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
        }
        #endregion

        #region GetDocumentList

        /// <summary>
        /// Appends each description from source whose Id is not yet in hs and records that Id, so
        /// across several calls the first occurrence wins and arrival order is kept; for example,
        /// with A already seen, a source {A, B, B} adds B once. A null source adds nothing.
        /// </summary>
        private static void LoadGetDocumentsList(DocumentDescriptionCollection target, DocumentDescriptionCollection source, HashSet<string> hs)
        {
            if(source == null)
            {
                return;
            }
            foreach(DocumentDescription dd in source)
            {
                if(hs.Contains(dd.Id))
                {
                    continue;
                }
                hs.Add(dd.Id);
                target.Add(dd);
            }
        }

        /// <summary>
        /// Public entry point; the connector call and the merging with handler results happen in
        /// InvokeGetDocumentsList_EventHandlers.
        /// </summary>
        public static DocumentDescriptionCollection InvokeGetDocumentsList(string documentTypeName, DeviceInfo di, HttpContext context)
        {
            return InvokeGetDocumentsList_EventHandlers(documentTypeName, di, context);
        }

        private static DocumentDescriptionCollection InvokeGetDocumentsList_EventHandlers(string documentTypeName, DeviceInfo di, HttpContext context)
        {
            DocumentDescriptionCollection dd = InvokeGetDocumentsList_IConnector(documentTypeName, di, context);
            // Without handlers, the connector's collection is returned unchanged (or null), with
            // no removal of duplicates. With handlers, a new collection is built: connector
            // entries come first, then each handler's entries in invocation order, with duplicates
            // dropped by Id; a handler that throws is logged and skipped.
            if(GetDocumentsListEvent == null)
            {
                return dd;
            }
            HashSet<string> documentIds = new HashSet<string>();
            DocumentDescriptionCollection result = new DocumentDescriptionCollection();
            LoadGetDocumentsList(result, dd, documentIds);
            foreach(GetDocumentsListDelegate del in GetDocumentsListEvent.GetInvocationList())
            {
                try
                {
                    DocumentDescriptionCollection dd2 = del(documentTypeName, di, context);
                    LoadGetDocumentsList(result, dd2, documentIds);
                }
                catch(Exception ex)
                {
                    Log.Write(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Invoke method for getting documents headers from sql source
        /// </summary>
        private static DocumentDescriptionCollection InvokeGetDocumentsList_IConnector(string documentTypeName, DeviceInfo di, HttpContext context)
        {
            // Arguments are {userId, documentTypeName}, plus sesStr when sessions are on. The
            // reply is deserialised, unwrapped from InvokeResult and cast with as, so any other
            // type gives null.
            if(string.IsNullOrEmpty(GetDocumentsList))
            {
                return null;
            }
            ServerSession ses = null;
            try
            {
                string userId = di != null ? di.UserId : "";
                string sesStr = "";
                if (AddSessionToEventCalls)
                {
                    ses = ServerSession.Add(di, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                    sesStr = SaveObjectToString(ses);
                }

                object result = null;
                bool isDemo;
                if (string.IsNullOrEmpty(sesStr))
                {
                    result = Invoke(GetDocumentsList, new object[] { userId, documentTypeName }, di, out isDemo);
                }
                else
                {
                    result = Invoke(GetDocumentsList, new object[] { userId, documentTypeName, sesStr }, di, out isDemo);
                }
                result = LoadResult(result);
                if(result is InvokeResult)
                {
                    result = ((InvokeResult) result).Result;
                }
                if(result == null)
                {
                    return null;
                }
                return result as DocumentDescriptionCollection;
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
        }
        #endregion

        #region Products

        public static string GetProductsList
        {
            get { return _strGetProductsList; }
            set { _strGetProductsList = value; }
        }

        public static string FindProductsByPartOfName
        {
            get { return _strFindProductsByPartOfName; }
            set { _strFindProductsByPartOfName = value; }
        }

        /// <summary>
        /// Calls tableInfo.Method through _InvokeGet with a null parameter and copies the returned
        /// rows into a new RowCollection; null is returned when the method is unset or gives
        /// nothing. The hard cast means an object-array reply throws InvalidCastException instead
        /// of giving null.
        /// </summary>
        public static RowCollection InvokeGetQueryResult(DocumentTableInfo tableInfo, DeviceInfo deviceInfo,
            HttpContext context, out bool isDemo)
        {
            IList<Row> rows = (IList<Row>)_InvokeGet(tableInfo.Method, null, tableInfo.Fields, deviceInfo, context, out isDemo);
            if (rows == null)
                return null;

            RowCollection result = new RowCollection();
            foreach (Row row in rows)
            {
                result.Add(row);
            }
            return result;
        }

        /// <summary>
        /// Sends strParam as the first argument to the named method through _InvokeGet, then
        /// normalises the reply into a PackedProductCollection.
        /// </summary>
        public static IList InvokeGetProductsList(string strMethod, FieldInfoCollection fields, DeviceInfo deviceInfo,
            string strParam, HttpContext context, out bool isDemo)
        {
            return _ConvertProductsRequestResult(_InvokeGet(strMethod, strParam, fields, deviceInfo, context, out isDemo));
        }

        /// <summary>
        /// Normalises the shapes a connector can return. An XML string is deserialised and cast to
        /// PackedProductCollection, where an empty string gives null and a different type throws
        /// InvalidCastException. Rows and object arrays go through ProductConvert, and a list of
        /// PackedProduct is wrapped into a new collection. Any other shape, including null, gives
        /// null, and a non-null result is switched to small serialization.
        /// </summary>
        private static PackedProductCollection _ConvertProductsRequestResult(object objResult)
        {
            PackedProductCollection ppc = null;

            if (objResult is string)
            {
                ppc = (PackedProductCollection)LoadObjectFromString((string)objResult);
            }
            else if (objResult is IList<Row>)
            {
                ppc = ProductConvert.ConvertToPackedProducts((IList<Row>)objResult);
            }
            else if (objResult is IList<PackedProduct>)
            {
                IList<PackedProduct> source = (IList<PackedProduct>)objResult;
                PackedProductCollection target = new PackedProductCollection();
                target.Wrap(source);
                ppc = target;
            }
            else if (objResult is Object[])
            {
                ppc = ProductConvert.ConvertToPackedProducts(objResult as Object[]);
            }

            if(ppc != null){
                TurnOnSerializingForExternalSystem(ppc);
            }

            return ppc;
        }

        private static object _InvokeGet(string strMethod, string strParam, FieldInfoCollection fields, DeviceInfo deviceInfo, 
            HttpContext context,
            out bool isDemo)
        {
            // Unlike Invoke, this always sends exactly {strParam, UserId, sesStr}, never appends
            // the DeviceInfo and records no statistics. sesStr is null rather than empty when
            // sessions are off, and the session exists only while InvokeMethod runs. A name that
            // resolves to no connector gives null.
            isDemo = false;

            if (string.IsNullOrEmpty(strMethod))
                return null;

            IConnector conn = manager.GetConnectorForMethod(strMethod, true);
            if (conn == null) return null;

            string UserId = String.Empty;
            if (deviceInfo != null)
            { 
                // The licence check needs a DeviceInfo; without one, isDemo stays false and UserId
                // is an empty string.
                if (!String.IsNullOrEmpty(DataStorage.intCheckLicenseForRemoteCalls(deviceInfo.DeviceId, conn,
                                                                                    deviceInfo.DocumentTypeName,
                                                                                    null)))
                    isDemo = true;
                UserId = deviceInfo.UserId;
            }
            string sesStr = null;
            ServerSession ses = null;
            if (AddSessionToEventCalls)
            {
                ses = ServerSession.Add(deviceInfo, context == null || context.Request == null ? "" : context.Request.UserHostAddressSafe(), DataStorage.AppInstance.Id);
                sesStr = SaveObjectToString(ses);
            }
            object result;
            try
            {
                result = manager.InvokeMethod(strMethod, new object[] { strParam, UserId, sesStr });
            }
            finally
            {
                if (ses != null)
                    ServerSession.Remove(ses.Id);
            }
            if (result == null)
                return null;

            // Object arrays are returned before the 1C step, so only non-array results from a 1C
            // connector are turned into rows. A missing 1C connection throws here, whereas the
            // product lookups leave the result unconverted in that case.
            if (result is object[])
                return result;

            if (OneC_Operations.IsOneCConnector(conn))
            {
                object connection = conn.InvokeMethod(GET_CONNECTION_TO_MAIN_1C_BASE);
                if (connection == null)
                    throw new Exception("Can't get AppDispatch object");
                return OneC_ObjectUtils.GetRowListFrom1CObject(connection, result, DataStorage.Serializer, fields);
            }

            // Results from other connectors pass through unconverted, and each caller decides
            // which shapes it accepts.
            return result;
        }

        #endregion
        #endregion


        /// <summary>
        /// Starts false. When on, the Invoke* methods and _InvokeGet create a ServerSession for the
        /// caller's device and address around each outbound call, serialise it to XML, and remove
        /// it in a finally block.
        /// </summary>
        static bool _addSessionToEventCalls = false;
        /// <summary>
        /// Add current ServerSession to event calls (DocumentCheck, ProductCheck etc)
        /// </summary>
        public static bool AddSessionToEventCalls
        {
            get { return _addSessionToEventCalls; }
            set { _addSessionToEventCalls = value; }
        }
    }
}
