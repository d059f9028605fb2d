using Alnotor.Barcoding;
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

/// <summary>
/// Collection of classes and components providing high-level warehouse operations.
/// </summary>
namespace Alnotor.Warehouse
{
    /// <summary>
    /// Represents product schema - set of entities (nomenclature items) that are supported by device,
    /// including lists of their fields, allowed operations, and methods that are supported for each entity.
    /// </summary>
    [EntityType(EntityTypeCode.Entity)]
    [EntityBind("Alnotor.Warehouse.ProductSchema")]
    [Summary("Схема номенклатуры", "")]
    [GuidAttribute("C7DAD3A5-50E9-4962-B9B4-AB456D36F501")]
    public class ProductSchema : IXmlSelfSerializable
    {
        /// <summary>
        /// Creates new instance of ProductSchema in default state (without any fields, templates, and available methods).
        /// </summary>
        public ProductSchema()
        {
        }

        /// <summary>
        /// Collection of fields that are supported by product manager.
        /// </summary>
        [System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
        [LocalizedName("Fields", "ru-RU")]
        [LocalizedName("Fields", "")]
        public FieldInfoCollection Fields { get { return this.fields; } }
        private FieldInfoCollection fields = new FieldInfoCollection();

        /// <summary>
        /// Collection of common field templates (templates that are not bound to specified product).
        /// </summary>
        public StringCollection CommonTemplates { get { return this.commonTemplates; } }
        private StringCollection commonTemplates = new StringCollection();

        /// <summary>
        /// Product search mode when the main barcode pattern product is not found.
        /// </summary>
        public Barcoding.ExtendedProductSearchMode BarcodeExtendedSearchMode { get; set; }

        /// <summary>
        /// enables exchanging waiting Inventory/outgoing invoices when building an invoice
        /// </summary>
        public bool AutoExchangeWhileInProcess { get; set; }

        /// <summary>
        /// enables exchanging device products while update catalogs (e.g., when server is updated)
        /// </summary>
        public bool AutoExchangeDeviceOnUpdate { get { return autoExchangeDeviceOnUpdate; } set { autoExchangeDeviceOnUpdate = value; } }
        private bool autoExchangeDeviceOnUpdate = true;

        /// <summary>
        /// Defines maximum xml size.
        /// </summary>
        public int UpdateMaxSize { get; set; }

        /// <summary>
        /// Default is 5242880 bytes, which is 5 × 1024 × 1024, or 5 MB.
        /// </summary>
        public int ProductsXmlSizeForSupportUpdates { get { return productsXmlSizeForSupportUpdates; } set { productsXmlSizeForSupportUpdates = value; } }
        private int productsXmlSizeForSupportUpdates = 5242880;

        /// <summary>
        /// Setting this to true appends Server at the end of the order; setting it to false removes
        /// Server from the order.
        /// </summary>
        public bool ServerSide
        {
            get { return dataSearchOrder.Contains(DataSearchMode.Server); }
            set
            {
                if (value)
                {
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
                }
                else
                {
                    dataSearchOrder.Remove(DataSearchMode.Server);
                }
            }
        }

        public bool ErpSide
        {
            get { return dataSearchOrder.Contains(DataSearchMode.Erp); }
            set
            {
                if (value)
                {
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Erp);
                }
                else
                {
                    dataSearchOrder.Remove(DataSearchMode.Erp);
                }
            }
        }

        public bool DeviceSide
        {
            get { return dataSearchOrder.Contains(DataSearchMode.Device); }
            set
            {
                if (value)
                {
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Device);
                }
                else
                {
                    dataSearchOrder.Remove(DataSearchMode.Device);
                }
            }
        }

