/*
 * Connector whose public string properties name handlers for product and table upload events.
 * ServerEventsStrategyBase.CollectEventHandlers reads each property that carries
 * EventHandlerPropertyAttribute. When the value is non-empty, it registers a ServerEventInvokeInfo
 * pairing that event type with this connector's Id and the string. AddHandler keeps one entry per
 * connector Id per event type, so a later registration replaces the earlier one.
 */
using Alnotor.Warehouse;
using MultiLang;
using Alnotor.Warehouse.Design;
using Alnotor.Warehouse.Config;

namespace Alnotor.Connectivity
{
    [ml_DisplayTypeName("BLL9PQ-616", "Calling server operations")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Designer("Alnotor.Warehouse.Design.ServerConnectorDesigner, Alnotor.ZalvaVik.Design")]
    public class ServerOperationConnector : ConnectorTypical
    {
        public static readonly string ServerOperationConnectorId = "ServerOperationConnector";

        public ServerOperationConnector()
        {
            // Enabled from the start; RunConnectorEvent returns the previous result without
            // calling anything for a disabled connector.
            this.Enabled = true;
        }

        /// <summary>
        /// The Id is fixed to ServerOperationConnectorId and the setter discards its value, so
        /// every instance has the same Id and a ConnectorCollection accepts at most one of them.
        /// </summary>
        public override string Id
        {
            get
            {                
                return ServerOperationConnectorId;
            }
            set {}
        }

        [ml_Category("BLL9PQ-619", "Event handlers for unloading items")]
        [ml_DisplayName("BLL9PQ-620", "The product is being unloaded")]
        [EventHandlerProperty(EventType.ProductUploading, false)]
        public string ProductUploadingHandler { get; set; }

        [ml_Category("BLL9PQ-619", "Event handlers for unloading items")]
        [ml_DisplayName("BLL9PQ-621" , "Unloading of goods has begun")]
        [EventHandlerProperty(EventType.BeginProductsUploading, false)]
        public string BeginProductsUploadingHandler { get; set; }

        [ml_Category("BLL9PQ-619", "Event handlers for unloading items")]
        [ml_DisplayName("BLL9PQ-622", "Unloading of goods is over")]
        [EventHandlerProperty(EventType.ProductsUploaded, false)]
        public string ProductsUploadedHandler { get; set; }

        [EventHandlerProperty(EventType.BeginTableUploading, false)]
        [ml_Category("BLL9PQ-623", "Event handlers for unloading tables")]
        [ml_DisplayName("BLL9PQ-624", "Unloading of the table has started")]
        public string BeginTableUploadingHandler { get; set; }
        
        [EventHandlerProperty(EventType.RowUploading, false)]
        [ml_Category("BLL9PQ-623", "Event handlers for unloading tables")]
        [ml_DisplayName("BLL9PQ-625", "The table row is being unloaded")]
        public string RowUploadingHandler { get; set; }
        
        [EventHandlerProperty(EventType.TableUploaded, false)]
        [ml_Category("BLL9PQ-623", "Event handlers for unloading tables")]
        [ml_DisplayName("BLL9PQ-626", "Unloading of the table is over")]
        public string TableUploadedHandler { get; set; }
    }
}
