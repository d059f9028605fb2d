using System;
using System.Collections.Generic;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity
{
    /// <summary> @ru Параметры событий обмена. @en Parameters of the exchange events. @md5 e8129fea9ad97eab162d5bc8bee0e7f0
    /// </summary>
    public class ServerEventParams
    {
        private readonly DeviceInfo di;
        private readonly string documentType;
        private readonly object[] customParameters;
        private readonly bool addSessionToEventCalls;
        private readonly string clientIp;
        private readonly string appInstanceId;
        private readonly FieldInfoCollection fields;

        /// <summary> @ru Параметры событий обмена. @en Parameters of the exchange events. @md5 b88a5ab6416bddf2724da4c62a47e0b9
        /// </summary>
        /// <param name="di">@ru Информация об устройстве.@en Information about the device. @md5 5542047d4b621096ffa46291b768f21c</param>
        /// <param name="documentType">@ru Тип документа.@en Document type. @md5 1386fbc7f0898aed402801e08aa97605</param>
        /// <param name="customParameters">@ru Пользовательские параметры. @en Custom parameters. @md5 4909fe5fce1aa714e32dc2619f69d7f8</param>
        /// <param name="addSessionToEventCalls">@ru Добавлять ли ID сессии в вызовы событий.@en Whether to add session ID to the calling of events. @md5 fb6683c6dcf80278e5ca666e253b8e21</param>
        /// <param name="clientIp">@ru Адрес клиента.@en Client's address. @md5 ee81d6ecb3e2f912be002288a6c421fd</param>
        /// <param name="appInstanceId">@ru Уникальный класса.@en Unique class. @md5 f0fc2de095985c5b2d2b4ae641740404</param>
        /// <param name="fields">@ru Дополнительная информация.@en Additional information. @md5 a1ebbb069e96afce25f65849c5681f6c</param>
        public ServerEventParams(
            DeviceInfo di, string documentType, object[] customParameters, bool addSessionToEventCalls, string clientIp, string appInstanceId, FieldInfoCollection fields)
        {
            // Only the chained constructors pass nulls here: fields is null unless the
            // seven-argument overload is used, and the three-argument overload also leaves
            // clientIp and appInstanceId null and turns session passing off.
            this.di = di;
            this.documentType = documentType;
            this.customParameters = customParameters;
            this.addSessionToEventCalls = addSessionToEventCalls;
            this.clientIp = clientIp;
            this.appInstanceId = appInstanceId;
            this.fields = fields;
        }

        /// <summary> @ru Параметры событий обмена. @en Parameters of the exchange events. @md5 548791e096ce99c489690f58e954fefc
        /// </summary>
        /// <param name="di">@ru Информация об устройстве.@en Information about the device. @md5 5542047d4b621096ffa46291b768f21c</param>
        /// <param name="documentType">@ru Тип документа.@en Document type. @md5 1386fbc7f0898aed402801e08aa97605</param>
        /// <param name="customParameters">@ru Пользовательские параметры. @en Custom parameters. @md5 4909fe5fce1aa714e32dc2619f69d7f8</param>
        /// <param name="addSessionToEventCalls">@ru Добавлять ли ID сессии в вызовы событий.@en Whether to add session ID to the calling of events. @md5 fb6683c6dcf80278e5ca666e253b8e21</param>
        /// <param name="clientIp">@ru Адрес клиента.@en Client's address. @md5 ee81d6ecb3e2f912be002288a6c421fd</param>
        /// <param name="appInstanceId">@ru Уникальный класса.@en Unique class. @md5 f0fc2de095985c5b2d2b4ae641740404</param>
        public ServerEventParams(
            DeviceInfo di,
            string documentType,
            object[] customParameters,
            bool addSessionToEventCalls,
            string clientIp,
            string appInstanceId) :
            this(di, documentType, customParameters, addSessionToEventCalls, clientIp, appInstanceId, null)
        {
        }

        /// <summary> @ru Параметры событий обмена. @en Parameters of the exchange events. @md5 c1debb132c9400f4c47c4b68aa09607b
        /// </summary>
        /// <param name="di">@ru Информация об устройстве.@en Information about the device. @md5 5542047d4b621096ffa46291b768f21c</param>
        /// <param name="documentType">@ru Тип документа.@en Document type. @md5 1386fbc7f0898aed402801e08aa97605</param>
        /// <param name="customParameters">@ru Пользовательские параметры. @en Custom parameters. @md5 4909fe5fce1aa714e32dc2619f69d7f8</param>
        public ServerEventParams(DeviceInfo di, string documentType, object[] customParameters)
            : this(di, documentType, customParameters, false, null, null)
        {
        }

        /// <summary> @ru Демо??? @en Demo??? @md5 5af02c7616c99111efd5fa29687db4fa
        /// </summary>
        public bool IsDemo { get; set; }

        /// <summary> @ru Информация об устройстве.@en Information about the device. @md5 40dc14ed08f261b9f3ff2a17d1e093ab
        /// </summary>
        public DeviceInfo DeviceInfo { get { return di; } }

        /// <summary> @ru Тип документа.@en Document type. @md5 72f83d6fe64ce07d1ebc428cedc8efbc
        /// </summary>
        public string DocumentType
        {
            get
            {
                // An empty or null type falls back to the device's document type name, so handlers
                // still get a type when the caller gave none; with no device the stored value
                // comes back as is.
                if (string.IsNullOrEmpty(this.documentType) && this.di != null)
                    return di.DocumentTypeName;

                return this.documentType;
            }
        }

        /// <summary> @ru Пользовательские параметры. @en Custom parameters. @md5 b0626750655c29b7430bb5c2eab8c836
        /// </summary>
        public object[] CustomParameters { get { return this.customParameters; } }

        /// <summary> @ru Добавлять ли ID сессии в вызовы событий.@en Whether to add session ID to the calling of events. @md5 a49fb3c49708d5a64b3e4f933d83858f
        /// </summary>
        public bool AddSessionToEventCalls { get { return this.addSessionToEventCalls; } }

        /// <summary> @ru Адрес клиента.@en Client's address. @md5 e08432745800de7e660486c1f3f1e22b
        /// </summary>
        public string ClientIp { get { return this.clientIp; } }

        /// <summary> @ru Уникальный класса.@en Unique class. @md5 6ba45cb9f254bc2924c7738f7d8c81ef
        /// </summary>
        public string AppInstanceId { get { return appInstanceId; } }

        /// <summary> @ru Дополнительная информация.@en Additional information. @md5 dcf6597d2aa8831706dbb341b237d3be
        /// </summary>
        public FieldInfoCollection Fields { get { return this.fields; } }

        /// <summary> @ru Возвращает пользовательские параметры события, собранные в массиве.
        /// </summary>
        /// <param name="eventType">@ru Тип события.</param>
        public object[] GetOldStyleConnectorParameters(EventType eventType)
        {
            // Event types not listed below return null, so callers must treat a null array as "no
            // flat argument list for this event".
            object[] args = null;
            switch (eventType)
            {
                case EventType.DocumentAppointed:
                case EventType.DocumentAdded:
                case EventType.DocumentAdding:
                case EventType.DocumentAppointing:
                case EventType.DocumentChanged:
                case EventType.DocumentReleased:
                case EventType.DocumentRemoved:
                    args = GetOldStyleDocumentEventParameters();
                    break;
                case EventType.DocumentFinished:
                    // Finished documents are reported to flat handlers without the user id, so the
                    // list is just the id plus the optional session value.
                    args = GetOldStyleDocumentEventParameters(false);
                    break;
                case EventType.ListDocuments:
                    args = GetOldStyleDocumentListParameters();
                    break;
                case EventType.GetDocument:
                    args = GetOldStyleDocumentParameters();
                    break;
                case EventType.ProductNotFound:
                    args = GetOldStyleProductParameters();
                    break;
                case EventType.ProductsNotFound:
                    args = GetOldStyleProductsParameters();
                    break;
                case EventType.TableRequest:
                case EventType.ListProducts:
                case EventType.GetProductByPartOfName:
                    args = GetOldStyleSearchParameters();
                    break;
            }
            return args;
        }

        /// <summary> @ru Возвращает пользовательские параметры события, собранные в массиве в порядке выполнения.
        /// </summary>
        /// <param name="eventType">@ru Тип события.</param>
        /// <param name="prevRes">@ru Результат последней операции.</param>
        public object[] GetOrderedConnectorParameters(EventType eventType, ServerEventResult prevRes)
        {
            // Unlisted event types return null here as well; the ordered and flat lists cover
            // different sets of events.
            object[] args = null;
            switch (eventType)
            {
                case EventType.DocumentAppointed:
                case EventType.DocumentAdded:
                case EventType.DocumentAdding:
                case EventType.DocumentAppointing:
                case EventType.DocumentChanged:
                case EventType.DocumentReleased:
                case EventType.DocumentRemoved:
                    args = this.GetDocumentEventParameters();
                    break;
                case EventType.DocumentFinished:
                    // Unlike the other document events, a finished document gets a fixed five-slot
                    // list instead of every custom parameter.
                    args = GetDocumentCompletedOrderedParameters();
                    break;
                case EventType.ListDocuments:
                    args = this.GetDocumentEventParameters();
                    break;
                case EventType.GetDocument:
                    // The previous event's result is handed on so a document it produced can reach
                    // this handler as a list.
                    args = GetDocumentEventOrderedParametersWithDocsList(prevRes);
                    break;
                case EventType.TableRequest:
                case EventType.ProductNotFound:
                case EventType.ProductsNotFound:
                case EventType.ListProducts:
                case EventType.GetProductByPartOfName:
                    args = GetGeneralEventParameters();
                    break;
            }
            return args;
        }

        /// <summary> @ru Собирает набор параметров, передаваемый в обработчики события, отправленного со стороны узла.
        /// </summary>
        public static object[] GetDocumentEventParameters(ISerializer serializer, string docId,
            DeviceInfo di, bool addSessionXml = true, bool withUserId = true)
        {
            object[] args;

            // The session slot is always sent as an empty string; the flag only decides whether
            // the slot exists, which changes how many arguments the handler gets.
            string sessionXml = "";
            // Four shapes result: with user id and session gives three items, neither gives only
            // the document id.
            if (withUserId)
                if (addSessionXml)
                    args = new object[] { docId, di?.UserId, sessionXml };
                else
                    args = new object[] { docId, di?.UserId };
            else
                if (addSessionXml)
                    args = new object[] { docId, sessionXml };
                else
                    args = new object[] { docId };

            return args;
        }

        /// <summary> @ru Собирает набор параметров события @md5 54d5577fde12e38a47466e19c8865a30
        /// </summary>
        public static object[] GetDocumentListParameters(ISerializer serializer, string documentType,
            DeviceInfo di, bool addSessionXml = true)
        {
            object[] args;

            // The session slot carries an empty string and is appended last, so turning it off
            // shortens the list by one without moving the other items.
            string sessionXml = "";
            if (addSessionXml)
                args = new object[] { di?.UserId, documentType, sessionXml };
            else
                args = new object[] { di?.UserId, documentType };

            return args;
        }

        /// <summary> @ru Собирает набор параметров события @md5 d6c6b4c14c88d53bdc6d3d8c425f407f
        /// </summary>
        public static object[] GetDocumentByIdentityParameters(ISerializer serializer, string identity, int mode, string documentType,
            DeviceInfo di, bool addSessionXml = true)
        {
            object[] args;

            // Order is user id, identity, document type, mode, then the optional session slot;
            // handlers bind by position, so the order must stay fixed.
            string sessionXml = "";
            if (addSessionXml)
                args = new object[] { di?.UserId, identity, documentType, mode, sessionXml };
            else
                args = new object[] { di?.UserId, identity, documentType, mode };

            return args;
        }

        /// <summary> @ru Собирает набор параметров события @md5 393255b7851d8025b517d45c3b23cf4a
        /// </summary>
        public static object[] GetProductParameters(ISerializer serializer, string productId, string packingId, int mode,
            DeviceInfo di, bool addSessionXml = true)
        {
            object[] args;

            // Same layout as the barcode variant below; product and packing come before the user
            // id.
            string sessionXml = "";

            if (addSessionXml)
                args = new object[] { productId, packingId, di?.UserId, mode, sessionXml };
            else
                args = new object[] { productId, packingId, di?.UserId, mode };

            return args;
        }

        /// <summary> @ru Собирает набор параметров события @md5 72a5fccd28ae14032aae6a40b96909ed
        /// </summary>
        public static object[] GetProductByBarcodeParameters(ISerializer serializer, string productId, string packingId, int mode,
            DeviceInfo di, BarcodeData barcodeData = null, bool addSessionXml = true)
        {
            object[] args;

            // The barcode data is accepted but not placed in the list, so the result matches the
            // plain product variant.
            string sessionXml = "";
            if (addSessionXml)
                args = new object[] { productId, packingId, di?.UserId, mode, sessionXml };
            else
                args = new object[] { productId, packingId, di?.UserId, mode };

            return args;
        }

        /// <summary> @ru Собирает набор параметров события @md5 4a0d4057e51683f4d2df908c49481b98
        /// </summary>
        public static object[] GetProductsParameters(ISerializer serializer, string[] productIds, string[] packingIds,
            DeviceInfo di, bool addSessionXml = true)
        {
            object[] args;

            // The id arrays are passed as single items, not spread, so a handler gets two array
            // arguments whatever their length.
            string sessionXml = "";
            if (addSessionXml)
                args = new object[] { productIds, packingIds, di?.UserId, sessionXml };
            else
                args = new object[] { productIds, packingIds, di?.UserId };

            return args;
        }

        /// <summary> @ru Собирает набор параметров события @md5 fb705f89b92c20fa046e8e7da14a5d17
        /// </summary>
        public static object[] GetSearchParameters(ISerializer serializer, string searchStr,
            DeviceInfo di, bool addSessionXml = true)
        {
            object[] args;

            // Search text goes first and the user id second, the reverse of the document list
            // layout.
            string sessionXml = "";
            if (addSessionXml)
                args = new object[] { searchStr, di?.UserId, sessionXml };
            else
                args = new object[] { searchStr, di?.UserId };

            return args;
        }

        /// <summary> @ru Собирает набор параметров события @md5 ad3df9c46b0b9cc09b543330b369ec18
        /// </summary>
        public static object[] GetCellParameters(ISerializer serializer, string identity, string warehouseId,
            DeviceInfo di, bool addSessionXml = true)
        {
            object[] args;

            // Cell identity and warehouse come before the user id; the session slot, when added,
            // is always the last item.
            string sessionXml = "";
            if (addSessionXml)
                args = new object[] { identity, warehouseId, di?.UserId, sessionXml };
            else
                args = new object[] { identity, warehouseId, di?.UserId };

            return args;
        }

        /// <summary> @ru Собирает набор параметров события @md5 35579d892f6e2c52ef06ebf9b2731d89
        /// </summary>
        public object[] GetDocumentEventParameters()
        {
            // The custom parameters must not be null here, since their length sizes the array.
            object[] customPars = this.CustomParameters;
            // Two leading slots hold the device and document type, so three custom parameters give
            // a five-item list.
            object[] args = new object[customPars.Length + 2];

            args[0] = this.DeviceInfo;
            args[1] = this.DocumentType;
            // Custom parameters are copied in their own order right after the two leading slots.
            for (int i = 2; i < args.Length; i++)
                args[i] = customPars[i - 2];

            return args;
        }

        /// <summary> @ru Собирает набор общих параметров события
        /// </summary>
		/// <remarks>@ru Метод добавляет в начало набора параметров дополнительный параметр. @en The method adds an additional parameter at the beginning of an array of parameters.</remarks>
        /// <returns>@ru Набор параметров. @en Array of parameters. @md5 23b67df31a38130ede52179363e56a89</returns>
        public object[] GetGeneralEventParameters()
        {
            object[] customPars = this.CustomParameters;
            // Only the device is put first, so two custom parameters give a three-item list.
            object[] args = new object[customPars.Length + 1];

            args[0] = this.DeviceInfo;
            for (int i = 1; i < args.Length; i++)
                args[i] = customPars[i - 1];

            return args;
        }

        private object[] GetDocumentEventOrderedParametersWithDocsList(ServerEventResult prevRes)
        {
            object[] customPars = this.CustomParameters;
            // Three extra slots: device and type in front and the document list at the end, so two
            // custom parameters give five items.
            object[] args = new object[customPars.Length + 3];

            args[0] = this.DeviceInfo;
            args[1] = this.DocumentType;
            // The loop stops one short of the end to keep the last slot for the document list.
            for (int i = 2; i < args.Length - 1; i++)
                args[i] = customPars[i - 2];

            // The list is always created, empty when the previous result is not a document, so
            // handlers never get null in that slot.
            List<Document> docs = new List<Document>();
            // A null previous-result object would throw here, so callers must always supply one
            // for this event.
            if (prevRes.PreviousResult is Document)
                docs.Add(prevRes.PreviousResult as Document);
            args[args.Length - 1] = docs;

            return args;
        }

        private object[] GetDocumentCompletedOrderedParameters()
        {
            var conPar = this.CustomParameters;

            // The layout is device, type, first custom parameter, device address, and a constant
            // true; the custom parameters must hold at least one item.
            object[] args = new object[5];

            args[0] = this.DeviceInfo;
            args[1] = this.DocumentType;
            args[2] = conPar[0];
            // With no device information the address slot is null rather than throwing.
            args[3] = this.DeviceInfo?.DeviceIP;
            args[4] = true;

            return args;
        }

        private object[] GetOldStyleDocumentEventParameters(bool withUserId = true)
        {
            string docId = "";
            // The document id is taken only when the first custom parameter is a document;
            // otherwise an empty id is sent.
            if (customParameters.Length > 0 && customParameters[0] is Document)
                docId = (customParameters[0] as Document).Id;
            return GetDocumentEventParameters(null, docId, this.di, this.AddSessionToEventCalls, withUserId);
        }

        private object[] GetOldStyleDocumentListParameters()
        {
            return GetDocumentListParameters(null, this.DocumentType, this.di, this.AddSessionToEventCalls);
        }

        private object[] GetOldStyleDocumentParameters()
        {
            string identity = "";
            int mode = 0;
            // Both identity and mode are read only when at least two custom parameters exist; with
            // fewer, an empty identity and mode 0 are sent.
            if (customParameters.Length > 1)
            {
                // A first parameter that is not a string gives a null identity, not an empty one.
                identity = customParameters[0] as string;
                mode = Convertion.ToInt32(customParameters[1]);
            }
            return GetDocumentByIdentityParameters(null, identity, mode, this.DocumentType, this.di, this.AddSessionToEventCalls);
        }

        private object[] GetOldStyleProductParameters()
        {
            string productId = "";
            string packingId = "";
            int mode = 0;
            // All three values are needed together; with two or fewer parameters the defaults of
            // empty ids and mode 0 are used.
            if (customParameters.Length > 2)
            {
                productId = customParameters[0] as string;
                packingId = customParameters[1] as string;
                mode = Convertion.ToInt32(customParameters[2]);
            }
            return GetProductParameters(null, productId, packingId, mode, this.di, this.AddSessionToEventCalls);
        }

        private object[] GetOldStyleProductsParameters()
        {
            string[] productIds = null;
            string[] packingIds = null;
            // With fewer than two parameters both arrays stay null, and a non-array value also
            // becomes null.
            if (customParameters.Length > 1)
            {
                productIds = customParameters[0] as string[];
                packingIds = customParameters[1] as string[];
            }
            return GetProductsParameters(null, productIds, packingIds, this.di, this.AddSessionToEventCalls);
        }

        private object[] GetOldStyleSearchParameters()
        {
            string barcode = "";
            // Only a string first parameter is used; any other type leaves the search text empty.
            if (customParameters.Length > 0)
                if (customParameters[0] is string)
                    barcode = customParameters[0] as string;
            return GetSearchParameters(null, barcode, this.di, this.AddSessionToEventCalls);
        }
    }
}