        /// <summary>
        /// True when the earliest of Server or Erp comes before Device, or when Device is absent
        /// but Server or Erp is present.
        /// </summary>
        public bool ServerSearchPriority
        {
            get
            {
                var iServer = dataSearchOrder.IndexOf(DataSearchMode.Server);
                var iErp = dataSearchOrder.IndexOf(DataSearchMode.Erp);
                // With neither Server nor Erp in the order, there is nothing to prioritize.
                if (iServer < 0 && iErp < 0) return false;
                var iDevice = dataSearchOrder.IndexOf(DataSearchMode.Device);
                if (iDevice < 0) return true;
                // A missing index takes the other one's value, so the minimum taken next ignores
                // sources that are absent.
                iServer = iServer < 0 ? iErp : iServer;
                iErp = iErp < 0 ? iServer : iErp;
                iServer = iServer < iErp ? iServer : iErp;
                return iServer < iDevice;
            }
            set
            {
                // The setter moves only Server; Erp keeps its place. If either mode is missing,
                // Swap does nothing.
                if (value && dataSearchOrder.IndexOf(DataSearchMode.Server) > dataSearchOrder.IndexOf(DataSearchMode.Device))
                {
                    dataSearchOrder.Swap(DataSearchMode.Device, DataSearchMode.Server);
                }
                else if (!value && dataSearchOrder.IndexOf(DataSearchMode.Server) < dataSearchOrder.IndexOf(DataSearchMode.Device))
                {
                    dataSearchOrder.Swap(DataSearchMode.Server, DataSearchMode.Device);
                }
            }
        }

        public bool DeviceSearchPriority { get { return !ServerSearchPriority; } }

        private DataSearchModeCollection dataSearchOrder = new DataSearchModeCollection();

        public DataSearchModeCollection SearchOrder { get { return dataSearchOrder; } }

        /// <summary>
        /// Loads product schema from XML serialization container.
        /// </summary>
        /// <param name="schema">Serialization context.</param>
        /// <param name="formater">Serialization container.</param>
        public ProductSchema(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Older files carry only the separate flags, so they are collected first and turned
            // into an order after the whole element has been read.
            string name, value;
            string searchOrder = "";
            bool deviceSide = false;
            bool serverSide = false;
            bool erpSide = false;
            bool serverSearchPriority = false;
            // Attributes with unknown names are ignored. A malformed boolean, number or enum value
            // throws.
            while (formater.ReadAttribute(out name, out value))
                if (name == "searchOrder")
                {
                    searchOrder = value;
                }
                else if (name == "autoExchangeWhileInProcess")
                    this.AutoExchangeWhileInProcess = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else if (name == "autoExchangeDeviceOnUpdate")
                    this.autoExchangeDeviceOnUpdate = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else if (name == "updateMaxSize")
                    this.UpdateMaxSize = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                else if (name == "productsXmlSizeForSupportUpdates")
                    this.productsXmlSizeForSupportUpdates = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                else if (name == "serverSide")
                    serverSide = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else if (name == "erpSide")
                    erpSide = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else if (name == "deviceSide")
                    deviceSide = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else if (name == "serverSearchPriority")
                    serverSearchPriority = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else if (name == "barcodeExtendedSearchMode")
                    this.BarcodeExtendedSearchMode = (Barcoding.ExtendedProductSearchMode)System.Enum.Parse(typeof(Barcoding.ExtendedProductSearchMode), value, true);
            string nodeName;
            while (formater.PeekNode(out nodeName))
            {
                if (String.Compare(nodeName, "Fields", true) == 0)
                    this.fields = formater.ReadNode(this, schema, "Fields", false) as FieldInfoCollection;
                else if (String.Compare(nodeName, "CommonTemplates", true) == 0)
                    this.commonTemplates = formater.ReadNode(this, schema, "CommonTemplates", false) as StringCollection;
                else
                    formater.Skip();
            }

            // A stored searchOrder takes precedence over the older flags.
            if (!String.IsNullOrEmpty(searchOrder))
            {
                this.dataSearchOrder = DataSearchModeCollection.FromString(searchOrder);
            }
            else
            {
                this.dataSearchOrder.Clear();

                // Rebuilds the order from the flags, e.g. deviceSide, serverSide and
                // serverSearchPriority give Server|Device; Erp, if set, always goes last.
                if (deviceSide)
                {
                    if (serverSide && serverSearchPriority)
                    {
                        this.dataSearchOrder.Add(DataSearchMode.Server);
                    }
                    this.dataSearchOrder.Add(DataSearchMode.Device);
                }

                if (serverSide)
                {
                    this.dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
                }

                if (erpSide)
                {
                    this.dataSearchOrder.Add(DataSearchMode.Erp);
                }
            }
        }

