/*
 * Gives connectors a ready set of string properties, one per server event, each naming the method
 * that handles that event. Each property is tagged with its EventType through
 * EventHandlerProperty, and its category and display name group and label it in the designer.
 * SubscribeEvent writes a method name into the property mapped to the given event type, and
 * UnsubscribeEvent reuses it with null to clear that property. Each property holds a single name,
 * so a later subscription replaces an earlier one rather than adding a second handler. Event types
 * with no case in the switch are ignored both ways.
 */
using MultiLang;
using System.Linq;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Типовая реализация подключаемого модуля
    /// </summary>
    [Warehouse.Design.Designer("Alnotor.Warehouse.Design.ConnectorTypicalDesigner, Alnotor.ZalvaVik.Design")]
    [ComVisible(false)]
    public abstract class ConnectorTypical : ConnectorBase
    {
        #region Реализованные события

        #region DocumentEvents

        /// <summary>
        /// Имя обработчика события "Добавляется документ"
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-593", "The document is being added"),
        EventHandlerProperty(EventType.DocumentAdding)]
        public string DocumentAddingHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Добавлен документ"
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-594", "Document added"),
        EventHandlerProperty(EventType.DocumentAdded)]
        public string DocumentAddedHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Документ назначается пользователю"        
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-595", "The document is assigned to the user"),
        EventHandlerProperty(EventType.DocumentAppointing)]
        public string DocumentAppointingHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Документ назначен пользователю"     
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-596", "The document is assigned to the user"),
        EventHandlerProperty(EventType.DocumentAppointed)]
        public string DocumentAppointedHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Документ изменен"
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-597", "Document changed"),
        EventHandlerProperty(EventType.DocumentChanged)]
        public string DocumentChangedHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Документ готов"
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-598", "The document is completed"),
        EventHandlerProperty(EventType.DocumentFinished)]
        public string DocumentFinishedHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Документ возвращен с устройства без обработки"
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-599", "The document was returned from the device without processing"),
        EventHandlerProperty(EventType.DocumentReleased)]
        public string DocumentReleasedHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Документ удален"
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-600", "Document deleted"),
        EventHandlerProperty(EventType.DocumentRemoved)]
        public string DocumentRemovedHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Получить список документов"
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-601", "Get a list of documents"),
        EventHandlerProperty(EventType.ListDocuments)]
        public string GetDocumentsListHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Получить документ"
        /// </summary>
        [ml_Category("BLL9DA-592", "Document Event Handlers"),
        ml_DisplayName("BLL9DA-602", "Get a document"),
        EventHandlerProperty(EventType.GetDocument)]
        public string GetDocumentHandler { get; set; }

        #endregion

        #region ItemEvents

        /// <summary>
        /// Имя обработчика события "Получить товар по Id" 
        /// </summary>
        [ml_Category("BLL9DA-603", "Item Event Handlers"),
        ml_DisplayName("BLL9DA-604", "Get the product by Id"),
        EventHandlerProperty(EventType.ProductNotFound, false)]
        public string GetProductByIdHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Получить товар по реквизиту (Штриход, Артикул, Код)"
        /// </summary>
        [ml_Category("BLL9DA-603", "Item Event Handlers"),
        ml_DisplayName("BLL9DA-605", "To receive the goods according to the details (Barcode, Article, Code)"),
        EventHandlerProperty(EventType.ProductNotFound, false)]
        public string GetProductByIdentityHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Получить список товаров по Id"
        /// </summary>
        [ml_Category("BLL9DA-603", "Item Event Handlers"),
        ml_DisplayName("BLL9DA-606", "Get products by Id list"),
        EventHandlerProperty(EventType.ProductsNotFound)]
        public string GetProductsByIdsHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Получить список товаров"
        /// </summary>
        [ml_Category("BLL9DA-603", "Item Event Handlers"),
        ml_DisplayName("BLL9DA-607", "Get a list of products"),
        EventHandlerProperty(EventType.ListProducts)]
        public string GetProductsListHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Получить товар по части наименования"
        /// </summary>
        [ml_Category("BLL9DA-603", "Item Event Handlers"),
        ml_DisplayName("BLL9DA-608", "Get the product by part of the name"),
        EventHandlerProperty(EventType.GetProductByPartOfName)]
        public string GetProductsByPartOfNameHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Получить упаковку товара"
        /// </summary>
        [ml_Category("BLL9DA-603", "Item Event Handlers"),
        ml_DisplayName("BLL9DA-609", "Get the product packaging"),
        EventHandlerProperty(EventType.ProductNotFound, false)]
        public string GetPackingByIdsHandler { get; set; }

        #endregion

        #region CellEvents

        /// <summary>
        /// Имя обработчика события "Получить ячейку по Id"
        /// </summary>
        [ml_Category("BLL9DA-610", "Cell Event Handlers"),
        ml_DisplayName("BLL9DA-611", "Get a cell by Id"),
        EventHandlerProperty(EventType.GetCellById)]
        public string GetCellByIdHandler { get; set; }

        /// <summary>
        /// Имя обработчика события "Получить ячейку по штрихкоду"
        /// </summary>
        [ml_Category("BLL9DA-610", "Cell Event Handlers"),
        ml_DisplayName("BLL9DA-612", "Get a cell by barcode"),
        EventHandlerProperty(EventType.GetCellByBarcode)]
        public string GetCellByBarcodeHandler { get; set; }

        #endregion

        #region TablesEvents

        /// <summary>
        /// Имя обработчика события "Обработать запрос"
        /// </summary>
        [ml_Category("BLL9DA-613", "Table Event Handlers"),
        ml_DisplayName("BLL9Mw-614", "Process the request"),
        EventHandlerProperty(EventType.TableRequest)]
        public string ProcessRequestHandler { get; set; }

        #endregion

        #region Реализация обработки событий - подписка/отписка на событие

        /// <summary>
        /// Stores eventMethod exactly as given and does not check that such a method exists, so
        /// null and an empty string are stored like any other name. The switch repeats the mapping
        /// already declared by each property's EventHandlerProperty attribute. A new handler
        /// property therefore needs a matching case here, or this method will never set it.
        /// </summary>
        public override void SubscribeEvent(EventType eventType, string eventMethod)
        {
            // There is no default case. An EventType with no case here leaves every property
            // unchanged and raises no error, and so does a flag-combined value that equals none of
            // the labels exactly.
            switch (eventType)
            {
                #region Документы

                // DocumentAdding and DocumentAdded are separate events with separate properties,
                // so subscribing to one leaves the other untouched.
                case EventType.DocumentAdding:
                    DocumentAddingHandler = eventMethod;
                    break;

                case EventType.DocumentAdded:
                    DocumentAddedHandler = eventMethod;
                    break;

                // Appointing and Appointed likewise map to two distinct properties, even though
                // both properties show the same display name in the designer.
                case EventType.DocumentAppointing:
                    DocumentAppointingHandler = eventMethod;
                    break;

                case EventType.DocumentAppointed:
                    DocumentAppointedHandler = eventMethod;
                    break;

                case EventType.DocumentChanged:
                    DocumentChangedHandler = eventMethod;
                    break;

                // DocumentFinished fills the handler for a completed document, and
                // DocumentReleased below fills the one for a document returned from the device
                // without processing.
                case EventType.DocumentFinished:
                    DocumentFinishedHandler = eventMethod;
                    break;

                case EventType.DocumentReleased:
                    DocumentReleasedHandler = eventMethod;
                    break;

                case EventType.DocumentRemoved:
                    DocumentRemovedHandler = eventMethod;
                    break;

                // Event names and property names differ here. GetDocument sets GetDocumentHandler,
                // and ListDocuments sets GetDocumentsListHandler.
                case EventType.GetDocument:
                    GetDocumentHandler = eventMethod;
                    break;

                case EventType.ListDocuments:
                    GetDocumentsListHandler = eventMethod;
                    break;
                #endregion

                #region Товары

                // One event type fans out to three properties: the by-Id, by-identity and packing
                // lookups all receive the same method name, and unsubscribing clears all three.
                // Their attributes pass linkWithCommonEvent false. To give one of them a different
                // handler, assign its property directly instead of going through this method. Even
                // then, a later ProductNotFound subscription overwrites all three again.
                case EventType.ProductNotFound:
                    GetProductByIdHandler = eventMethod;
                    GetProductByIdentityHandler = eventMethod;
                    GetPackingByIdsHandler = eventMethod;
                    break;

                // ProductsNotFound is a separate event from ProductNotFound and sets only the
                // handler for lookups by a list of Ids.
                case EventType.ProductsNotFound:
                    GetProductsByIdsHandler = eventMethod;
                    break;

                case EventType.GetProductByPartOfName:
                    GetProductsByPartOfNameHandler = eventMethod;
                    break;

                // ListProducts sets GetProductsListHandler. The property name again differs from
                // the event name.
                case EventType.ListProducts:
                    GetProductsListHandler = eventMethod;
                    break;
                #endregion

                #region Запросы
                // TableRequest sets the single table handler, ProcessRequestHandler.
                case EventType.TableRequest:
                    ProcessRequestHandler = eventMethod;
                    break;
                #endregion

                #region Ячейки
                // Cell lookups by Id and by barcode are two events, each with its own property.
                case EventType.GetCellById:
                    GetCellByIdHandler = eventMethod;
                    break;

                case EventType.GetCellByBarcode:
                    GetCellByBarcodeHandler = eventMethod;
                    break;
                    #endregion

            }
        }

        public override void UnsubscribeEvent(EventType eventType)
        {
            // Clearing goes through SubscribeEvent with null, so it follows exactly the same
            // mapping. ProductNotFound clears three properties at once, and an event type without
            // a case clears nothing.
            SubscribeEvent(eventType, null);
        }
        #endregion


        #endregion

    }
}
