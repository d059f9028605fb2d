/*
 * Bridges warehouse server events to external accounting systems. Each event has a configurable
 * external method name. When a name is set, the call is resolved through the shared static
 * ConnectivityManager and receives the user id, an optional serialized ServerSession and, for some
 * connectors, the DeviceInfo. When a name is empty, most events fall back to handlers registered
 * with OrderedConnector. Raw results arrive as XML strings, row lists, object arrays or OneC COM
 * list objects. They are normalized into products, packings, documents or rows, checked by type,
 * and switched to small serializing before being returned. Request wrappers register a
 * ServerSession before the external call and remove it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml.Serialization;
using Alnotor.DataCollection.Xml;

using System.Xml;
using System.Collections.Specialized;
using Alnotor.Warehouse;
using System.Runtime.InteropServices;
using Alnotor.Connectivity;

using System.IO;
using System.Threading;
using Alnotor.Parsing;
using System.Reflection;
using Alnotor.Connectivity.OneC;
using Alnotor.Warehouse.Provider;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Connectivity.OneC.Version80;
using Alnotor.DataCollection.Xml.TypeSupports;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
/// <summary>
/// The Guid and ProgId attributes give the class a fixed COM identity. Changing either value
/// changes how COM clients locate and create it.
/// </summary>
[System.Runtime.InteropServices.Guid("3243BB85-FFEF-4d5f-A54E-B55F450AD367")]
[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.ServerEvents")]
    public class ServerEventsDefaultImpl : IServerEvents, IServerEventsEx
    {
		/// <summary>
		/// Name of the connector method that returns the handle to the main OneC base. A OneC COM
		/// list object can only be converted into rows after this call supplies the handle.
		/// </summary>
		const string GET_CONNECTION_TO_MAIN_1C_BASE = "ПолучитьПодключениеКРабочейБазе1С";

		/// <summary>
		/// Static, so every instance shares one manager. Every configured method name in this class
		/// is resolved against it.
		/// </summary>
		static ConnectivityManager manager = new ConnectivityManager();

		/// <summary>
		/// The fields from here to productsNotFound each hold the name of an external method bound
		/// to one event. Null or empty means "not configured", and callers test this with
		/// string.IsNullOrEmpty, so the null defaults of the _str fields and the "" defaults of the
		/// others behave the same.
		/// </summary>
		private string _strGetProductsList;
        private string _strFindProductsByPartOfName;

        private string _strGetCollection;
        private string _strGetCollectionItems;
        private string _strGetCollectionCount;

        private string getDocumentsList = "";
        private string getDocument = "";
        private string documentAdded = "";
        private string documentCompleted = "";
        private string documentRemoved = "";
        private string documentAppointed = "";
        private string documentChanged = "";
        private string documentReleased = "";

        private string productNotFound = "";
        private string productsNotFound = "";

        public ServerEventsDefaultImpl()
        {
        }

        /// <summary>
        /// Name of the external method that answers document table queries. It is serialized into a
        /// DocumentQuery call by InvokeProcessRequest_Connector.
        /// </summary>
        public string ProcessRequest { get; set; }        
        /// <summary>
        /// When true, the request wrappers serialize the current ServerSession and pass it as the
        /// last argument. The external method must then accept that extra parameter.
        /// </summary>
        public bool AddSessionToEventCalls { get; set; }

        /// <summary>
        /// Resolves an assembly by scanning every *.dll in DataServiceBinPath and loading the first
        /// file whose full assembly name equals the requested name exactly. Returning null lets the
        /// runtime report the load failure as usual.
        /// </summary>
        System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {

            foreach (string strDll in Directory.GetFiles(DataStorage.AppInstance.Folders.DataServiceBinPath, "*.dll"))
            {
                AssemblyName asmName = AssemblyName.GetAssemblyName(strDll);
                if (args.Name == asmName.FullName)
                {
                    return Assembly.Load(asmName);
                }
            }

            return null;
        }

        /// <summary>
        /// Calls the configured ProductNotFound method with mode passed as a plain int. This path
        /// creates no session and discards the demo flag.
        /// </summary>
        public object OnProductNotFound(string productId, string packingId, string userId, int mode, DeviceInfo di)
        {
            bool isDemo;
            return Invoke(this.ProductNotFound, new object[] { productId, packingId, userId, mode }, di, out isDemo);
        }

        /// <summary>
        /// Central dispatch for configured method names. An empty or null name yields null without
        /// touching the manager.
        /// </summary>
        public object Invoke(string methodName, object[] args, DeviceInfo dInfo, out bool isDemo)
        {
            isDemo = false;

            if (methodName == "" || methodName == null)
                return null;

            // The connector is looked up only to learn whether it wants the DeviceInfo. The
            // invocation itself still goes through the manager by name.
            IConnector connector = manager.GetConnectorForMethod(methodName, true);
            // Appends the DeviceInfo as one extra trailing argument. For example, args {code,
            // packing, user} become {code, packing, user, di}, so such a method's signature must
            // end with that parameter.
            if (connector.IsSupportDeviceInfoInArgs && dInfo != null)
            {
                object[] c = new object[args.Length + 1];
                Array.Copy(args, c, args.Length);
                c[c.Length - 1] = dInfo;
                args = c;
            }

            return manager.InvokeMethod(methodName, args); 
        }

        #region IServerEvents Members

		/// <summary>
		/// Exposes the shared static manager, so every instance returns the same object. The
		/// attribute limits XML serialization to when it is not empty.
		/// </summary>
		[Alnotor.DataCollection.Xml.XmlSerializableAttribute(XmlSerializationType.OnlyNotEmpty)]
        public ConnectivityManager ConnectivityManager
        {
            get { return manager; }
        }

        /// <summary>
        /// In this class the event is read only by IsExistsGetDocumentListEvent, as one of three
        /// signs that a documents list source exists.
        /// </summary>
        public event GetDocumentsListDelegate GetDocumentsListEvent;        

        #endregion

        #region IServerEvents Members

        /// <summary>
        /// True if any source could answer: a configured method name, a subscriber to
        /// GetDocumentsListEvent, or a connector handler for GetDocumentsList.
        /// </summary>
        public bool IsExistsGetDocumentListEvent()
        {
            return !string.IsNullOrEmpty(this.GetDocumentsList) || GetDocumentsListEvent != null || OrderedConnector.EventExists(EventType.GetDocumentsList);
        }


        public string GetDocumentsList
        {
            get
            {
                return getDocumentsList;
            }
            set
            {
                getDocumentsList = value;
            }
        }

        /// <summary>
        /// Stricter than IsExistsGetDocumentListEvent. A connector handler wins outright. Otherwise
        /// the configured name must actually resolve to a connector, so a name set without a
        /// matching connector reports false.
        /// </summary>
        public bool GetDocumentsListAvailable
        {
            get
            {
                if (OrderedConnector.EventExists(EventType.GetDocumentsList))
                    return true;
                if (string.IsNullOrEmpty(this.GetDocumentsList))
                    return false;
                return (manager.GetConnectorForMethod(this.GetDocumentsList, false) != null);
            }
        }

        public string GetDocument
        {
            get
            {
                return getDocument;
            }
            set
            {
                getDocument = value;
            }
        }

        /// <summary>
        /// Same rule as GetDocumentsListAvailable, applied to GetDocument: a connector handler, or
        /// a configured name that resolves to a connector.
        /// </summary>
        public bool GetDocumentAvailable
        {
            get
            {
                if (OrderedConnector.EventExists(EventType.GetDocument))
                    return true;
                if (string.IsNullOrEmpty(this.GetDocument))
                    return false;
                return (manager.GetConnectorForMethod(this.GetDocument, false) != null);
            }
        }

        /// <summary>
        /// Method name for the "document added" notification. SetDocuments passes it to
        /// InvokeDocumentCall, which calls it once per added id on a separate thread.
        /// </summary>
        public string DocumentAdded
        {
            get
            {
                return documentAdded;
            }
            set
            {
                documentAdded = value;
            }
        }

        /// <summary>
        /// Method name used by the id-based InvokeDocumentCompleted overload.
        /// IsExistsDocumentFinishedEvent also treats it as a sign that a completion handler exists.
        /// </summary>
        public string DocumentCompleted
        {
            get
            {
                return documentCompleted;
            }
            set
            {
                documentCompleted = value;
            }
        }

        public string DocumentRemoved
        {
            get
            {
                return documentRemoved;
            }
            set
            {
                documentRemoved = value;
            }
        }

        /// <summary>
        /// Method name used by the id-based InvokeDocumentAppointed overload through
        /// InvokeDocumentCall.
        /// </summary>
        public string DocumentAppointed
        {
            get
            {
                return documentAppointed;
            }
            set
            {
                documentAppointed = value;
            }
        }

        public string DocumentChanged
        {
            get
            {
                return documentChanged;
            }
            set
            {
                documentChanged = value;
            }
        }

        public string DocumentReleased
        {
            get
            {
                return documentReleased;
            }
            set
            {
                documentReleased = value;
            }
        }

        #endregion

        #region IServerEvents Members

        /// <summary>
        /// Method name for the single product lookup. When empty, InvokeProductNotFound uses
        /// OrderedConnector handlers instead.
        /// </summary>
        public string ProductNotFound
        {
            get
            {
                return productNotFound;
            }
            set
            {
                productNotFound = value;
            }
        }

        #endregion

        /// <summary>
        /// Method name for the bulk lookup by arrays of product and packing ids. When empty,
        /// InvokeProductsNotFound returns the handler result unconverted.
        /// </summary>
        public string ProductsNotFound
        {
            get
            {
                return productsNotFound;
            }
            set
            {
                productsNotFound = value;
            }
        }

        /// <summary>
        /// Method name for listing products under a parent product id. It takes precedence over
        /// connector handlers in InvokeGetProductsList.
        /// </summary>
        public string GetProductsList
        {
            get
            {
                return _strGetProductsList;
            }
            set
            {
                _strGetProductsList = value;
            }
        }

        /// <summary>
        /// Method name for searching by part of a product name. When empty,
        /// InvokeGetProductsByStringPart reuses ProductNotFound handlers in ByString mode.
        /// </summary>
        public string FindProductsByPartOfName
        {
            get
            {
                return _strFindProductsByPartOfName;
            }
            set
            {
                _strFindProductsByPartOfName = value;
            }
        }

        /// <summary>
        /// Method name that describes a server collection. GetInvokeCollection treats a
        /// ServerCollectionInfo result as an online collection.
        /// </summary>
        public string GetCollection
        {
            get
            {
                return _strGetCollection;
            }
            set
            {
                _strGetCollection = value;
            }
        }

        /// <summary>
        /// Method name that returns the items of a server collection for a serialized
        /// ServerCollectionRequest.
        /// </summary>
        public string GetCollectionItems
        {
            get
            {
                return _strGetCollectionItems;
            }
            set
            {
                _strGetCollectionItems = value;
            }
        }

        /// <summary>
        /// Method name that returns the size of a server collection. An empty name makes
        /// InvokeGetServerCollectionCount return -1.
        /// </summary>
        public string GetCollectionCount
        {
            get
            {
                return _strGetCollectionCount;
            }
            set
            {
                _strGetCollectionCount = value;
            }
        }
        /// <summary>
        /// Unlike GetDocumentAvailable, the two sources do not combine. With a configured name,
        /// only that name's connector counts and connector handlers are ignored.
        /// </summary>
        public bool ProductNotFoundAvailable
        {
            get
            {
                if (string.IsNullOrEmpty(ProductNotFound))
                    return OrderedConnector.EventExists(EventType.ProductNotFound); //есть ли у какого-либо коннектора обработчик события "товар не найден"
                return (manager.GetConnectorForMethod(ProductNotFound, false) != null); //классический вариант
            }
        }

        /// <summary>
        /// Convenience overload that drops the demo flag.
        /// </summary>
        public object InvokeProductsNotFound(string[] productIds, string[] packingIds, DeviceInfo di, string clientIp)
        {
            bool isdemoLicense = false;
            return InvokeProductsNotFound(productIds, packingIds, di, out isdemoLicense, clientIp);
        }

        /// <summary>
        /// Resolves many products at once. A configured method takes priority, its raw result is
        /// normalized into a ProductCollection, and the result is wrapped in a demo InvokeResult
        /// when needed. Without a configured name, the OrderedConnector result is returned
        /// directly, with no conversion or type check.
        /// </summary>
        public object InvokeProductsNotFound
		(string[] productIds, string[] packingIds, DeviceInfo di, out bool isdemoLicense, string clientIp)
		{
            ServerSession session = null;

            try
            {
                isdemoLicense = false;

                if (string.IsNullOrEmpty(this.ProductsNotFound))
                {
                    return OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.ProductsNotFound, di, null, productIds, packingIds);
                }

                // A missing DeviceInfo is sent as an empty user id rather than null.
                string userId = (di != null) ? di.UserId : "";
                
                string strSession = "";
                // The session must be registered before the call so the external method can refer
                // to it. The finally block removes it even when conversion throws.
                session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                if (this.AddSessionToEventCalls)
                {
                    strSession = SaveObjectToString(session);
                }

                object retValue = null;
                // An empty serialized session selects the shorter argument list, so the external
                // method sees three or four parameters depending on AddSessionToEventCalls.
                if (string.IsNullOrEmpty(strSession))
                {
                    retValue = Invoke(this.ProductsNotFound, new object[] { productIds, packingIds, userId }, di, out isdemoLicense);
                }
                else
                {
                    retValue = Invoke(this.ProductsNotFound, new object[] { productIds, packingIds, userId, strSession }, di, out isdemoLicense);
                }

				//Модификация для консалтинга 1с 2008
				IConnector conn = manager.GetConnectorForMethod(this.ProductsNotFound, true);

				// A OneC connector may return a COM list object. It is turned into rows using
				// every product schema field, and this needs the main base handle; without the
				// handle, the raw object continues to the type checks below.
				if (OneC_Operations.IsOneCConnector(conn) && OneC_ObjectUtils.IsOneCListObject(retValue))
				{
					object outConn = conn.InvokeMethod(GET_CONNECTION_TO_MAIN_1C_BASE);
					if (outConn != null)
					{
						retValue = OneC_ObjectUtils.GetRowListFrom1CObject(outConn, retValue, DataStorage.Serializer, Environment.ProductSchema.AllFields);
					}
				}
				//End of


                if (retValue is IList<Row>)
                {
                    // Rows and object arrays are matched against the requested ids in
                    // ByProductsAndPackings mode to build a ProductCollection.
                    retValue = ProductConvert.ConvertToProducts((IList<Row>)retValue, productIds, packingIds, SearchProductMode.ByProductsAndPackings, null);
                }
                else if (retValue is object[])
                {
                    retValue = ProductConvert.ConvertToProducts(new ArrayProductSource((object[]) retValue), productIds, packingIds, SearchProductMode.ByProductsAndPackings, null);
                }
                else
                {
                    // Any other value may be an XML string, which is deserialized here. A returned
                    // InvokeResult is unwrapped to its Result.
                    retValue = LoadResult(retValue);

                    InvokeResult invResult = retValue as InvokeResult;
                    if (invResult != null)
                        retValue = invResult.Result;
                }

                // Null and the empty string both mean "nothing found" and return null, not an
                // error.
                if (retValue == null)
                    return null;

                if (retValue is string)
                {
                    string strRetValue = retValue as string;
                    if (strRetValue == "")
                        return null;
                }

                // A non-empty string that is not XML, or any other type, lands here and throws
                // with the actual type name.
                if (!(retValue is ProductCollection))
                    throw new Exception(string.Format("Для режима получения товаров из учетной системы по кодам товаров и упаковок корректным результатом является объект типа ProductCollection или null. Был возвращен объект типа {0}.",retValue.GetType().Name));

                // Switches the products to small serializing before they are returned to the
                // caller.
                this.TurnOnSerializingForExternalSystem(retValue);
                
                if (isdemoLicense)
                {
                    // The caller recognizes demo mode through this wrapper rather than through the
                    // bare collection.
                    retValue = new InvokeResult() { Result = retValue, IsDemo = true, Wrapped = true };
                }

                return retValue;
            }
            finally
            {
                if (session != null)
                    ServerSession.Remove(session.Id);
            }
        }

		/// <summary>
		/// Convenience overload that drops the demo flag.
		/// </summary>
		public object InvokeProductNotFound(string productCode, string packingId, DeviceInfo di, SearchProductMode mode, string clientIp)
		{
            bool isDemo = false;
            return InvokeProductNotFound(productCode, packingId, di, mode, out isDemo, clientIp);
        }

		/// <summary>
		/// Resolves one product, packing or set of packed products, depending on mode. Unlike the
		/// bulk variant, results from connector handlers also go through the conversion, type check
		/// and registration below.
		/// </summary>
		public object InvokeProductNotFound(string productCode, string packingId, DeviceInfo di, SearchProductMode mode, out bool isdemoLicense, string clientIp)
		{
            ServerSession session = null;

            try
            {
                isdemoLicense = false;

                object retValue = null;

                if (string.IsNullOrEmpty(this.ProductNotFound))
                {
                    retValue = OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.ProductNotFound, di, null, productCode, packingId, mode);
                }
                else
                {
                    string userId = (di != null) ? di.UserId : "";

                    // Argument checks apply only to the configured-method path; connector handlers
                    // receive the raw values.
                    if (string.IsNullOrEmpty(productCode))
                        throw new Exception("При вызове получения товара из учетной системы код или identity товара не может быть пустым.");

                    // These two modes identify a specific packing, so they also need a packing id.
                    if (mode == SearchProductMode.ByProductAndSupplierCode || mode == SearchProductMode.ByProductBarcodeAndPacking)
                    {
                        if (string.IsNullOrEmpty(packingId))
                            throw new Exception("При вызове получения товара c конкретной упаковкой из учетной системы код упаковки не может быть пустым.");
                    }

                    // Null becomes "" so the external method never receives a null packing
                    // argument.
                    if (packingId == null)
                        packingId = "";

                    string strSession = "";
                    session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                    if (this.AddSessionToEventCalls)
                    {
                        strSession = SaveObjectToString(session);
                    }

                    if (string.IsNullOrEmpty(strSession))
                    {
                        // Argument order is code, packing, user, mode as an int, and then the
                        // session when one was serialized.
                        retValue = Invoke(this.ProductNotFound, new object[] { productCode, packingId, userId ,(int) mode }, di, out isdemoLicense);
                    }
                    else
                    {
                        retValue = Invoke(this.ProductNotFound, new object[] { productCode, packingId, userId, (int)mode, strSession }, di, out isdemoLicense);
                    }

					//Модификация для консалтинга 1с 2008
					IConnector conn = manager.GetConnectorForMethod(this.ProductNotFound, true);

					// Converts a OneC COM list result into rows, in the same way as the bulk
					// lookup.
					if (OneC_Operations.IsOneCConnector(conn) && OneC_ObjectUtils.IsOneCListObject(retValue))
					{
						object outConn = conn.InvokeMethod(GET_CONNECTION_TO_MAIN_1C_BASE);
						if (outConn != null)
						{
							retValue = OneC_ObjectUtils.GetRowListFrom1CObject(outConn, retValue, DataStorage.Serializer, Environment.ProductSchema.AllFields);
						}
					}
					//End of
                }

                // Rows and object arrays are both wrapped as an IRowSource, so one converter
                // handles both shapes.
                if (retValue is IList<Row> || retValue is object[])
                {
                    IRowSource rowSource = null;
                    if (retValue is IList<Row>)
                        rowSource = new RowsProductSource((IList<Row>) retValue);
                    else
                        rowSource = new ArrayProductSource((object [])retValue);
                        
                    // The mode decides the target type. For a mode not listed here, the row list
                    // or array is left as it is.
                    switch (mode)
                    {
                        case SearchProductMode.ByBarcode:
                            retValue = ProductConvert.ConvertToProduct(rowSource, productCode,packingId, mode);
                            break;

                        case SearchProductMode.ByProductCode:
                            // A single match is unwrapped. For example, a collection with Count 1
                            // yields pps1[0] as a PackedProduct, while zero or two matches keep
                            // the collection.
                            PackedProductCollection pps1 = ProductConvert.ConvertToPackedProducts(rowSource, productCode, packingId, mode);
                            if (pps1.Count == 1)
                                retValue = pps1[0];
                            else
                                retValue = pps1;

                            break;

                        case SearchProductMode.ByProductAndSupplierCode:
                            retValue = ProductConvert.ConvertToProduct(rowSource, productCode, packingId, mode);
                            break;

                        case SearchProductMode.ByProductBarcodeAndPacking:
                            retValue = ProductConvert.ConvertToPacking(rowSource, productCode, packingId);
                            break;
                    }
                }
                else
                {
                    // Non-row results may be XML to deserialize or an InvokeResult to unwrap, as
                    // in InvokeProductsNotFound.
                    retValue = LoadResult(retValue);

                    InvokeResult invResult = retValue as InvokeResult;
                    if (invResult != null)
                        retValue = invResult.Result;
                }

                if (retValue == null)
                    return null;

                if (retValue is string)
                {
                    string strRetValue = retValue as string;
                    if (strRetValue == "")
                        return null;
                }

                // Checks that the result type matches the mode and registers each returned product
                // with ProductsManager for the device. A mode without a case here passes through
                // unchecked.
                switch (mode)
                {
                    case SearchProductMode.ByBarcode:
                        if (!(retValue is Product))
                            throw new Exception(string.Format("Для режима получения товара из учетной системы по коду корректным результатом является объект типа Product или null. Был возвращен объект типа {0}.", retValue.GetType().Name));
                        ProductsManager.Register(retValue as Product, di);
                        break;

                    case SearchProductMode.ByProductCode:
                        if (!(retValue is PackedProduct) && !(retValue is PackedProductCollection))
                            throw new Exception(string.Format("Для режима получения товара из учетной системы по identity корректным результатом является объект типа PackedProduct, PackedProductCollection или null. Был возвращен объект типа {0}.", retValue.GetType().Name));

                        // A single PackedProduct registers its Product. A collection registers the
                        // Product of each entry.
                        if (retValue is PackedProduct)
                            ProductsManager.Register((retValue as PackedProduct).Product, di);
                        else
                        {
                            foreach (PackedProduct pp in (retValue as PackedProductCollection))
                                ProductsManager.Register(pp.Product, di);
                        }

                        break;

                    case SearchProductMode.ByProductAndSupplierCode:
                        if (!(retValue is Product))
                            throw new Exception(string.Format("Для режима получения товара из учетной системы по коду товара и упаковки корректным результатом является объект типа Product или null. Был возвращен объект типа {0}.", retValue.GetType().Name));
                        ProductsManager.Register(retValue as Product, di);
                        break;

                    case SearchProductMode.ByProductBarcodeAndPacking:
                        // A packing lookup is type-checked but registers nothing with
                        // ProductsManager.
                        if (!(retValue is Packing))
                            throw new Exception(string.Format("Для режима получения упаковки для товара из учетной системы корректным результатом является объект типа Packing или null. Был возвращен объект типа {0}.", retValue.GetType().Name));
                        break;
                }

                // Switches the result to small serializing. Types the dispatcher does not handle,
                // such as Packing, are left unchanged.
                this.TurnOnSerializingForExternalSystem(retValue);
                if (isdemoLicense)
                {
                    retValue = new InvokeResult() { Result = retValue, IsDemo = true, Wrapped = true };
                }

                return retValue;
            }
            finally
            {
                if (session != null)
                    ServerSession.Remove(session.Id);
            }
        }

        /// <summary>
        /// Dispatches on the runtime type to the matching overload. Any other type, including null,
        /// is ignored.
        /// </summary>
        private void TurnOnSerializingForExternalSystem(object result)
        {
            if (result is Product)
            {
                TurnOnSerializingForExternalSystem((Product) result);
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

        private void TurnOnSerializingForExternalSystem(PackedProductCollection pps)
        {
            foreach (PackedProduct pp in pps)
            {
                pp.TurnOnSmallSerializing(null);
            }
        }

        private void TurnOnSerializingForExternalSystem(PackedProduct pp)
        {
			pp.TurnOnSmallSerializing(null);
        }

        private void TurnOnSerializingForExternalSystem(Product product)
        {
			// Calls TurnOnSmallSerializing with no packing and both flags set. ProductCollection
			// below applies the same call to each product.
			product.TurnOnSmallSerializing((Packing)null, true, true);
        }

        private void TurnOnSerializingForExternalSystem(ProductCollection products)
        {
            foreach (Product product in products)
            {
				product.TurnOnSmallSerializing((Packing)null, true, true);
			}
        }

		/// <summary>
		/// Removes every field of obj whose name matches none of flds' field names, aliases or uni
		/// names.
		/// </summary>
		private void FilterFields(Expandable obj, FieldInfoCollection flds)
		{
			for (int i = 0; i < obj.Fields.Count; i++)
			{
				FieldValue fv = obj.Fields[i];
				if (flds.FindByFieldName(fv.FieldName) == null && flds.FindByAlias(fv.FieldName) == null && flds.FindByUni(fv.FieldName) == null)
				{
					obj.Fields.RemoveAt(i);
					// Stepping back keeps the index on the element that slid into place. For
					// example, with fields [A, X, B] and flds holding A and B, X is removed at
					// i=1, i returns to 0, and the loop continues at B.
					i--;
				}
			}
		}

        /// <summary>
        /// The configured ProcessRequest method only counts for tables marked ErpSide. A connector
        /// handler counts for any table.
        /// </summary>
        public bool IsExistsProcessRequestEvent(DocumentTableInfo tableInfo)
        {
            return (tableInfo.ErpSide && !string.IsNullOrEmpty(this.ProcessRequest)) || OrderedConnector.EventExists(EventType.ProcessRequest);
        }

        public RowCollection InvokeProcessRequest(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, string clientIp)
		{
            // The configured method is tried first. A non-empty result wins; an empty or null
            // result falls through to the connector handlers.
            RowCollection result = InvokeProcessRequest_Connector(dq,tableInfo,di,clientIp);
            if (result != null && result.Count > 0)
                return result;

            // The where expression must be parsed before the handlers run, so they receive
            // dq.WhereRootElement rather than only the source text.
            ParseWhereExpression(dq);

			if (OrderedConnector.EventExists(EventType.ProcessRequest))
			{				
				return (RowCollection) OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.ProcessRequest, di, null, dq, tableInfo);
			}

			// Null when neither the configured method nor any handler produced rows.
			return null;
		}

        /// <summary>
        /// Turns the query's textual where expression into a tree of query elements. Evaluating
        /// with DocumentQueryMath makes operators build DocumentQueryMathItem objects instead of
        /// computing values.
        /// </summary>
        public void ParseWhereExpression(DocumentQuery dq)
        {
            if (!string.IsNullOrEmpty(dq.SourceWhereExpression))
            {
                CompiledExpression expr = CompiledExpression.Compile(dq.SourceWhereExpression);
                // The scope is named after the query's table, so column references in the
                // expression resolve against that table.
                string tableName = dq.GetTableNameForWhereExpression();
                ActionSession session = new ActionSession();
                TableLocalScope scope = new TableLocalScope(tableName, new DocumentQueryMathItem(), session);
                object result = expr.Evaluate(scope, CompiledExpression.DefaultGlobalScope, new DocumentQueryMath());

                IQueryElement element = null;
                // A result of any other kind leaves element null, which clears WhereRootElement.
                // An empty source expression leaves WhereRootElement untouched.
                if (result is DocumentQueryMathItem)
                {
                    element = (result as DocumentQueryMathItem).QueryElement;
                    if (element is QueryItemGroup)
                    {
                        // Groups are reduced before they are stored in WhereRootElement.
                        element = (element as QueryItemGroup).Reduce();
                    }
                }

                dq.WhereRootElement = element;
            }
        }

        /// <summary>
        /// Sends the whole query to the configured ProcessRequest method as serialized XML, then
        /// filters the returned rows to the table's fields and applies the query locally with
        /// SelectLines.
        /// </summary>
        public RowCollection InvokeProcessRequest_Connector(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, string clientIp)
		{
            ServerSession session = null;            
            try
			{
				if (string.IsNullOrEmpty(this.ProcessRequest))
					return null;

                session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                if (this.AddSessionToEventCalls)
				{
                    string strSession = SaveObjectToString(session);
				}

                // Repeats the logic of ParseWhereExpression, so the serialized query carries the
                // parsed WhereRootElement.
                if (!string.IsNullOrEmpty(dq.SourceWhereExpression))
                {
                    CompiledExpression expr = CompiledExpression.Compile(dq.SourceWhereExpression);
                    string tableName = dq.GetTableNameForWhereExpression();
                    ActionSession asession = new ActionSession();
                    TableLocalScope scope = new TableLocalScope(tableName, new DocumentQueryMathItem(), asession);
                    object result = expr.Evaluate(scope, CompiledExpression.DefaultGlobalScope, new DocumentQueryMath());

                    IQueryElement element = null;
                    if (result is DocumentQueryMathItem)
                    {
                        element = (result as DocumentQueryMathItem).QueryElement;
                        if (element is QueryItemGroup)
                        {
                            element = (element as QueryItemGroup).Reduce();
                        }
                    }

                    dq.WhereRootElement = element;
                }

                string strDq = null;

                // From is set to the table name before serialization, so the external method
                // learns which table is being queried.
                dq.From = tableInfo.Name;                
                strDq = SaveObjectToString(dq);
                bool isDemo = false;

                // _InvokeGet receives the serialized query as its parameter. It handles OneC
                // conversion, and its result is normalized into a RowCollection.
                RowCollection dqResult = ConvertToRowCollection(_InvokeGet(this.ProcessRequest, strDq, tableInfo.Fields, di, clientIp, out isDemo));

                if (dqResult == null)
                    return null;

                RowCollection destFields = new RowCollection();

				//ограничить поля, отдаваемые из веба.

                foreach (Row r in dqResult)
                {
					// Fields not declared for the table are dropped from each row before the local
					// selection.
					FilterFields(r, tableInfo.Fields);
					                                       
                    destFields.Add(r);
                }

                // SelectLines applies the query's conditions to the rows in process. The as cast
                // yields null if it returns another collection type.
                RowCollection realResult = dq.SelectLines(destFields, new ActionSession()) as RowCollection;

				return realResult;
			}
			finally
			{
				if (session != null)
                    ServerSession.Remove(session.Id);
			}
		}

		/// <summary>
		/// Returns the configured GetCollection result after XML deserialization, without
		/// unwrapping an InvokeResult. GetInvokeCollection checks it for a ServerCollectionInfo.
		/// </summary>
		public object InvokeGetServerCollection(string strObject, DeviceInfo di, string clientIp)
		{
            ServerSession session = null;            
            try
			{
				if (string.IsNullOrEmpty(this.GetCollection))
					return null;

				string strSession = "";
                session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                if (this.AddSessionToEventCalls)
				{
					strSession = SaveObjectToString(session);
				}

				bool isDemo;
				object retValue = null;
				if (string.IsNullOrEmpty(strSession))
				{
					retValue = Invoke(this.GetCollection, new object[] { strObject }, di, out isDemo);
				}
				else
				{
					retValue = Invoke(this.GetCollection, new object[] { strObject, strSession }, di, out isDemo);
				}

				retValue = LoadResult(retValue);

				return retValue;
			}
			finally
			{
				if (session != null)
                    ServerSession.Remove(session.Id);
			}
		}

        /// <summary>
        /// Serializes the request and calls GetCollectionItems through _InvokeGet with every
        /// product schema field. _InvokeGet registers and passes its own session.
        /// </summary>
        public PackedProductCollection InvokeGetServerCollectionItems(ServerCollectionRequest request, DeviceInfo di, string clientIp)
		{
            ServerSession session = null;            
            try
			{
				if (string.IsNullOrEmpty(this.GetCollectionItems))
					return null;

                session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                if (this.AddSessionToEventCalls)
				{
					SaveObjectToString(session);
				}

				bool isDemo;
				// The request object travels as XML, so the external method must deserialize it.
				string strParam = SaveObjectToString(request);
				object invWebResult = _InvokeGet(this.GetCollectionItems, strParam, Environment.ProductSchema.AllFields, di, clientIp, out isDemo);
				return _ConvertProductsRequestResult(invWebResult);
			}
			finally
			{
				if (session != null)
                    ServerSession.Remove(session.Id);
			}
		}

        /// <summary>
        /// Returns -1 both when the method is not configured and when the result cannot be
        /// converted to an int.
        /// </summary>
        public int InvokeGetServerCollectionCount(ServerCollectionInfo info, DeviceInfo di, string clientIp)
		{
            ServerSession session = null;            
            try
			{
				if (string.IsNullOrEmpty(this.GetCollectionCount))
					return -1;

				string strSession = "";
                session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                if (this.AddSessionToEventCalls)
				{
					strSession = SaveObjectToString(session);
				}

				bool isDemo;
				object retValue = null;
				// ServerCollectionInfo is sent as XML, followed by the session when one was
				// serialized.
				string createString = SaveObjectToString(info);
				if (string.IsNullOrEmpty(strSession))
				{
					retValue = Invoke(this.GetCollectionCount, new object[] { createString }, di, out isDemo);
				}
				else
				{
					retValue = Invoke(this.GetCollectionCount, new object[] { createString, strSession }, di, out isDemo);
				}

				int retValue2 = -1;
				if (DataCollection.Convertion.CanConvert(retValue, typeof(int)))
				{
					retValue2 = (int)DataCollection.Convertion.Convert(retValue, typeof(int));
				}

				return retValue2;
			}
			finally
			{
				if (session != null)
                    ServerSession.Remove(session.Id);
			}
		}


		/// <summary>
		/// Only strings that start exactly with "&lt;?xml" are deserialized. Other strings,
		/// InvokeResult values and every other object are returned unchanged, and null stays null.
		/// </summary>
		private object LoadResult(object result)
		{
			if (result == null)
				return null;

			if (result is InvokeResult)
				return result;

			if (result is string && (result as string).StartsWith("<?xml"))
			{
				return this.LoadObjectFromString((string)result);
			}

			return result;
		}

		/// <summary>
		/// Empty input gives null. A failed deserialization is logged with the full XML text and
		/// rethrown with its stack intact.
		/// </summary>
		private object LoadObjectFromString(string objectXml)
		{
			try
			{
				if (objectXml == null || objectXml == "")
					return null;

				return DataStorage.Serializer.Deserialize(objectXml);
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось десериализовать строку " + objectXml, ex);
				throw;
			}
		}

		/// <summary>
		/// Null gives "", which callers read as "no session" when they pick the shorter argument
		/// list. A failed serialization is logged with the object's text and type and then
		/// rethrown.
		/// </summary>
		private string SaveObjectToString(object obj)
		{
			try
			{
				if (obj == null)
					return "";

				return DataStorage.Serializer.Serialize(obj);
			}
			catch (Exception ex)
			{
				Log.Write(string.Format("Не удалось сериализовать объект '{0}({1})' в строку.", obj.ToString(), obj.GetType().Name), ex);
				throw;
			}
		}


		#region Реализация работы с документами

		/// <summary>
		/// True when either a DocumentCompleted method name is configured or a connector handles
		/// CompleteDocument.
		/// </summary>
		public bool IsExistsDocumentFinishedEvent()
		{            
			return  ! string.IsNullOrEmpty(DocumentCompleted) || OrderedConnector.EventExists(EventType.CompleteDocument);
		}

		/// <summary>
		/// The overload that takes a Document goes to connector handlers in the StoreToServer
		/// direction and passes the document, client address and finished flag.
		/// </summary>
		public void InvokeDocumentCompleted(Document doc, string clientIp, DeviceInfo di, bool isFinished)
        {            
            OrderedConnector.ProcessConectors(FlowDirection.StoreToServer, EventType.CompleteDocument, di, doc.DocumentTypeName, doc, clientIp, isFinished);
        }

        /// <summary>
        /// The id-based overload calls the configured DocumentCompleted method once per id,
        /// asynchronously, through InvokeDocumentCall.
        /// </summary>
        public void InvokeDocumentCompleted(string[] documentIds, string clientIp, DeviceInfo di, bool isFinished)
        {
            InvokeDocumentCall(this.DocumentCompleted, documentIds, clientIp, di);
        }

        public void InvokeDocumentAppointed(string[] documentIds, string clientIp, DeviceInfo di)
        {
            InvokeDocumentCall(this.DocumentAppointed, documentIds, clientIp, di);
        }

        /// <summary>
        /// Runs the handlers for the AddDocumentBefore event without any DeviceInfo.
        /// </summary>
        public void InvokeDocumentAdding(Document doc)
        {
            OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.AddDocumentBefore, null, doc.DocumentTypeName, doc);
        }

        public void InvokeDocumentAdded(Document doc, string clientIp, DeviceInfo di)
        {
            OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.AddDocumentAfter, di, doc.DocumentTypeName, doc);
        }

        public void InvokeDocumentAppointed(Document doc, string clientIp, DeviceInfo di)
        {
            OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.AppointDocument, di, doc.DocumentTypeName, doc);
        }

        #endregion

        /// <summary>
        /// Fires a configured document method once per id on a new thread, so this method returns
        /// before any call completes. The thread is a foreground thread by default.
        /// </summary>
        public void InvokeDocumentCall(string method, string[] documentIds, string clientIp, DeviceInfo di)
        {
            if (string.IsNullOrEmpty(method))
                return;

            // A name with no matching connector is skipped silently. Only empty id lists are
            // logged.
            if (manager.GetConnectorForMethod(method, false) == null)
                return;

            if (documentIds == null || documentIds.Length == 0)
            {
                Alnotor.Log.Write(string.Format("Произведен вызов события документа '{0}' с пустыми идентификаторами документа.",method));
                return;
            }

            Thread thread = new Thread(delegate()
            {
                bool isDemo = false;
                ServerSession session = null;
                string strSession = "";
                try
                {
                    // One session covers the whole batch and is removed when the thread finishes,
                    // even after errors.
                    session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);

                    for (int i = 0; i < documentIds.Length; i++)
                    {
                        try
                        {
                            // The document type name is copied into the shared DeviceInfo before
                            // each call, so the connector sees the type of the current document.
                            Document doc = DocumentStorage.Documents.FindById(documentIds[i]);
                            if (doc != null)
                                di.DocumentTypeName = doc.DocumentTypeName;

                            if (!this.AddSessionToEventCalls)
                            {
                                Invoke(method, new object[] { documentIds[i] }, di, out isDemo);
                            }
                            else
                            {
                                // The session is serialized again for every id.
                                strSession = SaveObjectToString(session);
                                Invoke(method, new object[] { documentIds[i], strSession }, di, out isDemo);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error for one id is logged, and the loop continues with the
                            // remaining ids.
                            Log.Write(string.Format("Ошибка вызова метода '{0}'", method), ex);
                        }
                    }
                }
                finally
                {
                    if (session != null)
                        ServerSession.Remove(session.Id);
                }
            });

            thread.Start();
        }

		#region Реализация работы с документами

		/// <summary>
		/// True when either a GetDocument method name is configured or a connector handles the
		/// GetDocument event.
		/// </summary>
		public bool IsExistsGetDocumentEvent()
		{
			return ! string.IsNullOrEmpty(this.GetDocument) || OrderedConnector.EventExists(EventType.GetDocument);
		}

        /// <summary>
        /// Ограничиваем документ 3мя строками распределения, статус лицензии документа устанавливаем No
        /// </summary>
        private void CheckDocumetLicense(Document doc, DeviceInfo di)
        {
            if (doc == null)
                return;

            // A non-empty string from the license check means the auto-exchange license is not
            // confirmed.
            if (!string.IsNullOrEmpty(DataStorage.intCheckLicenseForAutoExchange(di.DeviceId, "")))
            {
                // Trims items from the end. For example, 5 declared items lose the items at
                // indexes 4 and 3, leaving the first 3.
                while (doc.DeclaredItems.Count > 3)
                {
                    doc.DeclaredItems.RemoveAt(doc.DeclaredItems.Count - 1);
                }

                doc.LicenseStatus = (int)DocumentLicenseStatus.No;
            }

            //Устанавливаем свойства документа и владельца, взятые из DeviceInfo
            if (di != null)
            {
                // The warehouse and user always come from the requesting device, overriding
                // whatever the source supplied.
                doc.WarehouseId = di.WarehouseId;
                doc.UserId = di.UserId;
            }
		}

		public object InvokeGetDocument(string identity, string documentTypeName, GetDocumentMode mode, DeviceInfo di, string clientIp)
		{
			// The configured method is tried first. Any non-null result, including an InvokeResult
			// or a description list, is returned as is.
			object retValue = InvokeGetDocument_Connector(identity, documentTypeName, mode, di, clientIp);
            if(retValue !=null)
				return retValue;

		    List<Document> resultAlias = new List<Document>();
            // Handlers may either return a Document or add documents to resultAlias. A returned
            // Document takes priority.
            retValue = OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.GetDocument, di, documentTypeName, identity, mode, resultAlias);

            if (retValue is Document)
            {
                CheckDocumetLicense(retValue as Document, di);
                return retValue;
            }

            // Only the first document collected in resultAlias is checked and returned. An empty
            // list gives null.
            foreach (Document doc in resultAlias)
            {
                CheckDocumetLicense(doc, di);
                return doc;
            }

            return null;
		}

        /// <summary>
        /// Fetches one document or a list of document descriptions from the configured GetDocument
        /// method. A document is then trimmed for license state and bound to the requesting device.
        /// </summary>
        public object InvokeGetDocument_Connector(string identity, string documentTypeName, GetDocumentMode mode, DeviceInfo di, string clientIp)
		{
		    if (string.IsNullOrEmpty(this.GetDocument))
				return null;
            
			ServerSession session = null;            
            try
			{
				string userId = (di != null) ? di.UserId : "";

				string strSession = "";
                session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                if (this.AddSessionToEventCalls)
				{
					strSession = SaveObjectToString(session);
				}

				object retValue = null;
				bool isDemo;
				if (string.IsNullOrEmpty(strSession))
				{
					// Argument order is user, identity, type name, mode as an int, and then the
					// session when one was serialized.
					retValue = Invoke(this.GetDocument, new object[] { userId, identity, documentTypeName, (int)mode }, di, out isDemo);
				}
				else
				{
					retValue = Invoke(this.GetDocument, new object[] { userId, identity, documentTypeName, (int)mode, strSession }, di, out isDemo);
				}

				retValue = LoadResult(retValue);
                // A wrapper is returned as it is when it is empty or holds an unexpected type, so
                // the caller still sees it. Otherwise it is unwrapped.
                if (retValue is InvokeResult)
                {
                    InvokeResult invResult = (InvokeResult) retValue;
                    if (invResult.Result == null)
                        return invResult;

                    if (!(invResult.Result is Document) && ! (invResult.Result is DocumentDescriptionCollection))
                        return invResult;

                    retValue = invResult.Result;
                }

                if (retValue is DocumentDescriptionCollection)
				{
					// Description lists skip the license and ownership steps applied to single
					// documents.
					return retValue;
				}
				else
				{
				    Document doc = retValue as Document;
				    if (doc == null)
				        return null;

                    bool setLicenseNo = false;
                    string isChecklicense = "";
                    // In demo mode the license lookup is skipped, because the trimming below
                    // happens anyway.
                    if (isDemo == false)
                    {
                        isChecklicense = DataStorage.intCheckLicenseForAutoExchange(di.DeviceId, "");
                        //Если лицензия не подтверждена и в документе строк больше, чем 3, то режем лишние и ставим статус лицензии Нет
                        if (!string.IsNullOrEmpty(isChecklicense))
                            setLicenseNo = true;
                    }

                    if (isDemo || setLicenseNo)
                    {
                        // Demo results and unconfirmed licenses both limit the document to its
                        // first 3 declared items and mark its license status as No.
                        while (doc.DeclaredItems.Count > 3)
                        {
                            doc.DeclaredItems.RemoveAt(doc.DeclaredItems.Count - 1);
                        }

                        doc.LicenseStatus = (int)DocumentLicenseStatus.No;
                    }

					//Устанавливаем свойства документа и владельца, взятые из DeviceInfo
					if (di != null)
					{
						doc.WarehouseId = di.WarehouseId;
						doc.UserId = di.UserId;
					}

					// Every document returned on this path is set to distribute by barcode.
					doc.DistributeByBarcode = true;
					return doc;
				}
			}
			finally
			{
				if (session != null)
                    ServerSession.Remove(session.Id);
			}
		}
		#endregion

		public DocumentDescriptionCollection InvokeGetDocumentsList(string documentTypeName, DeviceInfo di, string clientIp)
		{
            return InvokeGetDocumentsList_EventHandlers(documentTypeName, di, clientIp);
		}

        /// <summary>
        /// Adds each description whose Id is not yet in hs. Sharing hs across calls lets the first
        /// source win. For example, with A already present, a source of [A, B] adds only B. A null
        /// source is ignored.
        /// </summary>
        private void CombineDocumentsList(DocumentDescriptionCollection target, IList<DocumentDescription> source, HashSet<string> hs)
        {
            if (source == null)
                return;

            foreach (DocumentDescription desc in source)
            {
                if (!hs.Contains(desc.Id))
                {
                    hs.Add(desc.Id);
                    target.Add(desc);
                }
            }
        }

        private DocumentDescriptionCollection InvokeGetDocumentsList_EventHandlers(string documentTypeName, DeviceInfo di, string clientIp)
        {
            // Descriptions from the configured method come first and therefore win on duplicate
            // ids.
            DocumentDescriptionCollection coll = InvokeGetDocumentsList_IConnector(documentTypeName, di, clientIp);
            HashSet<string> existingIds = new HashSet<string>();            

            DocumentDescriptionCollection newColl = new DocumentDescriptionCollection();
            CombineDocumentsList(newColl, coll, existingIds);
            // The connector's collection is emptied once its items have been copied into newColl.
            if (coll != null)
                coll.Clear();

            object retValue;

            // Connector handler results are merged after the configured method's results. A result
            // that is not an IList of DocumentDescription adds nothing.
            if (OrderedConnector.EventExists(EventType.GetDocumentsList))
            {
                retValue = OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.GetDocumentsList, di, documentTypeName);

                IList<DocumentDescription> addDescs = retValue as IList<DocumentDescription>;
                CombineDocumentsList(newColl, addDescs, existingIds);
            }

            // The result is never null. It is empty when no source answered.
            return newColl;
        }

        private DocumentDescriptionCollection InvokeGetDocumentsList_IConnector(string documentTypeName, DeviceInfo di, string clientIp)
        {
            if (string.IsNullOrEmpty(this.GetDocumentsList))
                return null;

            ServerSession session = null;            
            try
            {
                string userId = (di != null) ? di.UserId : "";

                string strSession = "";
                session = ServerSession.Add(di, clientIp, DataStorage.AppInstance.Id);
                if (this.AddSessionToEventCalls)
                {
                    strSession = SaveObjectToString(session);
                }

                bool isDemo;
                object retValue = null;
                if (string.IsNullOrEmpty(strSession))
                {
                    // Argument order is user id, then document type name, then the session when
                    // one was serialized.
                    retValue = Invoke(this.GetDocumentsList, new object[] { userId, documentTypeName }, di, out isDemo);
                }
                else
                {
                    retValue = Invoke(this.GetDocumentsList, new object[] { userId, documentTypeName, strSession }, di, out isDemo);
                }

                retValue = LoadResult(retValue);

                InvokeResult invResult = retValue as InvokeResult;
                if (invResult != null)
                    retValue = invResult.Result;

                if (retValue == null)
                    return null;

                // Any result that is not a DocumentDescriptionCollection becomes null through the
                // as cast.
                DocumentDescriptionCollection documents = retValue as DocumentDescriptionCollection;
                return documents;
            }
            finally
            {
                if (session != null)
                    ServerSession.Remove(session.Id);
            }
        }

		#region IServerEvents Members

        /// <summary>
        /// Accepts two shapes. In a header-first table, the first element is a string[] of field
        /// names and each later object[] is a row of values by position. Otherwise the input is a
        /// sequence of Row objects. A null input gives an empty collection.
        /// </summary>
        private RowCollection ObjectArrayToRowCollection(IEnumerable obj)
        {
            RowCollection rc = new RowCollection();
            if (obj == null)
                return rc;

            bool fieldsExists = false;
            string[] fields = null;

            // Only the first element is inspected to choose the shape.
            foreach (object col in obj)
            {
                if (!(col is string[]))
                    break;

                fields = col as string[];
                fieldsExists = true;
                break;
            }

            if (fieldsExists)
            {
                int rCount = 0;
                foreach (object row in obj)
                {
                    // The header element is skipped by counting. Later elements that are not
                    // object[] are also skipped, but they still count.
                    if (rCount > 0)
                    {
                        object[] objRow = row as object[];
                        if (objRow != null)
                        {
                            Row newRow = new Row();
                            // Each value row must have at least as many items as there are field
                            // names. For example, header ["Id","Name"] and row [1,"A"] give a Row
                            // with Id=1 and Name="A".
                            for (int i = 0; i < fields.Length; i++)
                                newRow.SetField(fields[i], objRow[i]);
                            rc.Add(newRow);
                        }
                    }

                    rCount++;
                }
            }
            else
            {
                foreach (object row in obj)
                {
                    // In the Row shape, elements that are not Row are dropped silently.
                    Row r = row as Row;
                    if (r != null)
                        rc.Add(r);
                }
            }

            return rc;
        }

        private RowCollection ConvertToRowCollection(object res)
        {
            // Every string is passed to the deserializer, with no check for an "<?xml" prefix as
            // in LoadResult.
            if (res is string)
                res = LoadObjectFromString((string)res);


            if (res is RowCollection)
                return res as RowCollection;

            // Any other enumerable goes through the header-or-rows conversion. Non-enumerable
            // values give null.
            if (res is IEnumerable)
                return ObjectArrayToRowCollection(res as IEnumerable);

            return null;
        }


		/// <summary>
		/// Calls the table's own method with a null parameter and returns its result as rows.
		/// </summary>
		public RowCollection InvokeGetQueryResult(DocumentTableInfo tableInfo, DeviceInfo deviceInfo, string clientIp, out bool isDemo)
		{
			object objResult = _InvokeGet(tableInfo.Method, null, tableInfo.Fields, deviceInfo, clientIp, out isDemo);

            return ConvertToRowCollection(objResult);
		}

        public IList InvokeGetProductsList(FieldInfoCollection fields, DeviceInfo deviceInfo, string parentProductId, string clientIp, out bool isDemo)
        {
            isDemo = false;
            object objResult = null;

            // The configured GetProductsList method takes precedence. Connector handlers are used
            // only when no name is set, and they receive the parent product id.
            if (!string.IsNullOrEmpty(this.GetProductsList))
            {
                objResult = _InvokeGet(this.GetProductsList, parentProductId, fields, deviceInfo, clientIp, out isDemo);
            }
            else if (OrderedConnector.EventExists(EventType.GetProductsList))
            {
                objResult = OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.GetProductsList, deviceInfo, null, parentProductId);
            }

            return _ConvertProductsRequestResult(objResult);
        }

        public IList InvokeGetProductsByStringPart(FieldInfoCollection fields, DeviceInfo deviceInfo, string stringPart, string clientIp, out bool isDemo)
        {
            isDemo = false;
            object objResult = null;

            // Without a configured search method, ProductNotFound handlers are reused in ByString
            // mode with an empty packing id.
            if (!string.IsNullOrEmpty(this.FindProductsByPartOfName))
            {
                objResult = _InvokeGet(this.FindProductsByPartOfName, stringPart, fields, deviceInfo, clientIp, out isDemo);
            }
            else if (OrderedConnector.EventExists(EventType.ProductNotFound))
            {
                objResult = OrderedConnector.ProcessConectors(FlowDirection.ServerToExternalSystem, EventType.ProductNotFound, deviceInfo, null, stringPart, "", SearchProductMode.ByString);
            }

            return _ConvertProductsRequestResult(objResult);
        }

        /// <summary>
        /// Normalizes product query results into a PackedProductCollection. Unrecognized types, and
        /// null, give null.
        /// </summary>
        private PackedProductCollection _ConvertProductsRequestResult(object objResult)
        {
            if (objResult == null)
                return null;

            PackedProductCollection pps = null;
            if (objResult is string)
            {
                string strOut = (string)objResult;
                // The direct cast throws InvalidCastException if the XML describes any other type.
                pps = (PackedProductCollection)LoadObjectFromString(strOut);
            }
            else if (objResult is IList<Row>)
            {
                pps = ProductConvert.ConvertToPackedProducts((IList<Row>)objResult);
            }
            else if (objResult is IList<PackedProduct>)
            {
                IList<PackedProduct> p = (IList<PackedProduct>)objResult;
                pps = new PackedProductCollection();
                // A plain list of PackedProduct is wrapped in a PackedProductCollection.
                pps.Wrap(p);
            }
            else if (objResult is object[])
            {
                pps = ProductConvert.ConvertToPackedProducts(objResult as object[]);
            }

            if (pps != null)
                this.TurnOnSerializingForExternalSystem(pps);

            return pps;
        }

		/// <summary>
		/// Invokes a query-style method with the fixed arguments {param, userId, session}. It calls
		/// the manager directly rather than Invoke, so DeviceInfo is never appended, and the
		/// session argument is null rather than "" when none is serialized.
		/// </summary>
		private object _InvokeGet(string strMethod, string strParam, FieldInfoCollection fields, DeviceInfo deviceInfo, string clientIp, out bool isDemo)
		{
			isDemo = false;            
			if (string.IsNullOrEmpty(strMethod))
				return null;

			IConnector connector = manager.GetConnectorForMethod(strMethod, true);
			if (connector == null)
				return null;

			string userId = string.Empty;
			if (deviceInfo != null)
			{
				// A non-empty answer from the remote-call license check marks the result as demo
				// for the caller.
				if (!string.IsNullOrEmpty(DataStorage.intCheckLicenseForRemoteCalls(deviceInfo.DeviceId, connector, deviceInfo.DocumentTypeName)))
					isDemo = true;

				userId = deviceInfo.UserId;
			}

			ServerSession session = null;
			try
			{
				string strSession = null;
                session = ServerSession.Add(deviceInfo, clientIp, DataStorage.AppInstance.Id);
				if (this.AddSessionToEventCalls)
				{
					strSession = SaveObjectToString(session);
				}

				object invWebResult = manager.InvokeMethod(strMethod, new object[] { strParam, userId, strSession });

				if (invWebResult == null)
					return null;

				// Managed results are returned directly. Only COM objects need the conversion
				// below.
				if (!invWebResult.GetType().IsCOMObject)
					return invWebResult;

				// A OneC COM result is turned into rows restricted to the given fields. Without
				// the main base handle it throws instead of returning the raw object.
				if (OneC_Operations.IsOneCConnector(connector))
				{
					object outConn = connector.InvokeMethod(GET_CONNECTION_TO_MAIN_1C_BASE);
					if (outConn == null)
						throw new Exception("Can't get AppDispatch object");                    

                    return OneC_ObjectUtils.GetRowListFrom1CObject(outConn, invWebResult, DataStorage.Serializer, fields);
				}

				return invWebResult;
			}
			finally
			{
				if (session != null)
                    ServerSession.Remove(session.Id);
			}
		}

        /// <summary>
        /// Chooses between an online server collection and a plain product list. When GetCollection
        /// returns ServerCollectionInfo, the collection is registered online and isServerCollection
        /// is set.
        /// </summary>
        public IList GetInvokeCollection(DeviceInfo deviceInfo, string strObject, string clientIp, out bool isServerCollection)
        {
            isServerCollection = false;
            if (!string.IsNullOrEmpty(this.GetCollection))
            {
                object obj = InvokeGetServerCollection(strObject, deviceInfo, clientIp);
                if (obj is ServerCollectionInfo)
                {
                    Alnotor.Warehouse.ServerCollectionInfo info = obj as Alnotor.Warehouse.ServerCollectionInfo;
                    // An info object without its own Param falls back to the original request
                    // string.
                    if (string.IsNullOrEmpty(info.Param))
                        info.Param = strObject;

                    PackedProductCollection pps = new PackedProductCollection();

                    // The empty PackedProductCollection is registered through
                    // ServerCollectionCollector.AddOnlineCollection together with the info, and
                    // the returned list is passed back to the caller.
                    IList list = ServerCollectionCollector.AddOnlineCollection<PackedProduct>(info, pps);
                    isServerCollection = true;
                    return list;
                }
            }

            bool isDemo;
            // The fallback goes through the current runtime context's ServerEvents and passes
            // strObject as the parent product id.
            return BaseRuntimeContext.Current.ServerEvents.InvokeGetProductsList(Environment.ProductSchema.AllFields, deviceInfo, strObject, clientIp, out isDemo);
        }
		#endregion

		public void StopConnectors()
		{
			// Disposes every connector that implements IDisposable. Exceptions are swallowed, so
			// one failing connector does not stop the rest from being disposed.
			foreach (IConnector conn in ConnectivityManagement.ConnectivityManager.Connectors)
			{
				try
				{
					IDisposable dispose = conn as IDisposable;
					if (dispose != null)
					{
						((IDisposable)conn).Dispose();
					}
				}
				catch
				{
				}
			}
		}

        public void ConnectorNeedExchange(DeviceInfo di, InvokeArgs args, InvokeResult res)
        {
            // Every exchanger gets the same args and result to act on.
            List<IConnectorExchanger> exch = GetConnectorsExchanger();
            if (exch != null)
            {
                foreach (IConnectorExchanger ex in exch)
                    ex.NeedExchangeBooks(args,res,di);
            }
        }


		/// <summary>
		/// Returns true when there are no exchangers. Otherwise it returns true only if no
		/// exchanger reports that tables need exchange.
		/// </summary>
		public bool NeedExchangeTables(DocumentTableInfo tableInfo, DeviceInfo di, string clientVersion, ref List<string> forExchange, ref List<string> forExchangeSQL, bool fIsCheck)
		{
            List<IConnectorExchanger> exch = GetConnectorsExchanger();
            if (exch == null || exch.Count == 0)
                return true;

            bool retValue = true;
            foreach (IConnectorExchanger ex in exch)
                retValue = (!ex.NeedExchangeTables(tableInfo, di, clientVersion, ref forExchange, ref forExchangeSQL, fIsCheck)) && retValue;

			return retValue;
		}

        /// <summary>
        /// Collects the connectors that implement IConnectorExchanger, in the order of the
        /// Connectors list. The result is an empty list when there are none.
        /// </summary>
        private List<IConnectorExchanger> GetConnectorsExchanger()
        {
            List<IConnectorExchanger> retValue = new List<IConnectorExchanger>();
            foreach (IConnector con in ConnectivityManagement.ConnectivityManager.Connectors)
            {
                if (con is IConnectorExchanger)
                    retValue.Add((IConnectorExchanger) con);
            }

            return retValue;
        }

        /// <summary>
        /// Reports a device's document changes to the current runtime context's ServerEvents.
        /// addedIds and finishedIds must not be null, because their Count is read directly.
        /// </summary>
        public void SetDocuments(StringCollection addedIds, string clinetiP, StringCollection finishedIds, DocumentCollection finishedDocs, DeviceInfo deviceInfo)
        {
            //Вызов события учетной системы о появлении новых документов
            if (addedIds.Count > 0 && ! string.IsNullOrEmpty(BaseRuntimeContext.Current.ServerEvents.DocumentAdded))
            {
                // Added documents are reported only through the configured method name, which runs
                // asynchronously on InvokeDocumentCall's thread.
                BaseRuntimeContext.Current.ServerEvents.InvokeDocumentCall(BaseRuntimeContext.Current.ServerEvents.DocumentAdded, addedIds.ToArray(), clinetiP, deviceInfo);
            }

            if (finishedIds.Count > 0)
            {
                // Finished documents are reported twice: first by id through the configured
                // method, then one by one to the connector handlers.
                if (BaseRuntimeContext.Current.ServerEvents.IsExistsDocumentFinishedEvent())
                {
                    BaseRuntimeContext.Current.ServerEvents.InvokeDocumentCompleted(finishedIds.ToArray(), clinetiP, deviceInfo, true);
                    foreach (Document doc in finishedDocs)
                    {
                        BaseRuntimeContext.Current.ServerEvents.InvokeDocumentCompleted(doc, clinetiP, deviceInfo, true);
                    }
                }
            }
        }

	}
}
