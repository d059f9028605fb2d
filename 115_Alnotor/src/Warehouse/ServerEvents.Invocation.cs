using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Alnotor.Barcoding;
using Alnotor.Connectivity;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// The server-events book as the data server's ConnectivityManagement loads it (written from its calls: an
    /// IServerEvents and IServerEventsStrategy with NeedPersist). The handler strings subscribe the connectors'
    /// events (UpdateConnectorServerEventHandler); each Invoke call runs its event through the book's strategy.
    /// </summary>
    public partial class ServerEvents : IServerEvents, IServerEventsStrategy, IServerEventsEx
    {
        ServerEventsStrategyBase strategy = new ServerEventsStrategyBase();

        /// <summary>
        /// Set when reading the book rewrote a handler string, so the book is saved again.
        /// </summary>
        [Browsable(false)]
        [ComVisible(false)]
        [XmlSerializable(XmlSerializationType.None)]
        public bool NeedPersist { get; set; }

        #region IServerEventsStrategy Members
        public void AddConnector(IConnectivityBase connector) { strategy.AddConnector(connector); }
        public void ClearConnections() { strategy.ClearConnections(); }
        public void AddHandler(ServerEventInvokeInfo invokeInfo) { strategy.AddHandler(invokeInfo); }
        public void ClearHandlers() { strategy.ClearHandlers(); }
        public object RunEvent(EventType eventType, ServerEventParams prms) { return strategy.RunEvent(eventType, prms); }
        public bool EventExists(EventType eventType) { return strategy.EventExists(eventType); }
        #endregion

        #region IServerEvents Members
        private object Run(EventType eventType, DeviceInfo di, string documentType, string clientIp, params object[] args)
        {
            bool isDemo;
            return Run(eventType, di, documentType, clientIp, null, out isDemo, args);
        }

        private object Run(EventType eventType, DeviceInfo di, string documentType, string clientIp, FieldInfoCollection fields, out bool isDemo, params object[] args)
        {
            ServerEventParams prms = new ServerEventParams(di, documentType, args, AddSessionToEventCalls, clientIp, null, fields);
            object result = RunEvent(eventType, prms);
            isDemo = prms.IsDemo;
            return result;
        }

        public Document InvokeDocumentAdding(Document doc) { return Run(EventType.DocumentAdding, null, doc.DocumentTypeName, null, doc) as Document ?? doc; }
        public void InvokeDocumentAdded(Document doc, string clientIp, DeviceInfo di) { Run(EventType.DocumentAdded, di, doc.DocumentTypeName, clientIp, doc); }
        public Document InvokeDocumentAppointing(Document doc, string clientIp, DeviceInfo di) { return Run(EventType.DocumentAppointing, di, doc.DocumentTypeName, clientIp, doc) as Document ?? doc; }
        public void InvokeDocumentAppointed(Document doc, string clientIp, DeviceInfo di) { Run(EventType.DocumentAppointed, di, doc.DocumentTypeName, clientIp, doc); }
        public void InvokeDocumentChanged(Document doc, string clientIp, DeviceInfo di) { Run(EventType.DocumentChanged, di, doc.DocumentTypeName, clientIp, doc); }
        public void InvokeDocumentCompleted(Document doc, string clientIp, DeviceInfo di, bool isFinished) { Run(EventType.DocumentFinished, di, doc.DocumentTypeName, clientIp, doc, isFinished); }
        public void InvokeDocumentReleased(Document doc, string clientIp, DeviceInfo di) { Run(EventType.DocumentReleased, di, doc.DocumentTypeName, clientIp, doc); }
        public void InvokeDocumentRemoved(Document doc, string clientIp, DeviceInfo di) { Run(EventType.DocumentRemoved, di, doc.DocumentTypeName, clientIp, doc); }

        public object InvokeGetDocument(string identity, string documentTypeName, GetDocumentMode mode, DeviceInfo di, string clientIp) { return Run(EventType.GetDocument, di, documentTypeName, clientIp, identity, mode); }
        public DocumentDescriptionCollection InvokeGetDocumentsList(string documentTypeName, DeviceInfo di, string clientIp) { return Run(EventType.ListDocuments, di, documentTypeName, clientIp) as DocumentDescriptionCollection; }

        public void ConnectorNeedExchange(DeviceInfo di, InvokeArgs args, InvokeResult res)
        {
            foreach (IConnectivityBase conn in ConnectivityManager.Connectors)
                if (conn is IConnectorExchanger)
                    ((IConnectorExchanger)conn).NeedExchangeBooks(args, res, di);
        }

        public bool NeedExchangeTables(DocumentTableInfo tableInfo, DeviceInfo di, String clientVersion, ref List<string> forExchange, ref List<string> forExchangeSQL, bool fIsCheck)
        {
            bool retValue = true;
            foreach (IConnectivityBase conn in ConnectivityManager.Connectors)
                if (conn is IConnectorExchanger)
                    retValue = !((IConnectorExchanger)conn).NeedExchangeTables(tableInfo, di, clientVersion, ref forExchange, ref forExchangeSQL, fIsCheck) && retValue;
            return retValue;
        }

        public IList GetInvokeCollection(DeviceInfo deviceInfo, string strObject, string clientIp, out bool isServerCollection)
        {
            isServerCollection = false;
            bool isDemo;
            return InvokeGetProductsList(null, deviceInfo, strObject, clientIp, out isDemo);
        }

        public object Invoke(string methodName, object[] args, DeviceInfo dInfo, out bool isDemo)
        {
            isDemo = false;
            return string.IsNullOrEmpty(methodName) ? null : ConnectivityManager.InvokeMethod(methodName, args);
        }

        public IList InvokeGetProductsList(FieldInfoCollection fields, DeviceInfo deviceInfo, string parentProductId, string clientIp, out bool isDemo) { return Run(EventType.ListProducts, deviceInfo, null, clientIp, fields, out isDemo, parentProductId) as IList; }
        public IList InvokeGetProductsByStringPart(FieldInfoCollection fields, DeviceInfo deviceInfo, string stringPart, string clientIp, out bool isDemo) { return Run(EventType.GetProductByPartOfName, deviceInfo, null, clientIp, fields, out isDemo, stringPart) as IList; }
        public RowCollection InvokeGetQueryResult(DocumentTableInfo tableInfo, DeviceInfo deviceInfo, string clientIp, out bool isDemo) { return Run(EventType.TableRequest, deviceInfo, null, clientIp, null, out isDemo, null, tableInfo) as RowCollection; }

        public object InvokeGetServerCollection(string strObject, DeviceInfo di, string clientIp) { bool isDemo; return Invoke(GetCollection, new object[] { strObject }, di, out isDemo); }
        public int InvokeGetServerCollectionCount(ServerCollectionInfo info, DeviceInfo di, string clientIp) { bool isDemo; return Convert.ToInt32(Invoke(GetCollectionCount, new object[] { info }, di, out isDemo)); }
        public PackedProductCollection InvokeGetServerCollectionItems(ServerCollectionRequest request, DeviceInfo di, string clientIp) { bool isDemo; return Invoke(GetCollectionItems, new object[] { request }, di, out isDemo) as PackedProductCollection; }

        public RowCollection InvokeProcessRequest(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, string clientIp) { return Run(EventType.TableRequest, di, null, clientIp, dq, tableInfo) as RowCollection; }
        public RowCollection InvokeProcessRequest_Connector(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, string clientIp) { return InvokeProcessRequest(dq, tableInfo, di, clientIp); }

        public object InvokeProductNotFound(string productCode, string packingId, DeviceInfo di, SearchProductMode mode, BarcodeData barcodeData, out bool isdemoLicense, string clientIp) { return Run(EventType.ProductNotFound, di, null, clientIp, null, out isdemoLicense, productCode, packingId, mode, barcodeData); }
        public object InvokeProductNotFound(string productCode, string packingId, DeviceInfo di, SearchProductMode mode, BarcodeData barcodeData, string clientIp) { bool isDemo; return InvokeProductNotFound(productCode, packingId, di, mode, barcodeData, out isDemo, clientIp); }
        public object InvokeProductsNotFound(string[] productIds, string[] packingIds, DeviceInfo di, out bool isdemoLicense, string clientIp) { return Run(EventType.ProductsNotFound, di, null, clientIp, null, out isdemoLicense, productIds, packingIds); }
        public object InvokeProductsNotFound(string[] productIds, string[] packingIds, DeviceInfo di, string clientIp) { bool isDemo; return InvokeProductsNotFound(productIds, packingIds, di, out isDemo, clientIp); }

        public void InvokeProductsUploaded(bool success, bool overwriteExisting, bool generateFullTextSearch) { Run(EventType.ProductsUploaded, null, null, null, success, overwriteExisting, generateFullTextSearch); }
        public void InvokeBeginProductsUploading(bool success, bool overwriteExisting, bool generateFullTextSearch) { Run(EventType.BeginProductsUploading, null, null, null, success, overwriteExisting, generateFullTextSearch); }
        public Product InvokeProductUploading(Product product, bool overwriteExisting, bool generateFullTextSearch) { return Run(EventType.ProductUploading, null, null, null, product, overwriteExisting, generateFullTextSearch) as Product ?? product; }

        public void InvokeEnvironmentUpdated() { Run(EventType.EnvironmentUpdated, null, null, null); }
        public void InvokeLicenseUploaded(string fileName, string deviceId) { Run(EventType.LicenseUploaded, null, null, null, fileName, deviceId); }

        public object InvokeGetCellById(string identity, string warehouseId, DeviceInfo di, string clientIp) { return Run(EventType.GetCellById, di, null, clientIp, identity, warehouseId); }
        public object InvokeGetCellByBarcode(string identity, string warehouseId, DeviceInfo di, string clientIp) { return Run(EventType.GetCellByBarcode, di, null, clientIp, identity, warehouseId); }

        public void InvokeBeginTableUploading(string tableName, bool success, bool overwriteExisting) { Run(EventType.BeginTableUploading, null, null, null, tableName, success, overwriteExisting); }
        public Row InvokeRowUploading(string tableName, Row row, bool overwriteExisting) { return Run(EventType.RowUploading, null, null, null, tableName, row, overwriteExisting) as Row ?? row; }
        public void InvokeTableUploaded(string tableName, bool success, bool overwriteExisting) { Run(EventType.TableUploaded, null, null, null, tableName, success, overwriteExisting); }

        public void SetDocuments(DocumentCollection addedDocs, DocumentCollection finishedDocs, DeviceInfo deviceInfo, string clinetiP)
        {
            foreach (Document doc in addedDocs)
                InvokeDocumentAdded(doc, clinetiP, deviceInfo);
            foreach (Document doc in finishedDocs)
                InvokeDocumentCompleted(doc, clinetiP, deviceInfo, true);
        }

        public void StopConnectors(bool forceStop) { ConnectivityManager.DeinitializeAllConnectors(forceStop); }

        public bool IsExistsDocumentAddedEvent() { return EventExists(EventType.DocumentAdded); }
        public bool IsExistsGetDocumentListEvent() { return EventExists(EventType.ListDocuments); }
        public bool IsExistsDocumentFinishedEvent() { return EventExists(EventType.DocumentFinished); }
        public bool IsExistsGetDocumentEvent() { return EventExists(EventType.GetDocument); }
        public bool IsExistsProductNotFoundEvent() { return EventExists(EventType.ProductNotFound); }
        public bool IsExistsProductsNotFoundEvent() { return EventExists(EventType.ProductsNotFound); }
        public bool IsExistsProcessRequestEvent(DocumentTableInfo tableInfo) { return EventExists(EventType.TableRequest); }
        public bool IsExistsGetCellByIdEvent() { return EventExists(EventType.GetCellById); }
        public bool IsExistsGetCellByBarcodeEvent() { return EventExists(EventType.GetCellByBarcode); }
        public bool IsExistsProductUploadingEvent() { return EventExists(EventType.ProductUploading); }
        public bool IsExistsRowUploadingEvent() { return EventExists(EventType.RowUploading); }
        #endregion
    }
}