        /// <summary>
        /// Saves product schema to XML serialization context.
        /// </summary>
        /// <param name="schema">Serialization context.</param>
        /// <param name="formater">Serialization container.</param>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // The search order is written only when it is not empty. The older flags are written
            // in every case, so a reader that knows only the flags still gets the same sources.
            if (SearchOrder.Count > 0)
                formater.WriteAttribute(schema, "searchOrder", SearchOrder.ToString());

            // note: saving these attributes for backward compatibility
            formater.WriteAttribute(schema, "deviceSide", DeviceSide);
            formater.WriteAttribute(schema, "serverSide", ServerSide);
            formater.WriteAttribute(schema, "erpSide", ErpSide);
            formater.WriteAttribute(schema, "serverSearchPriority", ServerSearchPriority);

            formater.WriteAttribute(schema, "autoExchangeWhileInProcess", this.AutoExchangeWhileInProcess);
            formater.WriteAttribute(schema, "autoExchangeDeviceOnUpdate", this.autoExchangeDeviceOnUpdate);
            formater.WriteAttribute(schema, "updateMaxSize", this.UpdateMaxSize);
            formater.WriteAttribute(schema, "productsXmlSizeForSupportUpdates", this.productsXmlSizeForSupportUpdates);
            formater.WriteAttribute(schema, "barcodeExtendedSearchMode", this.BarcodeExtendedSearchMode.ToString());

            if (CommonTemplates.Count > 0)
                formater.WriteNode(schema, "CommonTemplates", CommonTemplates);
            if (Fields.Count > 0)
                formater.WriteNode(schema, "Fields", Fields);
        }
    }

    /// <summary>
    /// Strongly typed collection of product schema instances for searching and sorting purposes.
    /// </summary>
    [EntityType(EntityTypeCode.EntityCollection)]
    public class ProductSchemaCollection : System.Collections.CollectionBase
    {
        public ProductSchemaCollection()
        { }

        /// <summary>
        /// Every item is checked before any is added, so one invalid item leaves the collection
        /// empty.
        /// </summary>
        public ProductSchemaCollection(ICollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            foreach (object item in collection)
                this.OnValidate(item);
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// Checks that only ProductSchema instances are inserted into collection.
        /// </summary>
        protected override void OnValidate(object element)
        {
            if (element == null || !typeof(ProductSchema).IsAssignableFrom(element.GetType()))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) +
                    "'. It can only contain objects of " + typeof(ProductSchema).FullName + " type");

            base.OnValidate(element);
        }

        /// <summary>
        /// Checks that no collection items will be duplicated on inserting.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            // Duplicates are found by Contains, which uses the items' own equality.
            if (this.List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");

            base.OnInsert(index, value);
        }

        /// <summary>
        /// Replacing an item by index always throws; use Remove and Add instead.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds one instance of ProductSchema to collection.
        /// </summary>
        /// <param name="schema">ProductSchema instance to add.</param>
        /// <returns>Index of added element.</returns>
        public int Add(ProductSchema schema)
        {
            return this.List.Add(schema);
        }

        /// <summary>
        /// Returns index of specified ProductSchema instance or -1.
        /// </summary>
        /// <param name="schema">ProductSchema to search.</param>
        /// <returns>Index of specified ProductSchema instance or -1 if not found.</returns>
        public int IndexOf(ProductSchema schema)
        {
            return this.List.IndexOf(schema);
        }

        /// <summary>
        /// Checks if specified instance of ProductSchema is in collection.
        /// </summary>
        /// <param name="schema">Instance of ProductSchema to check.</param>
        /// <returns>True if specified instance of ProductSchema found in collection.</returns>

        public bool Contains(ProductSchema schema)
        {
            return this.List.Contains(schema);
        }

        /// <summary>
        /// Removes specified instance of ProductSchema from the collection.
        /// </summary>
        /// <param name="schema">Instance of ProductSchema to remove.</param>
        public void Remove(ProductSchema schema)
        {
            this.List.Remove(schema);
        }

        /// <summary>
        /// Provides access to instances of ProductSchema by index.
        /// </summary>
        public ProductSchema this[int index] { get { return List[index] as ProductSchema; } }
    }

    /// <summary>
    /// Process-wide flag shared by all code in the process; nothing here sets it.
    /// </summary>
    public class ProductManagerStateInfo
    {
        private static bool productManagerInitialized;
        public static bool ProductManagerInitialized { get { return productManagerInitialized; } set { productManagerInitialized = value; } }
    }
}
