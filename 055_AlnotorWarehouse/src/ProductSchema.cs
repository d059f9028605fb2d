/*
 * Holds the product catalog settings: user fields, common templates, the ordered list of search
 * sources, and exchange and size options. It reads and writes them as XML through the
 * serialization formatter. The XML constructor collects attributes first, then reads the Fields
 * and CommonTemplates child nodes, then builds the search order. It prefers the searchOrder string
 * and falls back to rebuilding the order from the boolean side flags. ServerSide, ErpSide,
 * DeviceSide and ServerSearchPriority hold no state of their own; they read and change the single
 * dataSearchOrder collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Alnotor.DataCollection;
using System.Runtime.InteropServices;

using Alnotor.DataCollection.Xml;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Helpers;
using System.Globalization;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Схема номенклатуры.
    /// </summary>
    [EntityType(EntityTypeCode.EntitySchema)]
    [EntityBind("Alnotor.Warehouse.ProductSchema")]
    [DataCollection.Summary("Схема номенклатуры", "")]
    [Guid("C7DAD3A5-50E9-4962-B9B4-AB456D36F501")]
    [ProgId("Alnotor.Warehouse.ProductSchema")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ProductSchema : IXmlSelfSerializable
    {
        /// <summary>
        /// Cache shared by every schema instance, built once on first access to DefaultFields.
        /// </summary>
        static FieldInfoCollection defaultFields;
        /// <summary>
        /// Per-instance cache of default plus user fields, filled on first access to AllFields and
        /// not rebuilt afterwards.
        /// </summary>
        FieldInfoCollection allFields;

        /// <summary>
        /// Список наименований пользовательских полей.
        /// </summary>
        FieldInfoCollection fields = new FieldInfoCollection();
        /// <summary>
        /// Default used by the parameterless constructor and when the XML has no
        /// productsXmlSizeForSupportUpdates attribute.
        /// </summary>
        int productsXmlSizeForSupportUpdates = 5242880;
        /// <summary>
        /// Ordered search sources, where position means priority; the side flags and
        /// ServerSearchPriority are all derived from it. It starts empty in the parameterless
        /// constructor.
        /// </summary>
        DataSearchModeCollection dataSearchOrder = new DataSearchModeCollection();
        #region Properties
        [XmlSerializable(XmlSerializationType.Never)]
        public string ODataKey { get { return ""; } }
        [XmlSerializable(XmlSerializationType.Never)]
        public FieldInfoCollection DefaultFields
        {
            get
            {
                // Built from the Product and Packing types with the given name prefixes, Product
                // first, and given UnknownProduct as parent.
                if (defaultFields == null)
                {
                    defaultFields = new FieldInfoCollection();
                    FieldInfoCollection da1 = TypeToFieldInfoHelper.GetDefaultFields(typeof(Product), "Product.");
                    FieldInfoCollection da2 = TypeToFieldInfoHelper.GetDefaultFields(typeof(Packing), "Packing.");
                    defaultFields.AddCollection(da1);
                    defaultFields.AddCollection(da2);
                    defaultFields.SetParent(ProductsManager.UnknownProduct);
                }
                return defaultFields;
            }
            // Ignores the assigned value, so the list is always the one built from the types.
            set { }
        }

        [LocalizedName("Fields", "ru-RU")]
        [LocalizedName("Fields", "")]
        [DefaultValue("code: new Alnotor.Warehouse.FieldInfoCollection()")]
        [Browsable(false)]
        public FieldInfoCollection Fields
        {
            get { return fields; }
        }
        [XmlSerializable(XmlSerializationType.Never)]
        public FieldInfoCollection AllFields
        {
            get
            {
                // Default fields come first, then user fields; because the list is cached on the
                // first call, later changes to Fields do not appear in it.
                if (allFields == null)
                {
                    allFields = new FieldInfoCollection();
                    allFields.AddRange(DefaultFields);
                    allFields.AddRange(fields);
                    allFields.SetParent(ProductsManager.UnknownProduct);
                }
                return allFields;
            }
            // Ignores the assigned value.
            set { }
        }
        StringCollection commonTemplates = new StringCollection();
        public StringCollection CommonTemplates { get { return commonTemplates; } }

        public ExtendedProductSearchMode BarcodeExtendedSearchMode { get; set; }

        public bool AutoExchangeWhileInProcess { get; set; }

        /// <summary>
        /// Stays true unless the XML attribute sets it otherwise.
        /// </summary>
        bool autoExchangeDeviceOnUpdate = true;
        public bool AutoExchangeDeviceOnUpdate { get { return autoExchangeDeviceOnUpdate; } set { autoExchangeDeviceOnUpdate = value; } }

        /// <summary>
        /// Максимальный размер xml справочника номенклатуры, в случае привышения, будем перезагружать
        /// </summary>
        public int UpdateMaxSize { get; set; }

        /// <summary>
        /// Максимальный размер xml выгрузки номенклатуры, по превышению которого подгрузка номенклатуры в корзину будет работать по старой схеме
        /// </summary>
        public int ProductsXmlSizeForSupportUpdates { get { return productsXmlSizeForSupportUpdates; } set { productsXmlSizeForSupportUpdates = value; } }

        /// <summary>
        /// Устаревшие тэги источников поиска
        /// </summary>
        [DataCollection.LocalizedName("ServerSideInventory", "ru-RU")]
        [DataCollection.LocalizedName("ServerSideInventory", "")]
        [DataCollection.Summary("Указывает источник номенклатурного справочника. Если true - позиции номенклатуры будут искаться на сервере( необходимо наличие постоянной связи с сервером), иначе - справочник номенклатуры будет загружаться на терминал при операции обмена данными и использоваться локально.", "")]
        public bool ServerSide { get { return dataSearchOrder.Contains(DataSearchMode.Server); } set { if (value) dataSearchOrder.AddIfNotExists(DataSearchMode.Server); else dataSearchOrder.Remove(DataSearchMode.Server); } }
        /// <summary>
        /// Указывает источник номенклатурного справочника. Если true - позиции номенклатуры будут искаться на сервере( необходимо наличие постоянной связи с сервером), иначе - справочник номенклатуры будет загружаться на терминал при операции обмена данными и использоваться локально.
        /// </summary>
        [DataCollection.LocalizedName("ServerSideInventory", "ru-RU")]
        [DataCollection.LocalizedName("ServerSideInventory", "")]
        [DataCollection.Summary("Указывает источник номенклатурного справочника. Если true - позиции номенклатуры будут искаться на сервере( необходимо наличие постоянной связи с сервером), иначе - справочник номенклатуры будет загружаться на терминал при операции обмена данными и использоваться локально.", "")]
        public bool ErpSide { get { return dataSearchOrder.Contains(DataSearchMode.Erp); } set { if (value) dataSearchOrder.AddIfNotExists(DataSearchMode.Erp); else dataSearchOrder.Remove(DataSearchMode.Erp); } }
        /// <summary>
        /// Указывает источник номенклатурного справочника. Если true - позиции номенклатуры будут загружаться на устройство при операции обмена данными и первично поиск будет происходить локально.
        /// </summary>
        [DataCollection.Summary("Указывает источник номенклатурного справочника. Если true - позиции номенклатуры будут загружаться на устройство при операции обмена данными и первично поиск будет происходить локально.", "")]
        public bool DeviceSide { get { return dataSearchOrder.Contains(DataSearchMode.Device); } set { if (value) dataSearchOrder.AddIfNotExists(DataSearchMode.Device); else dataSearchOrder.Remove(DataSearchMode.Device); } }

        /// <summary>
        /// Указывает имеется ли в режиме поиска  справочника номенклатуры составной режим когда сперва идет загрузка позиции с сервера,а потом поиск локально
        /// </summary>
        public bool ServerSearchPriority
        {
            get
            {
                // Example with order [Erp, Device, Server]: Server is at 2, Erp at 0 and Device at
                // 1; the earliest external source (0) comes before Device, so the result is true.
                var serverSearchOrder = dataSearchOrder.IndexOf(DataSearchMode.Server);
                var erpSearchOrder = dataSearchOrder.IndexOf(DataSearchMode.Erp);

                // With neither Server nor Erp the result is false; with an external source but no
                // Device it is true.
                if (serverSearchOrder < 0 && erpSearchOrder<0)
                    return false;

                var deviceSearchOrder = dataSearchOrder.IndexOf(DataSearchMode.Device);
                if (deviceSearchOrder < 0)
                    return true;

                // A missing external source takes the other one's position, so the minimum is the
                // earliest source present: [Device, Server] gives 1, which is not before Device at
                // 0, so the result is false.
                serverSearchOrder = (serverSearchOrder < 0 ? erpSearchOrder : serverSearchOrder);
                erpSearchOrder= (erpSearchOrder < 0 ? serverSearchOrder : erpSearchOrder);
                int minExternalSourceOrder = (serverSearchOrder < erpSearchOrder ? serverSearchOrder : erpSearchOrder);

                return (minExternalSourceOrder < deviceSearchOrder); 
            }
            // Only Server and Device are ever moved, and Swap does nothing unless both are
            // present, so a missing Device or Server leaves the order unchanged. Example: setting
            // true on [Device, Erp, Server] gives [Server, Erp, Device].
            set
            {
                //если был поиск на девайсе последним, переместим сервер в начало очереди на поиск
                if (value && dataSearchOrder.IndexOf(DataSearchMode.Server) > dataSearchOrder.IndexOf(DataSearchMode.Device))
                    dataSearchOrder.Swap(DataSearchMode.Device, DataSearchMode.Server);
                else 
                    //если был поиск на сервере последним, переместим девайс в начало очереди на поиск
                    if (!value && dataSearchOrder.IndexOf(DataSearchMode.Server) < dataSearchOrder.IndexOf(DataSearchMode.Device))
                        dataSearchOrder.Swap(DataSearchMode.Server, DataSearchMode.Device);
            }
        }

        /// <summary>
        /// Порядок поиска в справочнике.
        /// </summary>
        public DataSearchModeCollection SearchOrder { get { return dataSearchOrder; } }

        /// <summary>
        /// Defaults to No; the XML constructor changes it only when the attribute parses as an enum
        /// name.
        /// </summary>
        DocumentProductsSavingMode documentProductsSavingMode = DocumentProductsSavingMode.No;
        public DocumentProductsSavingMode DocumentProductsSavingMode { get { return documentProductsSavingMode; } set { documentProductsSavingMode = value; } }

        #endregion
        #region Конструкторы
        /// <summary>
        /// Создаёт объект типа <see cref="ProductSchema"/>.
        /// </summary>
        public ProductSchema()
        {
            // The parameterless constructor keeps an empty search order and an empty field list;
            // only the field list's parent is set.
            fields.SetParent(ProductsManager.UnknownProduct);
        }


        /// <summary>
        /// Создаёт объект типа <see cref="ProductSchema"/>.
        /// </summary>
        /// <param name="schema">Схема сериализации.</param>
        /// <param name="formater">Форматтер сериализации.</param>
        public ProductSchema(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            string attrName = "";
            string attrValue = "";
            string searchOrder = "";
            bool deviceSide = false;
            bool serverSide = false;
            bool erpSide = false;
            // The side flags are kept in locals because they are used only when no searchOrder
            // attribute is found, which is known only after every attribute has been read.
            bool serverSearchPriority=false;

            // Attributes may come in any order, and unknown names are ignored. Convert.ToBoolean
            // accepts "True" or "False" in any case and throws FormatException on other text; the
            // integer attributes likewise throw on non-numeric text.
            while (formater.ReadAttribute(out attrName, out attrValue))
            {
                if (attrName == "searchOrder")
                {
                    // Only stored here and parsed after the loop, so it takes precedence over the
                    // side flags wherever it appears among the attributes.
                    searchOrder = attrValue;
                    continue;
                }
                else
                if (attrName == "autoExchangeWhileInProcess")
                {
                    this.AutoExchangeWhileInProcess = Convert.ToBoolean(attrValue, CultureInfo.InvariantCulture);
                    continue;
                }
                else
                if (attrName == "autoExchangeDeviceOnUpdate")
                {
                    autoExchangeDeviceOnUpdate = Convert.ToBoolean(attrValue, CultureInfo.InvariantCulture);
                    continue;
                }
                else
                if (attrName == "updateMaxSize")
                {
                    this.UpdateMaxSize = Convert.ToInt32(attrValue, CultureInfo.InvariantCulture);
                    continue;
                }
                else
                if (attrName == "productsXmlSizeForSupportUpdates")
                {
                    productsXmlSizeForSupportUpdates = Convert.ToInt32(attrValue, CultureInfo.InvariantCulture);
                    continue;
                }
               else
                if (attrName == "serverSide")
                {
                    serverSide = Convert.ToBoolean(attrValue, CultureInfo.InvariantCulture);
                    continue;
                }
                else
                if (attrName == "erpSide")
                {
                    erpSide = Convert.ToBoolean(attrValue, CultureInfo.InvariantCulture);
                    continue;
                }
                else
                if (attrName == "deviceSide")
                {
                    deviceSide = Convert.ToBoolean(attrValue, CultureInfo.InvariantCulture);
                    continue;
                }
                else
                if (attrName == "serverSearchPriority")
                {
                    serverSearchPriority = Convert.ToBoolean(attrValue, CultureInfo.InvariantCulture);
                    continue;
                }
                else if (attrName == "documentProductsSavingMode")
                {
                    DocumentProductsSavingMode tmp = DocumentProductsSavingMode.No;
                    // An unparseable value keeps the current value instead of failing the read.
                    if (TryParse<DocumentProductsSavingMode>(attrValue, out tmp))
                        documentProductsSavingMode = tmp;
                }
                else
                     if (attrName == "barcodeExtendedSearchMode")
                {
                    ExtendedProductSearchMode tmp = default(ExtendedProductSearchMode);
                    if (TryParse<ExtendedProductSearchMode>(attrValue, out tmp))
                        BarcodeExtendedSearchMode = tmp;
                    continue;
                }
            }
            string ch="";
            // Child nodes are matched by name, ignoring case; any other node is still read so that
            // the formatter moves past it, and the result is discarded.
            while (formater.PeekNode(out ch))
            {
                if (string.Compare(ch, "Fields", true) == 0)
                {
                    // The as cast gives null if the node does not yield a FieldInfoCollection; a
                    // null is replaced by an empty list after the loop.
                    fields = formater.ReadNode(this, schema, "Fields", false) as FieldInfoCollection;

                }

                else
                    if (string.Compare(ch, "CommonTemplates", true) == 0)
                    {
                        commonTemplates = formater.ReadNode(this, schema, "CommonTemplates", false) as StringCollection;
                    }
                    else
                        formater.ReadNode(this, schema, ch, false);
            }

            if (!string.IsNullOrEmpty(searchOrder))
            {
                // A non-empty searchOrder decides the order alone; names FromString does not
                // recognise are logged and dropped.
                dataSearchOrder = DataSearchModeCollection.FromString(searchOrder);
            }
            else
            {
                // Fallback when there is no searchOrder. Examples: deviceSide and serverSide give
                // [Device, Server]; adding serverSearchPriority gives [Server, Device], and
                // AddIfNotExists then skips the second Server; erpSide appends Erp last.
                dataSearchOrder.Clear();
                if (deviceSide)
                {
                    if (serverSide && serverSearchPriority)
                        dataSearchOrder.Add(DataSearchMode.Server);
                    dataSearchOrder.Add(DataSearchMode.Device);
                }
                if (serverSide)
                    dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
                if (erpSide)
                    dataSearchOrder.Add(DataSearchMode.Erp);
            }
            // With no sources at all, Device becomes the only source; a schema written with an
            // empty order therefore reads back as [Device].
            if (dataSearchOrder.Count == 0 && !erpSide && !serverSide && !deviceSide)
                dataSearchOrder.Add(DataSearchMode.Device);

            if (fields == null) fields = new FieldInfoCollection();
            // Done after the node loop because reading the Fields node may have replaced the list.
            fields.SetParent(ProductsManager.UnknownProduct);
        }
        #endregion

        #region Сериализация
        /// <summary>
        /// Parses an enum from its exact-case name or numeric text after trimming; any failure,
        /// including a null value, returns false with default(T).
        /// </summary>
        private static bool TryParse<T>(string value, out T result)
        {
            T tmp = default(T);
            bool condition = false;
            try
            {
                tmp = (T)System.Enum.Parse(typeof(T), value.Trim());
                condition = true;
            }
            catch (Exception) { }
            result = tmp;

            return condition;
        }
        /// <summary>
        /// Записывает данные объекта из сервисной сборки.
        /// </summary>
        /// <param name="schema">Схема сериализации.</param>
        /// <param name="formater">Форматтер сериализации.</param>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // searchOrder is written only when it is non-empty, while the side flags are always
            // written from the current order; the reading constructor falls back to those flags
            // when searchOrder is missing.
            if (this.SearchOrder.Count > 0)
                formater.WriteAttribute(schema, "searchOrder", this.SearchOrder.ToString(), false);
            //под старые версии
            formater.WriteAttribute(schema, "deviceSide", DeviceSide, false);
            formater.WriteAttribute(schema, "serverSide", ServerSide, false);
            formater.WriteAttribute(schema, "erpSide", ErpSide, false);
            formater.WriteAttribute(schema, "serverSearchPriority", ServerSearchPriority, false);

            // Written by enum name, matching the name-based TryParse used when reading.
            formater.WriteAttribute(schema, "barcodeExtendedSearchMode", BarcodeExtendedSearchMode.ToString(), false);
            formater.WriteAttribute(schema, "autoExchangeWhileInProcess", AutoExchangeWhileInProcess, false);
            formater.WriteAttribute(schema, "autoExchangeDeviceOnUpdate", autoExchangeDeviceOnUpdate, false);
            formater.WriteAttribute(schema, "updateMaxSize", UpdateMaxSize, false);
            formater.WriteAttribute(schema, "productsXmlSizeForSupportUpdates", productsXmlSizeForSupportUpdates, false);
            formater.WriteAttribute(schema, "documentProductsSavingMode", documentProductsSavingMode, false);
            // Empty collections are left out; when reading, a missing node leaves the empty
            // collections the fields start with.
            if (this.CommonTemplates.Count > 0)
                formater.WriteNode(schema, "CommonTemplates", this.CommonTemplates, false);
            if (this.Fields.Count > 0)
                formater.WriteNode(schema, "Fields", this.Fields, false);

        }
        #endregion
    }

    #region Коллекции
    /// <summary>
    /// Коллекция схем номенклатуры.
    /// </summary>
    [EntityType(EntityTypeCode.Collection)]
    [ProgId("Alnotor.Warehouse.ProductSchemaCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ProductSchemaCollection : ThreadSafeCollection<ProductSchema>
    {
    }
    #endregion
}
