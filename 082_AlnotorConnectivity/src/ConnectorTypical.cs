/*
 * Routes connector events to handler methods that are named by configuration rather than bound in
 * code. Each event type has a string property holding a method name: SubscribeEvent writes it, and
 * UnsubscribeEvent clears it by writing null. When an event-processor method runs, it first reads
 * its property. If the property is null or empty, the event is not subscribed and the method
 * returns a default: the incoming document for document-change events, or null for lookups.
 * Otherwise it builds an argument array through ServerEventParams, using the serializer from
 * GetSerializer, and hands the name and arguments to InvokeMethod. Product lookups first resolve
 * both the handler name and a numeric mode from the requested search mode.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;
using System.Linq.Expressions;
using System.Reflection.Emit;
using Alnotor.DataCollection;
using Newtonsoft.Json;
using Alnotor.Common;
using System.Web;
using Alnotor.Barcoding;
using MultiLang;

namespace Alnotor.Connectivity
{
    [ComVisible(false)]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.ConnectorTypicalDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's property grid takes this class's designer from it
    public abstract class ConnectorTypical : ConnectorBase
    {
        #region EventHandler properties
        /// <summary>
        /// Each property in this region stores only a method name, not a delegate, and the
        /// attribute ties it to the EventType that SubscribeEvent uses to set it. A null or empty
        /// value disables the matching processor method below.
        /// </summary>
        [EventHandlerProperty(EventType.DocumentAdding, true)]
        public string DocumentAddingHandler { get; set; }

        [EventHandlerProperty(EventType.DocumentAdded,  true)]
        public string DocumentAddedHandler { get; set; }


        [EventHandlerProperty(EventType.DocumentAppointing,  true)]
        public string DocumentAppointingHandler { get; set; }


        [EventHandlerProperty(EventType.DocumentAppointed,  true)]
        public string DocumentAppointedHandler { get; set; }


        [EventHandlerProperty(EventType.DocumentChanged,  true)]
        public string DocumentChangedHandler { get; set; }


        [EventHandlerProperty(EventType.DocumentFinished, true)]
        public string DocumentFinishedHandler { get; set; }


        [EventHandlerProperty(EventType.DocumentReleased,  true)]
        public string DocumentReleasedHandler { get; set; }


        [EventHandlerProperty(EventType.DocumentRemoved,  true)]
        public string DocumentRemovedHandler { get; set; }

        [EventHandlerProperty(EventType.ListDocuments, true)]
        public string GetDocumentsListHandler { get; set; }

        [EventHandlerProperty(EventType.GetDocument, true)]
        public string GetDocumentHandler { get; set; }

        /// <summary>
        /// Must return Product or Packing type objects
        /// </summary>
        [EventHandlerProperty(EventType.ProductNotFound, false)]
        public string GetProductByIdHandler { get; set; }

        /// <summary>
        /// GetProductByIdHandler, this property and GetPackingByIdsHandler share the
        /// ProductNotFound event type, each with the second attribute argument false. Each can
        /// still be set separately through its own setter, so GetProduct may reach a different
        /// method for each search mode.
        /// </summary>
        [EventHandlerProperty(EventType.ProductNotFound, false)]
        public string GetProductByIdentityHandler { get; set; }

        /// <summary>
        /// Bulk lookup by arrays of ids has its own event type and is not affected by
        /// ProductNotFound subscriptions.
        /// </summary>
        [EventHandlerProperty(EventType.ProductsNotFound, true)]
        public string GetProductsByIdsHandler { get; set; }

        [EventHandlerProperty(EventType.ListProducts, true)]
        public string GetProductsListHandler { get; set; }

        [EventHandlerProperty(EventType.GetProductByPartOfName, true)]
        public string GetProductsByPartOfNameHandler { get; set; }

        [EventHandlerProperty(EventType.ProductNotFound, false)]
        public string GetPackingByIdsHandler { get; set; }

        [EventHandlerProperty(EventType.GetCellById, true)]
        public string GetCellByIdHandler { get; set; }


        [EventHandlerProperty(EventType.GetCellByBarcode, true)]
        public string GetCellByBarcodeHandler { get; set; }

        [EventHandlerProperty(EventType.TableRequest, true)]
        public string ProcessRequestHandler { get; set; }
        #endregion EventHandler properties

        /// <summary>
        /// Maps an event type to the property it controls, or to three properties for
        /// ProductNotFound, and stores the method name there. The switch has no default, so an
        /// event type not listed here is ignored without error and no property changes. Passing
        /// null or an empty string turns the event off, because every processor below tests the
        /// name with String.IsNullOrEmpty.
        /// </summary>
        public override void SubscribeEvent(EventType eventType, string eventMethod)
        {
            switch (eventType)
            {
                case EventType.DocumentAdding:
                    DocumentAddingHandler = eventMethod; break;
                case EventType.DocumentAdded:
                    DocumentAddedHandler = eventMethod; break;

                case EventType.DocumentAppointing:
                    DocumentAppointingHandler = eventMethod; break;
                case EventType.DocumentAppointed:
                    DocumentAppointedHandler = eventMethod; break;

                case EventType.DocumentChanged:
                    DocumentChangedHandler = eventMethod; break;
                case EventType.DocumentFinished:
                    DocumentFinishedHandler = eventMethod; break;
                case EventType.DocumentReleased:
                    DocumentReleasedHandler = eventMethod; break;
                case EventType.DocumentRemoved:
                    DocumentRemovedHandler = eventMethod; break;
                case EventType.GetDocument:
                    GetDocumentHandler = eventMethod; break;
                case EventType.ListDocuments:
                    GetDocumentsListHandler = eventMethod; break;

                case EventType.ProductNotFound://this is normal. Force set the same to all three properties
                    // For example, SubscribeEvent(EventType.ProductNotFound, "FindItem") leaves
                    // all three properties equal to "FindItem". GetProduct then calls FindItem
                    // whether the search is by ids, by identity or for a packing, and only the
                    // mode argument differs.
                    GetProductByIdHandler = eventMethod;
                    GetProductByIdentityHandler = eventMethod;
                    GetPackingByIdsHandler = eventMethod;
                    break;

                case EventType.ProductsNotFound:
                    GetProductsByIdsHandler = eventMethod; break;
                case EventType.GetProductByPartOfName:
                    GetProductsByPartOfNameHandler = eventMethod; break;
                case EventType.ListProducts:
                    GetProductsListHandler = eventMethod; break;
                case EventType.TableRequest:
                    ProcessRequestHandler = eventMethod; break;
                case EventType.GetCellById:
                    GetCellByIdHandler = eventMethod; break;
                case EventType.GetCellByBarcode:
                    GetCellByBarcodeHandler = eventMethod; break;                    
            }
        }

        /// <summary>
        /// Reuses SubscribeEvent with a null name. Unsubscribing ProductNotFound therefore clears
        /// all three product properties, and unsubscribing an unlisted event type does nothing.
        /// </summary>
        public override void UnsubscribeEvent(EventType eventType)
        {
            SubscribeEvent(eventType, null);
        }

        /// <summary>
        /// Every processor method in this class takes the serializer it passes to ServerEventParams
        /// from here, and ProcessTableRequest also uses it to serialize its query. Overriding this
        /// method therefore changes the argument encoding for all events at once. The default is
        /// the static ConnectorBase.Serializer, shared through the base class.
        /// </summary>
        public virtual ISerializer GetSerializer()
        {
            return ConnectorBase.Serializer;
        }

        #region ConnecitcityBase methods
        /// <summary>
        /// The document-change processors below all follow one pattern. With no handler, the
        /// incoming doc is returned as it is, so the caller gets back the same object. With a
        /// handler, only doc.Id and the device info are packed into the arguments, not the document
        /// itself, and the handler's return value becomes the result. doc must be non-null whenever
        /// a handler is set, since its Id is read.
        /// </summary>
        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentAdding)]
        public virtual object DocumentAdding(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (String.IsNullOrEmpty(DocumentAddingHandler))
                return doc;

            object[] prms = ServerEventParams.GetDocumentEventParameters(GetSerializer(), doc.Id, di, true, true);
            return InvokeMethod(DocumentAddingHandler, prms);
        }
        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentAdded)]
        public virtual object DocumentAdded(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (String.IsNullOrEmpty(DocumentAddedHandler))
                return doc;

            object[] prms = ServerEventParams.GetDocumentEventParameters(GetSerializer(), doc.Id, di, true, true);
            return InvokeMethod(DocumentAddedHandler, prms);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentAppointing)]
        public virtual object DocumentAppointing(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (String.IsNullOrEmpty(DocumentAppointingHandler))
                return doc;

            object[] prms = ServerEventParams.GetDocumentEventParameters(GetSerializer(), doc.Id, di, true, true);
            return InvokeMethod(DocumentAppointingHandler, prms);
        }
        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentAppointed)]
        public virtual object DocumentAppointed(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (String.IsNullOrEmpty(DocumentAppointedHandler))
                return doc;

            object[] prms = ServerEventParams.GetDocumentEventParameters(GetSerializer(), doc.Id, di, true, true);
            return InvokeMethod(DocumentAppointedHandler, prms);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentChanged)]
        public virtual object DocumentChanged(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (String.IsNullOrEmpty(DocumentChangedHandler))
                return doc;

            object[] prms = ServerEventParams.GetDocumentEventParameters(GetSerializer(), doc.Id, di, true, true);
            return InvokeMethod(DocumentChangedHandler, prms);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentFinished)]
        public virtual object DocumentFinished(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (String.IsNullOrEmpty(DocumentFinishedHandler))
                return doc;

            // Unlike the other document events, this one passes false as the last flag to
            // GetDocumentEventParameters.
            object[] prms = ServerEventParams.GetDocumentEventParameters(GetSerializer(), doc.Id, di, true, false);
            return InvokeMethod(DocumentFinishedHandler, prms);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentReleased)]
        public virtual object DocumentReleased(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (String.IsNullOrEmpty(DocumentReleasedHandler))
                return doc;

            object[] prms = ServerEventParams.GetDocumentEventParameters(GetSerializer(), doc.Id, di, true, true);
            return InvokeMethod(DocumentReleasedHandler, prms);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentRemoved)]
        public virtual object DocumentRemoved(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (String.IsNullOrEmpty(DocumentRemovedHandler))
                return doc;

            object[] prms = ServerEventParams.GetDocumentEventParameters(GetSerializer(), doc.Id, di, true, true);
            return InvokeMethod(DocumentRemovedHandler, prms);
        }

        /// <summary>
        /// List and single-document requests return null, not a document, when no handler is set.
        /// The list request forwards documentTypeName together with the device info.
        /// </summary>
        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.ListDocuments)]
        public virtual object GetDocumentsList(DeviceInfo di, string documentTypeName)
        {
            if (String.IsNullOrEmpty(GetDocumentsListHandler))
                return null;

            object[] prms = ServerEventParams.GetDocumentListParameters(GetSerializer(), documentTypeName, di, true);
            return InvokeMethod(GetDocumentsListHandler, prms);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.GetDocument)]
        public virtual object GetDocument(DeviceInfo di, string documentTypeName, string identity, GetDocumentMode mode)
        {
            if (String.IsNullOrEmpty(GetDocumentHandler))
                return null;

            // The GetDocumentMode value is cast to int before it is packed with the identity and
            // the document type name.
            object[] prms = ServerEventParams.GetDocumentByIdentityParameters(GetSerializer(), identity, (int)mode, documentTypeName, di, true);
            return InvokeMethod(GetDocumentHandler, prms);
        }

        [EventProcessor(EventType = EventType.ProductNotFound)]
        public virtual object GetProduct(DeviceInfo di, string productId, string packingId, SearchProductMode searchMode, BarcodeData barcodeData = null)
        {
            string methodName = "";
            int mode = 0;

            // An unmapped searchMode, or a mapped one whose handler property is null or empty,
            // makes this method return null before any arguments are built. Otherwise the mode
            // passed on is the integer value of searchMode itself. This lets one handler named in
            // GetProductByIdHandler tell a single-product request from a multi-product one.
            GetProductSearchParams(searchMode, out methodName, out mode);

            if (String.IsNullOrEmpty(methodName))
                return null; //will not process this event

            object[] prms = ServerEventParams.GetProductParameters(GetSerializer(), productId, packingId, mode, di, true);
            return InvokeMethod(methodName, prms);
        }

        [EventProcessor(EventType = EventType.ProductsNotFound)]
        public virtual object GetProducts(DeviceInfo di, string[] productIds, string[] packingIds)
        {
            // productIds and packingIds go to GetProductsParameters as given; no length check is
            // made here.
            if (String.IsNullOrEmpty(GetProductsByIdsHandler))
                return null;
            object[] prms = ServerEventParams.GetProductsParameters(GetSerializer(), productIds, packingIds, di, true);
            return InvokeMethod(GetProductsByIdsHandler, prms);
        }

        [EventProcessor(EventType = EventType.GetProductByPartOfName)]
        public virtual object GetProductByPartOfName(DeviceInfo di, string searchStr)
        {
            if (String.IsNullOrEmpty(GetProductsByPartOfNameHandler))
                return null;
            object[] prms = ServerEventParams.GetSearchParameters(GetSerializer(), searchStr, di, true);
            return InvokeMethod(GetProductsByPartOfNameHandler, prms);
        }

        [EventProcessor(EventType = EventType.ListProducts)]
        public virtual object GetProductsList(DeviceInfo di, string searchStr)
        {
            // Both name search and list requests build their arguments through GetSearchParameters
            // with the search string; only the handler property differs.
            if (String.IsNullOrEmpty(GetProductsListHandler))
                return null;
            object[] prms = ServerEventParams.GetSearchParameters(GetSerializer(), searchStr, di, true);
            return InvokeMethod(GetProductsListHandler, prms);
        }
        [EventProcessor(EventType = EventType.TableRequest)]
        public virtual object ProcessTableRequest(DeviceInfo di, DocumentQuery dq, DocumentTableInfo tableInfo)
        {
            if (String.IsNullOrEmpty(ProcessRequestHandler))
                return null;
            // The DocumentQuery is serialized to a string first and then sent through
            // GetSearchParameters in place of a search string.
            string serializedDq = GetSerializer().Serialize(dq);
            object[] prms = ServerEventParams.GetSearchParameters(GetSerializer(), serializedDq, di, true);

            return InvokeMethod(ProcessRequestHandler, prms);
        }

        [EventProcessor(EventType = EventType.GetCellById)]
        public virtual object GetCellById(DeviceInfo di, string identity, string warehouseId)
        {
            if (String.IsNullOrEmpty(GetCellByIdHandler))
                return null;
            // GetCellById and GetCellByBarcode build identical arguments from identity and
            // warehouseId. A handler therefore cannot tell which lookup called it unless the two
            // properties name different methods.
            object[] prms = ServerEventParams.GetCellParameters(GetSerializer(), identity, warehouseId, di, true);
            return InvokeMethod(GetCellByIdHandler, prms);
        }

        [EventProcessor(EventType = EventType.GetCellByBarcode)]
        public virtual object GetCellByBarcode(DeviceInfo di, string identity, string warehouseId)
        {
            if (String.IsNullOrEmpty(GetCellByBarcodeHandler))
                return null;
            object[] prms = ServerEventParams.GetCellParameters(GetSerializer(), identity, warehouseId, di, true);
            return InvokeMethod(GetCellByBarcodeHandler, prms);
        }
        
        #endregion ConnectivityBase methods
       
        /// <summary>
        /// Products_ByProductAndPackingIds and Product_ByProductAndPackingIds share GetProductByIdHandler
        /// and are told apart by mode. Any other mode yields an empty name and mode 0.
        /// </summary>
        protected void GetProductSearchParams(SearchProductMode searchMode, out string methodName, out int mode)
        {
            // These defaults are required because out parameters must be assigned on every path,
            // and the switch has no default case.
            methodName = string.Empty;
            mode = 0;

            switch (searchMode)
            {
                case (SearchProductMode.Products_ByProductAndPackingIds):
                    methodName = GetProductByIdHandler;
                    mode = (int)SearchProductMode.Products_ByProductAndPackingIds;
                    break;
                case (SearchProductMode.Product_ByIdentity):
                    methodName = GetProductByIdentityHandler;
                    mode = (int)SearchProductMode.Product_ByIdentity;
                    break;
                case (SearchProductMode.Product_ByProductAndPackingIds):
                    methodName = GetProductByIdHandler;
                    mode = (int)SearchProductMode.Product_ByProductAndPackingIds;
                    break;
                // Packing lookups read their own property. After a ProductNotFound subscription
                // this still reaches the same method as the other modes, unless that property has
                // since been reassigned.
                case (SearchProductMode.Packing_ByProductAndPackingId):
                    methodName = GetPackingByIdsHandler;
                    mode = (int)SearchProductMode.Packing_ByProductAndPackingId;
                    break;
            }            
        }
    }
}
