/*
 * Declares the contract through which the warehouse server raises its events. It has a set of
 * read-write string settings named after each event, and matching Invoke methods. These methods
 * receive documents, products, table rows, cells and collections, together with the calling
 * device's DeviceInfo and, in most calls, the client IP. Several lookups report through an out
 * flag whether a demo licence applies. IsExists methods let a caller ask, before invoking, whether
 * an event can be handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Alnotor.Warehouse;
using Alnotor.Barcoding;

namespace Alnotor.Connectivity
{
    public interface IServerEvents
    {
        /// <summary>
        /// Read-write through the interface, so any holder may change it between event calls; the
        /// interface itself gives it no effect.
        /// </summary>
        bool AddSessionToEventCalls { get; set; }

        /// <summary>
        /// Each string property here shares its name with an Invoke method, for example
        /// DocumentAdding with InvokeDocumentAdding.
        /// </summary>
        string DocumentAdding   { get; set; }
        string DocumentAdded    { get; set; }
        string DocumentAppointing { get; set; }
        string DocumentAppointed { get; set; }
        string DocumentChanged  { get; set; }
        string DocumentCompleted{ get; set; }
        string DocumentReleased { get; set; }
        string DocumentRemoved  { get; set; }
        
        string GetDocumentsList { get; set; }
        string GetDocument      { get; set; }
        
        string GetCollection         { get; set; }
        string GetCollectionCount    { get; set; }
        string GetCollectionItems    { get; set; }

        string ProductNotFound  { get; set; }
        string ProductsNotFound { get; set; }
        string ProductUploading { get; set; }
        string ProductsUploaded { get; set; }

        /// <summary>
        /// String is the same type as string; the different spelling changes nothing for
        /// implementers.
        /// </summary>
        String BeginProductsUploading { get; set; }
        string FindProductsByPartOfName { get; set; }
        string GetProductsList { get; set; }

        string ProcessRequest { get; set; }

        string BeginTableUploading   { get; set; }
        string RowUploading         { get; set; }
        string TableUploaded         { get; set; }

        /// <summary>
        /// Only the adding event lacks client IP and DeviceInfo. It and InvokeDocumentAppointing
        /// return a Document, so the caller must use the returned instance, which may differ from
        /// the one passed in.
        /// </summary>
        Document InvokeDocumentAdding(Document doc);
        void InvokeDocumentAdded(Document doc, string clientIp, DeviceInfo di);
        Document InvokeDocumentAppointing(Document doc, string clientIp, DeviceInfo di);
        void InvokeDocumentAppointed(Document doc, string clientIp, DeviceInfo di);
        void InvokeDocumentChanged(Document doc, string clientIp, DeviceInfo di);
        /// <summary>
        /// Only the completed event carries an extra flag beside the document and caller data.
        /// </summary>
        void InvokeDocumentCompleted(Document doc, string clientIp, DeviceInfo di, bool isFinished);
        void InvokeDocumentReleased(Document doc, string clientIp, DeviceInfo di);
        void InvokeDocumentRemoved(Document doc, string clientIp, DeviceInfo di);

        /// <summary>
        /// Returns object rather than Document, so callers have to check the runtime type before
        /// casting.
        /// </summary>
        object InvokeGetDocument(string identity, string documentTypeName, GetDocumentMode mode, DeviceInfo di, string clientIp);
        DocumentDescriptionCollection InvokeGetDocumentsList(string documentTypeName, DeviceInfo di, string clientIp);

        void ConnectorNeedExchange(DeviceInfo di, InvokeArgs args, InvokeResult res);

        /// <summary>
        /// As with every out parameter in this interface, implementations must assign
        /// isServerCollection on each return path, as C# requires.
        /// </summary>
        IList GetInvokeCollection(DeviceInfo deviceInfo, string strObject, string clientIp, out bool isServerCollection);
        /// <summary>
        /// A generic entry point that selects work by method name, with arguments passed as an
        /// untyped object array.
        /// </summary>
        object Invoke(string methodName, object[] args, DeviceInfo dInfo, out bool isDemo);

        IList InvokeGetProductsList(FieldInfoCollection fields, DeviceInfo deviceInfo, string parentProductId, string clientIp, out bool isDemo);

        IList InvokeGetProductsByStringPart(FieldInfoCollection fields, DeviceInfo deviceInfo, string stringPart, string clientIp, out bool isDemo);

        RowCollection InvokeGetQueryResult(DocumentTableInfo tableInfo, DeviceInfo deviceInfo, string clientIp, out bool isDemo);
        
        // Обработка Collections
        object InvokeGetServerCollection(string strObject, DeviceInfo di, string clientIp);
        /// <summary>
        /// The count and the items of a server collection are separate calls, each taking its own
        /// request type.
        /// </summary>
        int InvokeGetServerCollectionCount(ServerCollectionInfo info, DeviceInfo di, string clientIp);
        PackedProductCollection InvokeGetServerCollectionItems(ServerCollectionRequest request, DeviceInfo di, string clientIp);

        RowCollection InvokeProcessRequest(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, string clientIp);
        /// <summary>
        /// Both process-request variants share one signature and differ only by name; this
        /// interface does not decide which one a caller uses.
        /// </summary>
        RowCollection InvokeProcessRequest_Connector(DocumentQuery dq, DocumentTableInfo tableInfo, DeviceInfo di, string clientIp);

        /// <summary>
        /// Each not-found lookup comes as an overload pair. One form adds out isdemoLicense before
        /// clientIp, and the other omits it.
        /// </summary>
        object InvokeProductNotFound(string productCode, string packingId, DeviceInfo di, SearchProductMode mode, BarcodeData barcodeData, out bool isdemoLicense, string clientIp);
        object InvokeProductNotFound(string productCode, string packingId, DeviceInfo di, SearchProductMode mode, BarcodeData barcodeData, string clientIp);

        object InvokeProductsNotFound(string[] productIds, string[] packingIds, DeviceInfo di, out bool isdemoLicense, string clientIp);
        object InvokeProductsNotFound(string[] productIds, string[] packingIds, DeviceInfo di, string clientIp);

        /// <summary>
        /// The product upload calls share the overwriteExisting and generateFullTextSearch flags.
        /// The per-product call returns a Product, so an implementation may replace each product
        /// before it is stored by the caller.
        /// </summary>
        void InvokeProductsUploaded(bool success, bool overwriteExisting, bool generateFullTextSearch);

        void InvokeBeginProductsUploading(bool success, bool overwriteExisting, bool generateFullTextSearch);
        Product InvokeProductUploading(Product product, bool overwriteExisting, bool generateFullTextSearch);

        void InvokeEnvironmentUpdated();

        void InvokeLicenseUploaded(string fileName, string deviceId);      
  
        /// <summary>
        /// обработчики событий
        /// </summary>
        object InvokeGetCellById(string identity, string warehouseId, DeviceInfo di, string clientIp);
        object InvokeGetCellByBarcode(string identity, string warehouseId, DeviceInfo di, string clientIp);
             

        /// <summary>
        /// Определить, есть ли таблицы(справочники, реквесты) или SQL, для которых нужно провести обмен
        /// по требованию платформы
        /// </summary>
        /// <param name="tableInfo">Таблица, по которой проверяют на необходимость обмена</param>
        /// <param name="di">Данные о подключенном устройстве</param>
        /// <param name="clientVersion">Версия базы данных устройства</param>
        /// <param name="forExchange">Список справочников-реквестов по которым нужно провести обмен</param>
        /// <param name="forExchangeSQL">Список SQL для которых нужно провести обмен</param>
        /// <param name="fIsCheck">Флаг, что просто определяется необходимость обмена, без формирования списков справочников и SQL</param>
        bool NeedExchangeTables(DocumentTableInfo tableInfo, DeviceInfo di, String clientVersion,
                                ref List<string> forExchange, ref List<string> forExchangeSQL, bool fIsCheck);

        /// <summary>
        /// Table upload mirrors product upload, with begin, per-row and end calls keyed by
        /// tableName. The per-row call returns the Row to keep.
        /// </summary>
        void InvokeBeginTableUploading(string tableName, bool success, bool overwriteExisting);
        Row InvokeRowUploading(string tableName, Row row, bool overwriteExisting);
        void InvokeTableUploaded(string tableName, bool success, bool overwriteExisting);
   

        /// <summary>
        /// Hands over added and finished documents together for a single device in one call.
        /// </summary>
        void SetDocuments(DocumentCollection addedDocs, DocumentCollection finishedDocs, DeviceInfo deviceInfo, string clinetiP);

        void StopConnectors(bool forceStop);

        /// <summary>
        /// All existence checks take no arguments except the process-request one, whose answer can
        /// differ from table to table.
        /// </summary>
        bool IsExistsDocumentAddedEvent();
        bool IsExistsGetDocumentListEvent();
        bool IsExistsDocumentFinishedEvent();
        bool IsExistsGetDocumentEvent();
        bool IsExistsProductNotFoundEvent();     

        bool IsExistsProductsNotFoundEvent();
        bool IsExistsProcessRequestEvent(DocumentTableInfo tableInfo);
        bool IsExistsGetCellByIdEvent();
        bool IsExistsGetCellByBarcodeEvent();
        bool IsExistsProductUploadingEvent();
        bool IsExistsRowUploadingEvent();
    }
}
