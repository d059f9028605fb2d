/*
 * Holds the warehouse data-exchange settings: field definitions, barcode templates, exchange
 * switches, update size limits and an ordered list of data search sources. The ordered
 * DataSearchModeCollection is the only storage behind the ServerSide, ErpSide, DeviceSide and
 * ServerSearchPriority properties, so setting any of those edits the search order, and editing
 * SearchOrder changes what they report. The schema/formatter constructor reads XML attributes,
 * then child nodes, then builds the search order from the "searchOrder" string or, when that is
 * absent, from the legacy boolean flags. WriteObjectData writes the order string together with the
 * flags derived from it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.Attributes;
using System.Xml.Schema;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Drawing.Design;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// Provides general geometry of the using data exchange and related rules
    /// </summary>
    [Guid("C7DAD3A5-50E9-4962-B9B4-AB456D36F501")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.ProductSchema")]
    #pragma warning disable 612
    [ClassInterface(ClassInterfaceType.AutoDual)]
    #pragma warning restore 612
    [EntityType(EntityTypeCode.Entity)]
    [EntityBind("Alnotor.Warehouse.ProductSchema")]
    public class ProductSchema : IXmlSelfSerializable
    {


        /// <summary>
        /// Standard constructor
        /// </summary>
        public ProductSchema()
        {

        }

        #region Properties

        /// <summary>
        /// Fields exposes only a getter; apart from this initializer, the field is replaced only by
        /// the XML constructor when a "Fields" node is read.
        /// </summary>
        private FieldInfoCollection fields = new FieldInfoCollection();
        /// <summary>
        /// Fields information
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
        [Browsable(false)]
        public FieldInfoCollection Fields
        {
            get
            {
                return fields;
            }
        }

        /// <summary>
        /// Like fields, this starts empty and is replaced only when the XML constructor finds a
        /// "CommonTemplates" node.
        /// </summary>
        private StringCollection commonTemplates = new StringCollection();
        /// <summary>
        /// Product barcode templates
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.BarcodeTemplatesEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        public StringCollection CommonTemplates
        {
            get
            {
                return commonTemplates;
            }
        }

        /// <summary>
        /// Proccessing of the barcodes with GS1/GS1-128 conceptions
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ExtendedProductSearchMode, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ExtendedProductSearchModeConverter, Alnotor.ZalvaVik.Design")]
        public Barcoding.ExtendedProductSearchMode BarcodeExtendedSearchMode { get;set; }


        /// <summary>
        /// Allows to exchange with the platform while the exchange with the managed software is in the process
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AutoExchangeWhileInProcess { get;set; }


        /// <summary>
        /// Defaults to true, while AutoExchangeWhileInProcess defaults to false; the XML
        /// constructor assigns this field directly rather than through the property.
        /// </summary>
        private bool autoExchangeDeviceOnUpdate = true;
        /// <summary>
        /// Allows automatic exchange with the platform while the product displaying list changing
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AutoExchangeDeviceOnUpdate
        {
            get
            {
                return autoExchangeDeviceOnUpdate;
            }
            set
            {
                autoExchangeDeviceOnUpdate = value;
            }
        }
        /// <summary>
        /// Maximum count of the products for the update from server
        /// </summary>        
        public int UpdateMaxSize { get;set; }

        /// <summary>
        /// Default threshold is 1024 * 1024 * 5 = 5,242,880 bytes.
        /// </summary>
        private int productsXmlSizeForSupportUpdates = 1024 * 1024 * 5;
        /// <summary>
        /// Maximum file size of the warehouse products (in bytes) that use differential updates.
        /// After the specified size the whole file with warehouse will be downloaded.
        /// </summary>
        public int ProductsXmlSizeForSupportUpdates
        {
            get { return productsXmlSizeForSupportUpdates; }
            set { productsXmlSizeForSupportUpdates = value; }
        }

        /// <summary>
        /// Position in this list is search priority, index 0 first. OnInsert rejects duplicates, so
        /// the flag setters below go through AddIfNotExists.
        /// </summary>
        private DataSearchModeCollection dataSearchOrder = new DataSearchModeCollection();

        private DocumentProductsSavingMode documentProductsSavingMode = DocumentProductsSavingMode.No;

        /// <summary>
        /// Identification command of the server search
        /// </summary>
        [Browsable(false)]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ServerSide
        {
            get
            {
                // True when Server appears at any position in the order.
                return dataSearchOrder.Contains(DataSearchMode.Server);
            }
            set
            {
                // Setting true adds Server only if it is missing, so its existing position is
                // kept; setting false removes it.
                if (value)
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
                else
                    dataSearchOrder.Remove(DataSearchMode.Server);
            }
        }

        /// <summary>
        /// Easy of the availability check to find erp side of the products list
        /// </summary>
        [Browsable(false)]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ErpSide
        {
            get
            {
                return dataSearchOrder.Contains(DataSearchMode.Erp);
            }
            set
            {
                if (value)
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Erp);
                else
                    dataSearchOrder.Remove(DataSearchMode.Erp);
            }
        }

        /// <summary>
        /// Easy of the availability check to find device side of the products list
        /// </summary>
        [Browsable(false)]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool DeviceSide
        {
            get
            {
                return dataSearchOrder.Contains(DataSearchMode.Device);
            }
            set
            {
                if (value)
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Device);
                else
                    dataSearchOrder.Remove(DataSearchMode.Device);
            }
        }

        /// <summary>
        /// Easy of the availability check to find the priority search of the server products list
        /// </summary>
        [Browsable(false)]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ServerSearchPriority
        {
            get
            {
                // Reports whether the earlier of Server and Erp comes before Device; IndexOf gives
                // -1 for an absent mode.
                int serverindex = dataSearchOrder.IndexOf(DataSearchMode.Server);
                int erpindex = dataSearchOrder.IndexOf(DataSearchMode.Erp);
                //server && erp not set -> false
                if ((serverindex < 0) && (erpindex < 0))
                    return false;
                // Reached only when at least one of Server and Erp is present, so with no Device
                // the remote side wins outright.
                int deviceindex = dataSearchOrder.IndexOf(DataSearchMode.Device);
                //server && erp is set, device is not set -> true
                if (deviceindex < 0)
                    return true;

                // A missing index is replaced by the other one so the minimum picks the present
                // mode. Example [Erp, Device, Server]: server=2, erp=0, min=0, device=1, so 0 < 1
                // gives true; for [Device, Server] erp becomes 1, min=1, device=0, giving false.
                serverindex = serverindex < 0 ? erpindex : serverindex;
                erpindex = erpindex < 0 ? serverindex : erpindex;
                serverindex = serverindex < erpindex ? serverindex : erpindex;

                return serverindex < deviceindex;
            }
            set
            {
                // The setter looks only at Server and Device, not Erp. Example [Device, Erp,
                // Server] with value true: 2 > 0, so Swap(Device, Server) gives [Server, Erp,
                // Device]. If Server or Device is absent its IndexOf is -1; the comparison may
                // still call Swap, but Swap returns early without changing anything.
                if (value && dataSearchOrder.IndexOf(DataSearchMode.Server) > dataSearchOrder.IndexOf(DataSearchMode.Device))
                    dataSearchOrder.Swap(DataSearchMode.Device, DataSearchMode.Server);
                else if (!value && dataSearchOrder.IndexOf(DataSearchMode.Server) < dataSearchOrder.IndexOf(DataSearchMode.Device))
                    dataSearchOrder.Swap(DataSearchMode.Server, DataSearchMode.Device);
            }
        }

        /// <summary>
        /// Search orders and priorities
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.DataSearchOrderEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.DataSearchOrderConverter, Alnotor.ZalvaVik.Design")]
        public DataSearchModeCollection SearchOrder
        {
            // Returns the live collection, so changes made through it are reflected at once by the
            // flag properties.
            get { return dataSearchOrder; }
        }

        /// <summary>
        /// Synchronization Modes of the selected products
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public DocumentProductsSavingMode DocumentProductsSavingMode
        {
            get { return documentProductsSavingMode; }
            set { documentProductsSavingMode = value; }
        }

        #endregion // Properties

        #region IXmlSelfSerializable members

        /// <summary>
        /// These locals shadow the properties of the same names, so the legacy flags are only
        /// collected here and never touch dataSearchOrder while attributes are read; the order is
        /// settled once all attributes and nodes are in.
        /// </summary>
        public ProductSchema(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            string propertyName = "";
            string attributeValue = "";
            string searchOrderStr = "";
            bool DeviceSide = false;
            bool ServerSide = false;
            bool ErpSide = false;
            bool ServerSearchPriority = false;

            // Unrecognized attribute names are ignored. Convert.ToBoolean and ToInt32 throw
            // FormatException on text they cannot parse, which aborts construction.
            while (formater.ReadAttribute(out propertyName, out attributeValue))
            {
                if (propertyName == "searchOrder")
                    searchOrderStr = attributeValue;
                else if (propertyName == "autoExchangeWhileInProcess")
                    this.AutoExchangeWhileInProcess = Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
                else if (propertyName == "autoExchangeDeviceOnUpdate")
                    this.autoExchangeDeviceOnUpdate = Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
                else if (propertyName == "updateMaxSize")
                    this.UpdateMaxSize = Convert.ToInt32(attributeValue, CultureInfo.InvariantCulture);
                else if (propertyName == "productsXmlSizeForSupportUpdates")
                    this.productsXmlSizeForSupportUpdates = Convert.ToInt32(attributeValue, CultureInfo.InvariantCulture);
                else if (propertyName == "serverSide")
                    ServerSide = Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
                else if (propertyName == "erpSide")
                    ErpSide = Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
                else if (propertyName == "deviceSide")
                    DeviceSide = Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
                else if (propertyName == "serverSearchPriority")
                    ServerSearchPriority = Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
                else if (propertyName == "documentProductsSavingMode")
                {
                    // On a failed parse the field keeps its default No; only a successful parse is
                    // assigned.
                    DocumentProductsSavingMode dreason = DocumentProductsSavingMode.No;
                    if (TryParse<DocumentProductsSavingMode>(attributeValue, out dreason))
                        this.documentProductsSavingMode = dreason;
                }
                else if (propertyName == "barcodeExtendedSearchMode")
                {
                    // TryParse overwrites mode in both cases; on failure the property is left at
                    // its current value.
                    Barcoding.ExtendedProductSearchMode mode = Barcoding.ExtendedProductSearchMode.Auto;
                    if (TryParse<Barcoding.ExtendedProductSearchMode>(attributeValue, out mode))
                    {
                        this.BarcodeExtendedSearchMode = mode;
                    }
                }
            }

            string nodeName = "";
            // Node names match case-insensitively; any other node is passed to Skip.
            while (formater.PeekNode(out nodeName))
            {
                if (String.Compare(nodeName, "Fields", true) == 0)
                {
                    this.fields = formater.ReadNode(this, schema, "Fields", false) as FieldInfoCollection;
                }
                else if (String.Compare(nodeName, "CommonTemplates", true) == 0)
                {
                    this.commonTemplates = formater.ReadNode(this, schema, "CommonTemplates", false) as StringCollection;
                }
                else
                    formater.Skip();
            }
            // FromString splits on '|', trims each part and parses it as an enum name. Unparsable
            // parts are logged and dropped. A repeated mode makes its Add throw, because OnInsert
            // rejects duplicates. Example "Server|Device" gives [Server, Device].
            if (!String.IsNullOrEmpty(searchOrderStr))
            {
                dataSearchOrder = Alnotor.Warehouse.DataSearchModeCollection.FromString(searchOrderStr);
            }
            else //Then configuration initializes in most compatible (old) mode
            {
                // Legacy mapping. With all four flags true: Server, Device, then
                // AddIfNotExists(Server) does nothing, then Erp, giving [Server, Device, Erp];
                // with ServerSearchPriority false the result is [Device, Server, Erp].
                dataSearchOrder.Clear();
                if (DeviceSide)
                {
                    if (ServerSide && ServerSearchPriority)
                        dataSearchOrder.Add(DataSearchMode.Server);
                    dataSearchOrder.Add(DataSearchMode.Device);
                }
                if (ServerSide)
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
                if (ErpSide)
                    dataSearchOrder.Add(DataSearchMode.Erp);
            }
            // These names refer to the XML flag locals, not to the properties. Device becomes the
            // fallback only when nothing was added and no legacy flag was set. For example,
            // searchOrder "Foo" with no flags gives [Device].
            if (dataSearchOrder.Count == 0  && !ErpSide && !ServerSide && !DeviceSide)
                dataSearchOrder.Add(DataSearchMode.Device);
        }

        /// <summary>
        /// Any exception from Enum.Parse, such as a null value or an unknown name, yields false and
        /// default(T). Numeric text parses even when no named member has that value.
        /// </summary>
        private static bool TryParse<T>(string value, out T result)
        {
            T res = default(T);
            bool success = false;
            try
            {
                res = (T)Enum.Parse(typeof(T), value.Trim());
                success = true;
            }
            catch (Exception) { }

            result = res;
            return success;
        }

        /// <summary>
        /// Each flag attribute is computed from the current search order, not stored separately.
        /// When read back, a present "searchOrder" attribute takes precedence and the flag
        /// attributes only affect the final Device fallback.
        /// </summary>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // An empty order writes no "searchOrder"; reading then goes through the legacy flags,
            // which are all false here, so the order reloads as [Device].
            if (this.SearchOrder.Count > 0)
                formater.WriteAttribute(schema, "searchOrder", this.SearchOrder.ToString());
            formater.WriteAttribute(schema, "deviceSide", this.DeviceSide);
            formater.WriteAttribute(schema, "serverSide", this.ServerSide);
            formater.WriteAttribute(schema, "erpSide", this.ErpSide);
            formater.WriteAttribute(schema, "serverSearchPriority", this.ServerSearchPriority);
            formater.WriteAttribute(schema, "barcodeExtendedSearchMode", this.BarcodeExtendedSearchMode.ToString());
            formater.WriteAttribute(schema, "autoExchangeWhileInProcess", this.AutoExchangeWhileInProcess);
            formater.WriteAttribute(schema, "autoExchangeDeviceOnUpdate", this.autoExchangeDeviceOnUpdate);
            formater.WriteAttribute(schema, "updateMaxSize", this.UpdateMaxSize);
            formater.WriteAttribute(schema, "productsXmlSizeForSupportUpdates", this.productsXmlSizeForSupportUpdates);
            formater.WriteAttribute(schema, "documentProductsSavingMode", this.documentProductsSavingMode);
            // Empty collections are not written; on reading, the missing nodes leave the initially
            // created empty collections in place.
            if (this.CommonTemplates.Count > 0)
                formater.WriteNode(schema, "CommonTemplates", this.CommonTemplates);
            if (this.Fields.Count > 0)
                formater.WriteNode(schema, "Fields", this.Fields);
        }
        #endregion
    }
}
