/*
 * Keeps, for each kind of server event, a handler string whose ';'-separated entries are either a
 * bare handler name or "connectorId:handlerName", and keeps the connectors of an owned
 * ConnectivityManager subscribed to match. Properties marked with EventHandlerPropertyAttribute
 * are found by reflection and keyed by the attribute's EventType, not by the property name. The
 * constructor and the deserialization callback first make sure a ServerOperationConnector exists,
 * then walk every marked property, subscribe the named connectors, and rewrite bare names as
 * qualified with that connector's id. UpdateCommonServerEventHandler replaces or appends one
 * connector's entry in one event's string, with a suppress flag set so connector subscription is
 * skipped meanwhile. A nested typed collection holds InvokeInfo records of connector id, method
 * path and argument string, and rejects nulls, foreign types, duplicates and indexed replacement.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;

using MultiLang;
using Alnotor.Common;
using Alnotor.Connectivity;
using Alnotor.DataCollection.Xml;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// This class is a container for Server Event handlins declarations
    /// </summary>
    [Guid("3243BB85-FFEF-4d5f-A54E-B55F450AD367")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.ServerEvents")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Design.Designer("Alnotor.Warehouse.Design.ServerEventsDesigner, Alnotor.ZalvaVik.Design")]
    public partial class ServerEvents : BusinessObject, IDeserializationCallback
    {
        #region Backing fields
        /// <summary>
        /// Unlike the document handler fields further down, this one has no initializer and starts
        /// as null; the IsNullOrEmpty checks in the update methods treat that the same as an empty
        /// string.
        /// </summary>
        private string documentAppointing;

        /// <summary>
        /// These backing fields also start as null, so their getters return null until a value is
        /// assigned.
        /// </summary>
        private string _strGetProductsList;
        private string _strFindProductsByPartOfName;
        private string _strProcessRequest;

        private string _strGetCollection;
        private string _strGetCollectionItems;
        private string _strGetCollectionCount;
        #endregion

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AddSessionToEventCalls { get; set; }

        #region Handlers of document events

        /// <summary>
        /// The attribute's EventType is the key the reflection loops match on; the value is the
        /// handler string, e.g. "srv:OnAdding;other:Check", and is rewritten by the update methods
        /// rather than validated here.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.DocumentAdding)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-593", "The document is being added")]
        public string DocumentAdding
        {
            get { return this.documentAdding; }
            set { this.documentAdding = value; }
        }

        [EventHandlerProperty(EventType = EventType.DocumentAdded)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-594", "Document added")]
        public string DocumentAdded
        {
            get { return this.documentAdded; }
            set { this.documentAdded = value; }
        }

        [EventHandlerProperty(EventType = EventType.DocumentAppointing)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-595", "The document is assigned to the user")]
        public string DocumentAppointing
        {
            get { return this.documentAppointing; }
            set { this.documentAppointing = value; }
        }

        [EventHandlerProperty(EventType = EventType.DocumentAppointed)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-595", "The document is assigned to the user")]
        public string DocumentAppointed
        {
            get { return this.documentAppointed; }
            set { this.documentAppointed = value; }
        }

        [EventHandlerProperty(EventType = EventType.DocumentChanged)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-597", "Document changed")]
        public string DocumentChanged
        {
            get { return this.documentChanged; }
            set { this.documentChanged = value; }
        }

        /// <summary>
        /// This property is bound to EventType.DocumentFinished, so a caller of
        /// UpdateCommonServerEventHandler must pass that event type to reach it, not a name
        /// matching the property.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.DocumentFinished)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-598", "The document is completed")]
        public string DocumentCompleted
        {
            get { return this.documentCompleted; }
            set { this.documentCompleted = value; }
        }

        [EventHandlerProperty(EventType = EventType.DocumentReleased)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-599", "The document was returned from the device without processing")]
        public string DocumentReleased
        { 
            get { return this.documentReleased; }
            set { this.documentReleased = value; }
        }

        [EventHandlerProperty(EventType = EventType.DocumentRemoved)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-600", "Document deleted")]
        public string DocumentRemoved
        {
            get { return this.documentRemoved; }
            set { this.documentRemoved = value; }
        }

        /// <summary>
        /// Bound to EventType.ListDocuments; lookups go through this attribute value, not the
        /// property name.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.ListDocuments)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-601", "Get a list of documents")]
        public string GetDocumentsList
        {
            get { return this.getDocumentsList; }
            set { this.getDocumentsList = value; }
        }

        [EventHandlerProperty(EventType = EventType.GetDocument)]
        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-602", "Get a document")]
        public string GetDocument
        {
            get { return this.getDocument; }
            set { this.getDocument = value; }
        }

        #endregion

        #region Handlers of Item events

        /// <summary>
        /// The display text differs from the property name; only EventType.ProductNotFound ties
        /// this string to its event.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.ProductNotFound)]
        [ml_Category("BLL9DA-603", "Item Event Handlers")]
        [ml_DisplayName("BLL9XA-629", "Get the product")]
        public string ProductNotFound
        {
            get { return this.productNotFound; }
            set { this.productNotFound = value; }
        }

        [EventHandlerProperty(EventType = EventType.ProductsNotFound)]
        [ml_Category("BLL9DA-603", "Item Event Handlers")]
        [ml_DisplayName("BLL9DA-606", "Get products by Id list")]
        public string ProductsNotFound
        {
            get { return this.productsNotFound; }
            set { this.productsNotFound = value; }
        }

        [EventHandlerProperty(EventType = EventType.ProductUploading)]
        [ml_Category("BLL9DA-603", "Item Event Handlers")]
        [ml_DisplayName("BLL9PQ-620", "The product is being unloaded")]
        public string ProductUploading
        {
            get { return this.productUploading; }
            set { this.productUploading = value; }
        }

        [EventHandlerProperty(EventType = EventType.BeginProductsUploading)]
        [ml_Category("BLL9DA-603", "Item Event Handlers")]
        [ml_DisplayName("BLL9PQ-621", "Unloading of goods has begun")]
        public string BeginProductsUploading
        {
            get { return this.beginProductsUploading; }
            set { this.beginProductsUploading = value; }
        }

        [EventHandlerProperty(EventType = EventType.ProductsUploaded)]
        [ml_Category("BLL9DA-603", "Item Event Handlers")]
        [ml_DisplayName("BLL9PQ-622", "Unloading of goods is over")]
        public string ProductsUploaded
        {
            get { return this.productsUploaded; }
            set { this.productsUploaded = value; }
        }

        /// <summary>
        /// The event key here is EventType.ListProducts, and the value sits in a field without an
        /// initializer, so it reads null until set.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.ListProducts)]
        [ml_Category("BLL9DA-603", "Item Event Handlers")]
        [ml_DisplayName("BLL9DA-607", "Get a list of products")]
        public string GetProductsList
        {
            get { return this._strGetProductsList; }
            set { this._strGetProductsList = value; }
        }

        /// <summary>
        /// Bound to EventType.GetProductByPartOfName, again a key that differs from the property
        /// name.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.GetProductByPartOfName)]
        [ml_Category("BLL9DA-603", "Item Event Handlers")]
        [ml_DisplayName("BLL9DA-608", "Get the product by part of the name")]
        public string FindProductsByPartOfName
        {
            get { return this._strFindProductsByPartOfName; }
            set { this._strFindProductsByPartOfName = value; }
        }

        #endregion
        #region Handlers of Table events

        /// <summary>
        /// The single table handler, keyed by EventType.TableRequest.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.TableRequest)]
        [ml_Category("BLL9DA-613", "Table Event Handlers")]
        [ml_DisplayName("BLL9Mw-614", "Process the request")]
        public string ProcessRequest
        {
            get { return this._strProcessRequest; }
            set { this._strProcessRequest = value; }
        }

        #endregion

        #region Event handlers for unloading tables

        /// <summary>
        /// The three table upload handlers use separate event types; each string is updated on its
        /// own, so one connector may handle the start but not the rows.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.BeginTableUploading)]
        [ml_Category("BLL9PQ-623", "Event handlers for unloading tables")]
        [ml_DisplayName("BMH_UA-872", "The table upload has started")]
        public string BeginTableUploading
        {
            get { return this.beginTableUploading; }
            set { this.beginTableUploading = value; }
        }

        [EventHandlerProperty(EventType = EventType.RowUploading)]
        [ml_Category("BLL9PQ-623", "Event handlers for unloading tables")]
        [ml_DisplayName("BLL9PQ-625", "The table row is being unloaded")]
        public string RowUploading
        {
            get { return this.rowUploading; }
            set { this.rowUploading = value; }
        }

        [EventHandlerProperty(EventType = EventType.TableUploaded)]
        [ml_Category("BLL9PQ-623", "Event handlers for unloading tables")]
        [ml_DisplayName("BLL9PQ-626", "Unloading of the table is over")]
        public string TableUploaded
        {
            get { return this.tableUploaded; }
            set { this.tableUploaded = value; }
        }
        #endregion

        #region Event handlers of collections
        /// <summary>
        /// These collection handlers carry no EventHandlerPropertyAttribute, so both reflection
        /// loops pass over them and their strings are never parsed or pushed to connectors;
        /// Browsable(false) also hides them from the property grid.
        /// </summary>
        [Browsable(false)]
        public string GetCollection { get { return _strGetCollection; } set { _strGetCollection = value; } }
        [Browsable(false)]
        public string GetCollectionItems { get { return _strGetCollectionItems; } set { _strGetCollectionItems = value; } }
        [Browsable(false)]
        public string GetCollectionCount { get { return _strGetCollectionCount; } set { _strGetCollectionCount = value; } }

        #endregion

        #region Event handlers of cells
        /// <summary>
        /// Bound to EventType.GetCellById; the cell handler strings follow the same
        /// "connectorId:handlerName" format.
        /// </summary>
        [EventHandlerProperty(EventType = EventType.GetCellById)]
        [ml_Category("BLL9DA-610", "Cell Event Handlers")]
        [ml_DisplayName("BMH_PQ-871", "Get a cell by ID")]
        public string GetCellById
        {
            get { return this.getCellById; }
            set { this.getCellById = value; }
        }

        [EventHandlerProperty(EventType = EventType.GetCellByBarcode)]
        [ml_Category("BLL9DA-610", "Cell Event Handlers")]
        [ml_DisplayName("BLL9DA-612", "Get a cell by barcode")]
        public string GetCellByBarcode
        {
            get { return this.getCellByBarcode; }
            set { this.getCellByBarcode = value; }
        }

        #endregion

        #region Backing fields of DocumentLoading handlers

        /// <summary>
        /// Initialized to "" so the getters return an empty string rather than null before any
        /// handler is assigned.
        /// </summary>
        private string documentAdding = "";
        private string documentAdded = "";
        private string documentAppointed = "";
        private string documentChanged = "";
        private string documentCompleted = "";
        private string documentReleased = "";
        private string documentRemoved = "";
        private string getDocumentsList = "";
        private string getDocument = "";

        #endregion

        #region Backing fields of ItemsLoading handlers

        private string productNotFound = "";
        private string productsNotFound = "";
        private string productUploading = "";
        private string beginProductsUploading = "";
        private string productsUploaded = "";

        #endregion

        #region Backing fields of TableLoading handlers

        private string beginTableUploading = "";
        private string rowUploading = "";
        private string tableUploaded = "";

        #endregion

        #region Backing fields of CellLoading hadlers

        private string getCellById = "";

        private string getCellByBarcode = "";
        #endregion
        #region Connector methodss


        /// <summary>
        /// Runs after deserialization: for each marked property with a non-empty value it
        /// subscribes the listed connectors and stores the normalized string back, which is how
        /// bare names gain their connector id.
        /// </summary>
        [ComVisible(false)]
        public bool UpdateConnectorsServerEventHandlers()
        {
            bool updated = false;
            // GetType() is the runtime type, so public properties declared by a derived class are
            // scanned too, and the attribute lookup passes inherit = true.
            foreach(var prop in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var  custAttr = prop.GetCustomAttributes(typeof(EventHandlerPropertyAttribute), true);
                if(custAttr.Length > 0)
                {
                    EventHandlerPropertyAttribute eventAttr = custAttr[0] as EventHandlerPropertyAttribute;
                    // The "as" cast gives null for a non-string value, and such a property is
                    // skipped along with empty ones.
                    string currentHandlersStr = prop.GetValue(this, null) as string;
                    if(!string.IsNullOrEmpty(currentHandlersStr))
                    {
                        string newHandlers = "";
                        updated = UpdateConnectorServerEventHandler(eventAttr.EventType, currentHandlersStr, out newHandlers);
                        // The property is written only when normalization changed the text, e.g.
                        // "OnAdded" becomes "srv:OnAdded" when the server operation connector's id
                        // is "srv".
                        if(currentHandlersStr!=newHandlers)
                        {
                            prop.SetValue(this, newHandlers, null);
                        }
                    }
                }
            }
            return updated;
        }

        /// <summary>
        /// Finds the first public property whose attribute EventType equals eventType and edits its
        /// string through the private overload; if no property matches, nothing changes.
        /// </summary>
        [ComVisible(false)]
        public void UpdateCommonServerEventHandler(EventType eventType, string connectorId, string handlerName)
        {
            // The finally block clears the suppress flag even when reflection or the setter
            // throws, so later subscription calls are not left disabled.
            try
            {
                this.suppressConnectorsUpdate = true;

                foreach(var prop in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    var  custAttr = prop.GetCustomAttributes(typeof(EventHandlerPropertyAttribute), true);
                    if(custAttr.Length > 0)
                    {
                        EventHandlerPropertyAttribute eventAttr = custAttr[0] as EventHandlerPropertyAttribute;
                        if (eventAttr.EventType == eventType)
                        {
                            UpdateCommonServerEventHandler(prop, connectorId, handlerName);
                            // The break means only the first property bound to this event type is
                            // edited, even if another also carries it.
                            break;
                        }
                    }
                }
            }
            finally { this.suppressConnectorsUpdate = false; }
        }

        /// <summary>
        /// Splits a handler string into (connectorId, handlerName) pairs in their original order,
        /// keeping duplicates; e.g. "a:H1;H2" gives ("a","H1") and ("","H2"), and an empty segment
        /// from ";;" gives ("","").
        /// </summary>
        public List<KeyValuePair<string, string>> GetDictionaryFromHandlerStr(string current)
        {
            List<KeyValuePair<string, string>> connectorHandlers = new List<KeyValuePair<string, string>>();

            if (string.IsNullOrEmpty(current))
                return connectorHandlers;

            // Segments are not trimmed here, so spaces around an entry stay in the parsed id and
            // name.
            var handlers = current.Split(';');
            for (int i = 0; i < handlers.Length; i++)
            {
                string connid="";
                string current_handler="";
                ParseHandlerNameWithConnectorId(handlers[i], out connid, out current_handler);
                KeyValuePair<string, string> pair= new KeyValuePair<string, string>(connid, current_handler);
                connectorHandlers.Add(pair);
            }

            return connectorHandlers;
        }

        /// <summary>
        /// Replaces every entry belonging to connectorId with the newly formatted one, or appends
        /// it when none matches; e.g. "" with connector "c" and handler "H" gives ("" + ";" +
        /// "c:H").Trim(';') = "c:H".
        /// </summary>
        private void UpdateCommonServerEventHandler(PropertyInfo prop, string connectorId, string handlerName)
        {
            // Both inputs are trimmed so that " c " matches a stored "c"; null stays null.
            connectorId = connectorId != null ? connectorId.Trim() : null;
            handlerName = handlerName != null ? handlerName.Trim() : null;

            //get current common handler
            string current = prop.GetValue(this, null) as string;

            // An empty handlerName formats to "", so the connector's entries are blanked;
            // Trim(';') removes the leftover separator only when it lands at either end of the
            // string.
            string newHandler = FormatHandlerNameWithConnectorId(connectorId, handlerName);

            current = current == null ? "" : current;
            // An empty current value splits into one empty element, which parses with an empty id
            // and so matches only an empty connectorId.
            var previous = current.Split(';');

            bool updated = false;
            for (int i = 0; i < previous.Length; i++)
            {
                string connid="";
                string current_handler="";
                ParseHandlerNameWithConnectorId(previous[i], out connid, out current_handler);
                // string.Equals here is ordinal and case-sensitive, and a null connectorId never
                // equals the "" a parsed bare entry gets, so bare entries are never replaced by a
                // null id.
                if (string.Equals(connectorId, connid))
                {
                    // All matching entries are replaced, not only the first, so duplicates for one
                    // connector each become newHandler.
                    previous[i] = newHandler;
                    updated = true;
                }
            }

            //if not updated yet
            if (updated)
                prop.SetValue(this, string.Join(";", previous).Trim(';'), null);
            else
                prop.SetValue(this, (current + ";" + newHandler).Trim(';'), null);
        }

        /// <summary>
        /// Subscribes connectors for the given string but discards the normalized result, so no
        /// property value is changed by this call.
        /// </summary>
        public void SubscribeConnectorServerEventHandler(EventType eventType, string handlerNamesWithConnectorId)
        {
            string str;
            UpdateConnectorServerEventHandler(eventType, handlerNamesWithConnectorId, out str);
        }

        /// <summary>
        /// Same path as subscribing with subscribe = false; the normalized string is discarded as
        /// well.
        /// </summary>
        public void UnsubscribeConnectorServerEventHandler(EventType eventType, string handlerNamesWithConnectorId)
        {
            string str;
            UpdateConnectorServerEventHandler(eventType, handlerNamesWithConnectorId, out str, false);
        }

        /// <summary>
        /// Parses the handler string, subscribes or unsubscribes each entry's connector for
        /// eventType, and returns a rebuilt string with bare names qualified; the return value is
        /// true when some connector call was made.
        /// </summary>
        private bool UpdateConnectorServerEventHandler(EventType eventType, string handlerNamesWithConnectorId, out string changedHandlerStr, bool subscribe = true)
        {
            bool updated = false;
            // Seeding the out value with the input means the early returns hand back the string
            // unchanged, so the caller at the comparison writes nothing.
            changedHandlerStr = handlerNamesWithConnectorId;

            // While UpdateCommonServerEventHandler runs, this returns at once without touching any
            // connector.
            if (suppressConnectorsUpdate)
                return updated;

            if (string.IsNullOrEmpty(handlerNamesWithConnectorId))
                return updated;

            //parse string for many values
            var handlers = handlerNamesWithConnectorId.Split(';');
            // From here the output is rebuilt entry by entry; skipped entries vanish from it.
            changedHandlerStr = "";

            for (int i = 0; i < handlers.Length; i++)
            {
                // Only the whole segment is trimmed; spaces around the colon stay, so "a : H"
                // parses as id "a " and name " H".
                var handlerName = handlers[i].Trim();
                string connectorId = "";
                string handlerMethod = "";
                // Parsing splits at the last colon, so an id may itself contain colons: "a:b:H"
                // gives id "a:b" and name "H".
                ParseHandlerNameWithConnectorId(handlerName, out connectorId, out handlerMethod);

                //if contains a named script handler
                if (string.IsNullOrEmpty(connectorId))
                {
                    // An entry with neither id nor name, such as the empty piece of "x;;y", is
                    // dropped from the rebuilt string.
                    if (string.IsNullOrEmpty(handlerMethod))
                        continue;

                    //search for a script handler manager
                    var connector = GetServerOperationConnector();
                    // With no server operation connector the bare entry is dropped from the output
                    // rather than kept unqualified.
                    if (connector == null)
                        continue;

                    // A bare name goes to the server operation connector, and its id is filled in
                    // so the entry is written back qualified.
                    connector.SubscribeEvent(eventType, handlerMethod);
                    connectorId = connector.Id;
                    updated = true;
                }

                //get connector by id
                IConnectivityBase conn = manager.Connectors.FindById(connectorId);

                // The id lookup also runs for entries that were bare, using the id just filled in;
                // ids that match no connector, or a connector that is not a ConnectorBase, cause
                // no call.
                if (conn != null && conn is ConnectorBase)
                {
                    if (subscribe)
                    {
                        ((ConnectorBase)conn).SubscribeEvent(eventType, handlerMethod);
                        updated = true;
                    }
                    else
                    {
                        ((ConnectorBase)conn).UnsubscribeEvent(eventType);
                        updated = true;
                    }
                }
                
                // Entries are kept even when no connector was found, and an id with no name stays
                // as "c:"; e.g. "OnAdd; x:OnChange" with server id "srv" becomes
                // "srv:OnAdd;x:OnChange;" before trimming.
                changedHandlerStr += (string.IsNullOrEmpty(connectorId)? handlerMethod : connectorId + ":" + handlerMethod) + ";";
            }

            // Removes the trailing separator appended after the last entry.
            changedHandlerStr = changedHandlerStr.Trim(';').Trim();
            return updated;
        }

        /// <summary>
        /// Splits one entry at its last colon: "H" gives ("","H"), "c:H" gives ("c","H"), "c:"
        /// gives ("c",""), ":H" gives ("","H").
        /// </summary>
        private void ParseHandlerNameWithConnectorId(string str, out string connectorId, out string handlerName)
        {
            connectorId = "";
            handlerName = "";
            //parse
            int index = str.LastIndexOf(':');

            if (index == -1)
            {
                handlerName = str;
            }
            else
            {
                connectorId = str.Substring(0, index);
                // A colon in the last position leaves the handler name empty instead of calling
                // Substring past the end.
                if (index < str.Length - 1) handlerName = str.Substring(index + 1);
            }
        }

        /// <summary>
        /// Builds one entry; an empty handler name yields "" whatever the connector id, and an
        /// empty id yields the bare name.
        /// </summary>
        private string FormatHandlerNameWithConnectorId(string connectorId, string handlerName)
        {
            connectorId = connectorId != null ? connectorId.Trim() : null;
            handlerName = handlerName != null ? handlerName.Trim() : null;

            if (string.IsNullOrEmpty(handlerName))
                return "";

            return string.IsNullOrEmpty(connectorId) ? handlerName : connectorId + ":" + handlerName;
        }

        /// <summary>
        /// Returns the first ServerOperationConnector in the manager's connector list, or null if
        /// there is none.
        /// </summary>
        private ServerOperationConnector GetServerOperationConnector()
        {
            ServerOperationConnector serverOperationConnector = null;

            foreach (var item in this.ConnectivityManager.Connectors)
            {
                if (item is ServerOperationConnector)
                {
                    serverOperationConnector = item as ServerOperationConnector;
                    break;
                }
            }

            return serverOperationConnector;
        }

        /// <summary>
        /// Adds a ServerOperationConnector only when none exists, so calling it from both the
        /// constructor and the deserialization callback leaves one; the result says whether one was
        /// added and is ignored by both callers.
        /// </summary>
        private bool AddServerOperationConnector()
        {
            ServerOperationConnector serverOperationConnector = GetServerOperationConnector();
            if (serverOperationConnector == null)
            {
                this.ConnectivityManager.Connectors.Add(new ServerOperationConnector());
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Creating the connector here lets bare handler names be resolved as soon as the object
        /// exists.
        /// </summary>
        public ServerEvents()
        {
            AddServerOperationConnector();
        }

        /// <summary>
        /// Because the setter discards its value, assignments through this property have no effect
        /// and the manager created with the object stays in use.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Poly)]
        [Browsable(false)]
        public ConnectivityManager ConnectivityManager
        {
            get { return this.manager; }
            set {/* ignore set operations to get rid of caches, because every time a manager is configured based on a document */}
        }

        /// <summary>
        /// Read-only reference to the shared collection; callers change its contents in place.
        /// </summary>
        [Browsable(false)]
        public InvokeInfoCollection InvokeParams { get { return this.invokeInfo; } }

        /// <summary>
        /// The same instance serves the lookup through the property in GetServerOperationConnector
        /// and the direct FindById call.
        /// </summary>
        ConnectivityManager manager = new ConnectivityManager();
        InvokeInfoCollection invokeInfo = new InvokeInfoCollection();
        /// <summary>
        /// Set only for the duration of the public UpdateCommonServerEventHandler.
        /// </summary>
        bool suppressConnectorsUpdate = false;


        #region IDeserializationCallback Members

        /// <summary>
        /// Order matters: the connector is ensured first so bare names can be qualified with its
        /// id, and NeedPersist records whether the update reported changes.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            AddServerOperationConnector();
            NeedPersist = UpdateConnectorsServerEventHandlers();
        }
        #endregion

        #region InvokeParams Collection
        /// <summary>
        /// A plain record of connector id, method path and argument string with no checks; it does
        /// not override Equals, so the collection's lookups and duplicate checks compare
        /// references.
        /// </summary>
        [ComVisible(false)]
        public class InvokeInfo
        {
            private string connectorId;
            private string methodPath;

            public InvokeInfo() { }

            public InvokeInfo(string connectorId, string methodPath, string invokeArgs)
            {
                this.connectorId = connectorId;
                this.methodPath = methodPath;
                this.invokeArgs = invokeArgs;
            }
            public string ConnectorId
            {
                get { return this.connectorId; }
                set { this.connectorId = value; }
            }

            public string MethodPath
            {
                get { return this.methodPath; }
                set { this.methodPath = value; }
            }

            private string invokeArgs;
            public string InvokeArgs
            {
                get { return this.invokeArgs; }
                set { this.invokeArgs = value; }
            }
        }

        /// <summary>
        /// Strongly typed collection of inkove infos.
        /// </summary>
        [ComVisible(false)]
        public class InvokeInfoCollection : System.Collections.CollectionBase
        {
            #region ==================== Constructors, destructor and assignment operator ====================

            /// <summary>
            /// Initialize empty collection
            /// </summary>
            public InvokeInfoCollection()
            { }

            /// <summary>
            /// Initialize collection with underlying collection
            /// </summary>
            /// <param name="collection">Collection to initialize with</param>
            public InvokeInfoCollection(System.Collections.ICollection collection)
            {
                // A null source throws before anything is added.
                if (collection == null)
                    throw (new ArgumentNullException("collection"));

                // Every element is validated before any is added, so one bad element leaves the
                // collection empty; AddRange then bypasses OnInsert, so duplicates inside the
                // source are not rejected here.
                foreach (Object item in collection)
                    this.OnValidate(item);

                InnerList.AddRange(collection);
            }

            #endregion

            #region ==================== Overrides ====================

            /// <summary>
            /// To validate objects before add to collection
            /// </summary>
            /// <param name="element">Value to validate</param>
            protected override void OnValidate(Object element)
            {
                // Rejects null and any object not assignable to InvokeInfo, so derived types pass;
                // the message is built from translated fragments.
                if (element == null || !typeof(InvokeInfo).IsAssignableFrom(element.GetType()))
                    throw (new ArgumentException(
                        this.GetType().ToString() + TR.Translate("AmyOXA-464", " cannot contain '") +
                        (element == null ? "<null>" : element.ToString()) +
                        TR.Translate("AmyOVQ-462", "'. It can only contain objects of ") +
                        typeof(InvokeInfo).FullName + " type"));

                base.OnValidate(element);
            }

            /// <summary>
            /// Validate insert operation before execution
            /// </summary>
            /// <param name="index">Index of item</param>
            /// <param name="value">Value to insert</param>
            protected override void OnInsert(Int32 index, Object value)
            {
                // CollectionBase calls OnValidate before this, and Contains compares references,
                // so two distinct InvokeInfo objects with equal values are both accepted.
                if (this.List.Contains(value))
                    throw (new ArgumentException(this.GetType().ToString() +
                        TR.Translate("AZA0rg-4", " cannot contain dublicates.")));
                base.OnInsert(index, value);
            }

            /// <summary>
            /// Prohibit modifications throw call of OOP ideologically incorrect interface
            /// </summary>
            /// <param name="index">Index of item</param>
            /// <param name="oldValue">Old value</param>
            /// <param name="newValue">New value</param>
            protected override void OnSet(Int32 index, Object oldValue, Object newValue)
            {
                // Throwing here blocks replacement through IList's indexer; to change an item,
                // remove it and add another.
                throw new NotSupportedException();
            }

            /// <summary>
            /// Add item to collection
            /// </summary>
            /// <param name="invokeInfo">Item to add</param>
            /// <returns>Index added item</returns>
            public Int32 Add(InvokeInfo invokeInfo)
            {
                // Goes through List, so OnValidate and OnInsert run and the new item's index is
                // returned.
                return base.List.Add(invokeInfo);
            }

            /// <summary>
            /// Return index of item
            /// </summary>
            /// <param name="invokeInfo">The object that is needed to find</param>
            /// <returns>The object that is needed to find</returns>
            public Int32 IndexOf(InvokeInfo invokeInfo)
            {
                // Returns -1 when the reference is not present.
                return base.List.IndexOf(invokeInfo);
            }

            /// <summary>
            /// Check specifed object in collection
            /// </summary>
            /// <param name="invokeInfo">The object that is needed to find</param>
            /// <returns>Result of checking</returns>
            public Boolean Contains(InvokeInfo invokeInfo)
            {
                // Matches by reference, as the insert check does.
                return base.List.Contains(invokeInfo);
            }

            /// <summary>
            /// Remove object from collection
            /// </summary>
            /// <param name="invokeInfo">The object what remove</param>
            public void Remove(InvokeInfo invokeInfo)
            {
                // Removal of an absent item is passed to the base list without a check here.
                base.List.Remove(invokeInfo);
            }

            /// <summary>
            /// Indexer allow element access via collection[i] syntax
            /// </summary>
            /// <param name="index">Index of needed element</param>
            /// <returns>The element in this index</returns>
            public InvokeInfo this[int index]
            {
                get
                {
                    // Validation on insert keeps every stored item an InvokeInfo, so the cast does
                    // not yield null for a valid index.
                    return base.List[index] as InvokeInfo;
                }
            }

            #endregion

            #region  Helpers methods

            /// <summary>
            /// Search by invoke param of invoke on connector with specified id
            /// </summary>
            /// <param name="connectorId">Connector Id</param>
            /// <returns>New collection with invokes on connector with specified id</returns>
            public InvokeInfoCollection FindByConnectorId(String connectorId)
            {
                // Returns a new collection holding the same InvokeInfo objects whose ConnectorId
                // equals connectorId by ordinal comparison; a null argument matches items with a
                // null id.
                InvokeInfoCollection result = new InvokeInfoCollection();
                foreach (InvokeInfo invokeInfo in this)
                    if (invokeInfo.ConnectorId == connectorId)
                        result.Add(invokeInfo);

                return result;
            }
            /// <summary>
            /// Search by invoke param of invoke of specified method
            /// </summary>
            /// <param name="methodPath">Method path</param>
            /// <returns>New collection with invokes of specified method</returns>
            public InvokeInfoCollection FindByMethodPath(String methodPath)
            {
                // Same filtering by MethodPath; the result shares its items with this collection,
                // so editing one is seen through both.
                InvokeInfoCollection result = new InvokeInfoCollection();
                foreach (InvokeInfo invokeInfo in this)
                    if (invokeInfo.MethodPath == methodPath)
                        result.Add(invokeInfo);
                return result;
            }
            #endregion
        }

        #endregion
    }
}
