/*
 * Describes one named data table and holds the list of such descriptions. A description covers the
 * table's fields, where it is stored and searched, how often it goes stale, and whether it lives
 * in a SQLite file or in TableStorage. The ServerSide, ErpSide, DeviceSide and
 * ServerSearchPriority flags are not stored on their own. They are read from and written to one
 * ordered DataSearchModeCollection, so changing one flag can change what the others report. The
 * XML constructor rebuilds that order from attributes, falling back to a legacy serverTable
 * attribute, and WriteObjectData writes it back. DocumentTableInfoCollection looks up descriptions
 * by name, by table file path or by transliterated name.
 */
using System;
using System.IO;
using Alnotor.Warehouse.Helpers;
using Alnotor.Warehouse.SQLite;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Collections;
using System.Runtime.Serialization;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// Field collections are linked back to their owning DocumentTableInfo through SetParent, both
    /// on construction and after XML deserialization.
    /// </summary>
    [EntityType(EntityTypeCode.DocumentTableInfo)]
    [EntityBind("Alnotor.Warehouse.DocumentTableInfo")]
    public class DocumentTableInfo : IXmlSelfSerializable, IXmlSerializableNotify
    {
        /// <summary>
        /// The field initializer has already created an empty fields collection, so SetParent here
        /// always has a target.
        /// </summary>
        public DocumentTableInfo()
        {
            fields.SetParent(this);
        }
        #region IXmlSerializableNotify Members

        void IXmlSerializableNotify.Deserializing()
        {
        }

        /// <summary>
        /// The XML constructor replaces fields with the collection read from the Fields node, and
        /// it does not set that collection's parent. This callback sets it; the null check covers a
        /// notify arriving before fields exists.
        /// </summary>
        void IXmlSerializableNotify.Deserialized()
        {
            if (fields != null)
            {
                fields.SetParent(this);
            }
        }
        #endregion
        [XmlSerializable(XmlSerializationType.Skip)]
        [Common.API.ApiNonSerializable(Common.API.ApiNonSerializableAttribute.ApiNonSerializableType.All)]
        public string FilePath { get; set; }
        /// <summary>
        /// Caches the transliterated form of Name for Uni. Null means it has not been computed yet.
        /// </summary>
        private string _uni = null;
        //Название таблицы в справочнике. Десериализуется всегда.
        private string name = "";
        public string Name
        {
            get { return name; }
            set
            {
                // Clearing the cache makes Uni transliterate the new name on its next read.
                name = value;
                _uni = null;
            }
        }
        /// <summary>
        /// Looks up the resource key "Table." + name in the "DisplayNames" set. For name "Goods"
        /// the key is "Table.Goods". When the lookup returns the key unchanged, no translation
        /// exists and the raw name is shown. The setter ignores any assignment.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Skip)]
        public string DisplayName
        {
            get
            {
                string resName = "Table." + name;
                string disp = LR.Get(resName, "DisplayNames");
                if (disp == resName)
                {
                    return name;
                }
                return disp;
            }
            set
            {
            }
        }
        /// <summary>
        /// Computed lazily with GetBestTranslit and cached until Name changes. FindByUni compares
        /// against this value. Assignments are ignored.
        /// </summary>
        public string Uni
        {
            get
            {
                if (_uni == null)
                    _uni = System.Translit.GetBestTranslit(this.Name, null);
                return _uni;
            }
            set
            {
            }
        }
        public bool OnlyLocal { get; set; }
        /// <summary>
        /// Counts only the table's own Fields whose IsSQLKeyIndex is set. DefaultFields are not
        /// included.
        /// </summary>
        public int GetKeyFieldCount()
        {
            int keyIndicesCount = 0;
            foreach (FieldInfo field in this.Fields)
            {
                if (field.IsSQLKeyIndex)
                {
                    keyIndicesCount++;
                }
            }

            return keyIndicesCount;
        }
        /// <summary>
        /// Ordered list of places to search. Membership answers ServerSide, ErpSide and DeviceSide,
        /// and the position of each entry decides ServerSearchPriority.
        /// </summary>
        private DataSearchModeCollection dataSearchOrder = new DataSearchModeCollection();
        /// <summary>
        /// The getter reports only ServerSide. The setter first sets the three memberships, Device
        /// opposite to the value and Server and Erp equal to it. It then applies the search
        /// priority to the list that results.
        /// </summary>
        public bool ServerTable
        {
            get { return this.ServerSide; }
            set
            {
                this.DeviceSide = !value;
                this.ServerSide = value;
                this.ErpSide = value;
                this.ServerSearchPriority = value;
            }
        }
        /// <summary>
        /// Значение определяет место хранения таблицы которое мы считаем серверным. 
        /// Если true - значит что таблица должна храниться на сервре и загружаться на терминал по необходимости (например при выборе из справочника).
        /// </summary>
        [LocalizedName("ServerSideInventory", "ru-RU")]
        [LocalizedName("ServerSideInventory", "")]
        [Summary("Указывает место хранения таблицы. Если true - таблица хранится на сервере (для поиска в таблице необходимо наличие постоянной связи с сервером), иначе - таблица будет загружаться на терминал при операции обмена данными и использоваться локально.", "")]
        public bool ServerSide
        {
            // True when Server appears anywhere in the order, wherever its position.
            get { return this.dataSearchOrder.Contains(DataSearchMode.Server); }
            set
            {
                if (value)
                {
                    // AddIfNotExists keeps Server from appearing twice, so setting true repeatedly
                    // leaves the order unchanged.
                    this.dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
                }
                else
                {
                    this.dataSearchOrder.Remove(DataSearchMode.Server);
                }
            }
        }
        /// <summary>
        /// Значение определяет для справочника "Номенклатура" источик данных которое мы считаем серверным. 
        /// Если true - значит что данные будут браться с сервера по необходимости (например при выборе из справочника). 
        /// Иначе - будут загружаться на устройство и использоваться локально.
        /// </summary>
        [LocalizedName("ServerSideInventory", "ru-RU")]
        [LocalizedName("ServerSideInventory", "")]
        [Summary("Указывает источник номенклатурного справочника. Если true - позиции номенклатуры будут искаться на сервере( необходимо наличие постоянной связи с сервером), иначе - справочник номенклатуры будет загружаться на терминал при операции обмена данными и использоваться локально.", "")]
        public bool ErpSide
        {
            // Same membership scheme as ServerSide, applied to the Erp entry.
            get { return this.dataSearchOrder.Contains(DataSearchMode.Erp); }
            set
            {
                if (value)
                {
                    this.dataSearchOrder.AddIfNotExists(DataSearchMode.Erp);
                }
                else
                {
                    this.dataSearchOrder.Remove(DataSearchMode.Erp);
                }
            }
        }
        /// <summary>
        /// Значение определяет для справочника "Номенклатура" источик данных которое мы считаем локальным. 
        /// Если true - значит что данные будут подгружены загружены на устройство при синхронизации и в дальнейшем будут использоваться локально.
        /// Иначе - могут быть полезны при  работе без подключения и переключении в режим "локальное подключение" например.
        /// </summary>
        [Summary("Указывает источник номенклатурного справочника. Если true - позиции номенклатуры будут загружаться на устройство при операции обмена данными и первично поиск будет происходить локально.", "")]
        public bool DeviceSide
        {
            // Same membership scheme as ServerSide, applied to the Device entry.
            get { return this.dataSearchOrder.Contains(DataSearchMode.Device); }
            set
            {
                if (value)
                {
                    this.dataSearchOrder.AddIfNotExists(DataSearchMode.Device);
                }
                else
                {
                    this.dataSearchOrder.Remove(DataSearchMode.Device);
                }
            }
        }
        /// <summary>
        /// Tells whether a remote source, Server or Erp, is searched before the device.
        /// </summary>
        public bool ServerSearchPriority
        {
            get
            {
                int serverIdx
                    = this.dataSearchOrder.IndexOf(DataSearchMode.Server);
                int erpIdx = this.dataSearchOrder.IndexOf(DataSearchMode.Erp);
                // With no remote source present, the answer is false whether or not Device is
                // there.
                if (serverIdx < 0 && erpIdx < 0)
                {
                    return false;
                }

                int clientIdx
                    = this.dataSearchOrder.IndexOf(DataSearchMode.Device);
                // Remote sources without Device mean the search is remote first.
                if (clientIdx < 0)
                {
                    return true;
                }

                // An absent index (-1) is replaced by the other one, so the minimum picks the
                // earliest remote source present. For [Erp, Device, Server]: serverIdx 2, erpIdx
                // 0, clientIdx 1, so min 0 < 1 and the result is true. For [Device, Server]: 1 < 0
                // is false.
                serverIdx = serverIdx < 0 ? erpIdx : serverIdx;
                erpIdx = erpIdx < 0 ? serverIdx : erpIdx;
                serverIdx = serverIdx < erpIdx ? serverIdx : erpIdx;
                return serverIdx < clientIdx;
            }
            set
            {
                // The setter compares only Server and Device positions and swaps those two. Erp is
                // never moved. IndexOf gives -1 for an absent entry, which takes part in the
                // comparison.
                if (value && this.dataSearchOrder.IndexOf(DataSearchMode.Server)
                    > this.dataSearchOrder.IndexOf(DataSearchMode.Device))
                {
                    this.dataSearchOrder.Swap(
                        DataSearchMode.Device, DataSearchMode.Server);
                }
                else if (!value && this.dataSearchOrder.IndexOf(DataSearchMode.Server)
                    < this.dataSearchOrder.IndexOf(DataSearchMode.Device))
                {
                    this.dataSearchOrder.Swap(
                        DataSearchMode.Server, DataSearchMode.Device);
                }
            }
        }
        /// <summary>
        /// Returns the live collection, not a copy. Edits through it change all the flag properties
        /// above.
        /// </summary>
        public DataSearchModeCollection SearchOrder
        {
            get { return this.dataSearchOrder; }
        }

#region Collections
        #region Dataset
        //Коллекция полей документа
        private FieldInfoCollection fields = new FieldInfoCollection();
        /// <summary>
        /// The table's own fields. The XML constructor swaps in a new instance, so do not hold
        /// references to this collection across deserialization.
        /// </summary>
        public FieldInfoCollection Fields
        {
            get
            {
                return this.fields;
            }
        }
        #endregion
        /// <summary>
        /// Cache for AllFields, built on its first read. Nothing in this class clears it, so fields
        /// added to Fields afterwards do not appear in it.
        /// </summary>
        private FieldInfoCollection allFields = null;

        /// <summary>
        /// Коллекция всех полей (Опциональные поля-расширения + поля формата задачи)
        /// </summary>
        [XmlSerializable(XmlSerializationType.Skip)]
        public FieldInfoCollection AllFields
        {
            get
            {
                if (this.allFields == null)
                {
                    // DefaultFields come first, followed by the table's own fields.
                    this.allFields = new FieldInfoCollection();
                    this.allFields.AddRange(this.DefaultFields);
                    this.allFields.AddRange(this.fields);
                }
                return this.allFields;
            }
            set
            {

            }
        }

        private FieldInfoCollection defaultFields = null;
        /// <summary>
        /// Default collection of all columns, that can be used for operations
        /// </summary>
        [XmlSerializable(XmlSerializationType.Skip)]
        public FieldInfoCollection DefaultFields
        {
            get
            {
                if (this.defaultFields == null)
                {
                    // The defaults come from the public shape of the Row type via
                    // TypeToFieldInfoHelper. They are built once and linked to this table as their
                    // parent.
                    this.defaultFields = TypeToFieldInfoHelper.GetDefaultFields(typeof(Row), "");
                    this.defaultFields.SetParent(this);
                }
                return this.defaultFields;
            }
            set
            {

            }
        }

#endregion
        /// <summary>
        /// New instances default to a SQLite table. The XML constructor instead sets false when the
        /// isSQLTable attribute is missing.
        /// </summary>
        private bool _isSQLTable = true;
        public bool IsSQLTable
        {
            get
            {
                return _isSQLTable;

            }
            set
            {
                _isSQLTable = value;
            }
        }
        private string _multiColumnSearchIndexList;
        public string MultiColumnSearchIndexList
        {
            get { return _multiColumnSearchIndexList; }
            set { _multiColumnSearchIndexList = value; }
        }

        private string _strMethod;
        public string Method
        {
            get { return _strMethod; }
            set { _strMethod = value; }
        }
        /// <summary>
        /// Staleness period in minutes, 60 unless set or read from XML.
        /// </summary>
        private int _nUpdatePeriod = 60;
        /// <summary>
        /// Устанавливает время в минутах устарения таблицы.
        /// </summary>
        public int UpdatePeriod
        {
            get { return _nUpdatePeriod; }
            set { _nUpdatePeriod = value; }
        }
        private bool autoExchangeDeviceOnUpdate = true;
        public bool AutoExchangeDeviceOnUpdate
        {
            get { return autoExchangeDeviceOnUpdate; }
            set { autoExchangeDeviceOnUpdate = value; }
        }

        /// <summary>
        /// Устанавливает версию таблицы.
        /// </summary>
        /// <param name="strVersion">Версия таблицы</param>
        public void SetVersion(string strVersion)
        {
            // SQLite tables are located in MainTablesFolder under a file name derived from name. A
            // missing file makes this a silent no-op. The file is opened ReadWrite only for the
            // NewVersion call, and disposing it at the end of the using block releases it.
            if (_isSQLTable)
            {
                string strFile = Path.Combine(Main.AppInstance.Folders.MainTablesFolder, SQLiteTableFile.GetEnvironmentTableFileName(name));
                if (File.Exists(strFile) == false)
                {
                    return;
                }
                using (SQLiteTableFile tbf = SQLiteTableFile.GetEnvironmentTableFileByFileName(strFile, this, SQLiteFile.OpenType.ReadWrite))
                {
                    tbf.EnvironmentTable.NewVersion(strVersion);

                }
            }
            else
            {
                // Non-SQLite tables are looked up in TableStorage by name. An unknown name is
                // ignored.
                DocumentTable table = TableStorage.GetTable(this.name);
                if (table == null)
                {
                    return;
                }
                table.NewVersion(strVersion);
            }
        }

        /// <summary>
        /// Получает версию файла таблицы.
        /// </summary>
        /// <returns>строковая версия файла таблицы</returns>
        public string GetVersion()
        {
            // Mirrors SetVersion but opens the file ReadOnly. It returns null when the file or the
            // stored table is missing.
            if (_isSQLTable)
            {
                string strFile = Path.Combine(Main.AppInstance.Folders.MainTablesFolder, SQLiteTableFile.GetEnvironmentTableFileName(name));
                if (File.Exists(strFile) == false)
                {
                    return null;
                }
                string strVersion = null;
                using (SQLiteTableFile tbf = SQLiteTableFile.GetEnvironmentTableFileByFileName(strFile, this, SQLiteFile.OpenType.ReadOnly))
                {
                    strVersion = tbf.EnvironmentTable.Version.ToString();
                }
                return strVersion;
            }
            else
            {
                DocumentTable table = TableStorage.GetTable(this.name);
                if (table == null)
                {
                    return null;
                }
                return table.Version;
            }
        }

        /// <summary>
        /// Получает путь к файлу таблицы.
        /// </summary>
        /// <returns>путь к файлу таблицы</returns>
        public string GetTableFileName()
        {
            // For SQLite tables the path is built without checking that the file exists. For other
            // tables it is the stored table's Name, or null when TableStorage has no such table.
            // FindByPath compares against this value.
            if (_isSQLTable)
            {
                string strFile = Path.Combine(Main.AppInstance.Folders.MainTablesFolder, SQLiteTableFile.GetEnvironmentTableFileName(name));
                return strFile;
            }
            else
            {
                DocumentTable table = TableStorage.GetTable(this.name);
                if (table == null)
                {
                    return null;
                }
                return table.Name;
            }
        }
        /// <summary>
        /// MemberwiseClone is shallow. The clone shares fields, dataSearchOrder and both field
        /// caches with the original, so editing its search order or fields also changes the
        /// original.
        /// </summary>
        public DocumentTableInfo Clone()
        {
            return this.MemberwiseClone() as DocumentTableInfo;
        }
        #region Сериализация и десериализация
        /// <summary>
        /// Десериализация объекта
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="formater"></param>
        public DocumentTableInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : this()
        {
            //READER
            this.name = formater.ReadAttribute(schema, "name", false);
            // The name field is assigned directly, bypassing the Name setter, which is harmless
            // here because _uni is still null. Any attribute that fails to parse is swallowed by
            // its empty catch, and the value keeps its default.
            string attrbut;
            string dataSearchOrderNames = "";
            bool isClient = false;
            // As the code stands, isDevice holds the serverSide attribute and isClient holds the
            // deviceSide attribute. The rebuild below uses them in that sense.
            bool isDevice = false;
            bool hasErp = false;
            bool serverFirst = false;
            // Becomes true if any of serverSide, deviceSide or erpSide parses. That marks the
            // newer attribute set, and the legacy serverTable attribute is then not read.
            bool useNewFormat = false;

            attrbut = formater.ReadAttribute(schema, "serverSide", false);
            if (!String.IsNullOrEmpty(attrbut))
            {
                try
                {
                    isDevice = Convert.ToBoolean(attrbut);
                    useNewFormat = true;
                }
                catch { }
            }
            attrbut = formater.ReadAttribute(schema, "deviceSide", false);
            if (!String.IsNullOrEmpty(attrbut))
            {
                try
                {
                    isClient = Convert.ToBoolean(attrbut);
                    useNewFormat = true;
                }
                catch { }
            }
            attrbut = formater.ReadAttribute(schema, "erpSide", false);
            if (!String.IsNullOrEmpty(attrbut))
            {
                try
                {
                    hasErp = Convert.ToBoolean(attrbut);
                    useNewFormat = true;
                }
                catch { }
            }
            attrbut = formater.ReadAttribute(schema, "onlyLocal", false);
            if (!String.IsNullOrEmpty(attrbut))
            {
                try
                {
                    this.OnlyLocal = Convert.ToBoolean(attrbut);
                }
                catch { }
            }
            // serverSearchPriority matters only in the rebuild below, and only when both
            // serverSide and deviceSide are true.
            attrbut = formater.ReadAttribute(schema, "serverSearchPriority", false);
            if (!String.IsNullOrEmpty(attrbut))
            {
                try
                {
                    serverFirst = Convert.ToBoolean(attrbut);
                }
                catch { }
            }

            dataSearchOrderNames
                = formater.ReadAttribute(schema, "searchOrder", false);

            // Legacy path: the table defaults to a server table, and that default is overridden by
            // a parsable serverTable attribute.
            if (!useNewFormat)
            {
                this.ServerTable = true;
                attrbut = formater.ReadAttribute(schema, "serverTable", false);
                if (!String.IsNullOrEmpty(attrbut))
                {
                    try
                    {
                        this.ServerTable = Convert.ToBoolean(attrbut);
                    }
                    catch { }
                }
            }
            //UpdatePeriod
            attrbut = formater.ReadAttribute(schema, "updatePeriod", false);
            if (!String.IsNullOrEmpty(attrbut))
            {
                try
                {
                    this._nUpdatePeriod = Convert.ToInt32(attrbut);
                }
                catch { }
            }
            //IsSQLTable
            attrbut = formater.ReadAttribute(schema, "isSQLTable", false);
            if (!String.IsNullOrEmpty(attrbut))
            {
                try
                {
                    this._isSQLTable = Convert.ToBoolean(attrbut);
                }
                catch { }
            }
            else
            {
                // A missing isSQLTable attribute means an in-memory table, unlike the true default
                // of a new instance.
                this._isSQLTable = false;
            }

            //AutoExchangeDeviceOnUpdate
            attrbut = formater.ReadAttribute(schema, "autoExchangeDeviceOnUpdate", false);
            if (!String.IsNullOrEmpty(attrbut))
            {
                try
                {
                    this.autoExchangeDeviceOnUpdate = Convert.ToBoolean(attrbut);
                }
                catch { }
            }

            this._multiColumnSearchIndexList = formater.ReadAttribute(schema, "multiColumnSearchIndexList", false);
            this._strMethod = formater.ReadAttribute(schema, "method", false);
            // A missing or unreadable Fields node leaves an empty collection. Its parent is not
            // set here; the Deserialized callback sets it.
            this.fields = formater.ReadNode(this, schema, "Fields", false) as FieldInfoCollection;
            if (this.fields == null)
            {
                this.fields = new FieldInfoCollection();
            }

            // An explicit searchOrder string wins over every flag. Otherwise the order is rebuilt
            // from the flags when the new attribute set was seen or no serverTable attribute
            // exists. If neither holds, the order left by the legacy ServerTable setter is kept.
            if (!String.IsNullOrEmpty(dataSearchOrderNames))
            {
                this.dataSearchOrder
                    = DataSearchModeCollection.FromString(dataSearchOrderNames);
            }
            else if (useNewFormat || String.IsNullOrEmpty(formater.ReadAttribute(schema, "serverTable", false)))
            {
                // Clearing also drops what the legacy ServerTable default added. With no flag
                // attributes at all, the order ends up empty.
                this.dataSearchOrder.Clear();

                // Trace with serverSide, deviceSide and serverSearchPriority all true: Server is
                // added, then Device, and the later AddIfNotExists skips Server, giving [Server,
                // Device]. With serverSearchPriority false the result is [Device, Server]. An
                // erpSide of true adds Erp after these.
                if (isClient)
                {
                    if (isDevice && serverFirst)
                    {
                        this.dataSearchOrder.Add(DataSearchMode.Server);
                    }
                    this.dataSearchOrder.Add(DataSearchMode.Device);
                }

                if (isDevice)
                {
                    this.dataSearchOrder.AddIfNotExists(DataSearchMode.Server);
                }
                if (hasErp)
                {
                    this.dataSearchOrder.Add(DataSearchMode.Erp);
                }
            }
        }
        /// <summary>
        /// Сериализауия всех полей этого объекта
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="formater"></param>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            //WRITER
            formater.WriteAttribute(schema, "name", this.name, false);
            // The flags are derived from the search order and written for readers of the older
            // attributes. When the XML is read back, a present searchOrder takes precedence over
            // them.
            formater.WriteAttribute(schema, "serverSide", this.ServerSide, false);
            formater.WriteAttribute(schema, "deviceSide", this.DeviceSide, false);
            formater.WriteAttribute(schema, "erpSide", this.ErpSide, false);
            formater.WriteAttribute(schema, "serverSearchPriority",
                this.ServerSearchPriority, false);

            // An empty order writes no searchOrder attribute, so reading back rebuilds the order
            // from the flags written above.
            if (this.SearchOrder.Count > 0)
            {
                formater.WriteAttribute(schema, "searchOrder",
                    this.SearchOrder.ToString(), false);
            }
            formater.WriteAttribute(schema, "onlyLocal", this.OnlyLocal, false);
            formater.WriteAttribute(schema, "updatePeriod", this._nUpdatePeriod, false);
            formater.WriteAttribute(schema, "isSQLTable", this._isSQLTable, true);
            formater.WriteAttribute(schema, "autoExchangeDeviceOnUpdate", this.autoExchangeDeviceOnUpdate, false);
            formater.WriteAttribute(schema, "multiColumnSearchIndexList", this._multiColumnSearchIndexList, false);
            formater.WriteAttribute(schema, "method", this._strMethod, false);


            // The table's own fields are written. DefaultFields and AllFields are rebuilt on
            // demand and are not saved.
            formater.WriteNode(schema, "Fields", this.fields, false);

        }
        #endregion
    }
    /// <summary>
    /// Коллекция-справочник конструкторов документа.
    /// </summary>
    [EntityType(EntityTypeCode.DataSetInfoCollection)]
    public class DocumentTableInfoCollection : ThreadSafeCollection<DocumentTableInfo>, ISerializable
    {
        #region Создание пустого справочника
        /// <summary>
        /// Names are matched case-insensitively; FindByName, FindByPath and FindByUni return the
        /// first match or null.
        /// </summary>
        public DocumentTableInfoCollection()
            : base()
        {
        }
        #endregion
        #region Сериализация и десериализация

        /// <summary>
        /// Binary serialization stores nothing: GetObjectData writes no data and this constructor
        /// reads none, so a deserialized collection starts empty.
        /// </summary>
        private DocumentTableInfoCollection(SerializationInfo info, StreamingContext context)
            : base()
        {
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        #endregion
        /// <summary>
        /// After base.OnInsert runs, the name is looked up. If any element already has an equal
        /// name, ignoring case, an ArgumentException is thrown.
        /// </summary>
        protected override void OnInsert(int index, DocumentTableInfo obj)
        {
            base.OnInsert(index, obj);
            if (this.FindByName(obj.Name) != null)
            {
                throw new ArgumentException("DocumentTableInfoCollection already contains element with Name = " + obj.Name + ".");
            }
        }
        #region Публичные методы
        /// <summary>
        /// Поиск по имени. 
        /// </summary>
        /// <param name="name">Имя</param>
        /// <returns></returns>
        public DocumentTableInfo FindByName(string name)
        {
            // Uses an ordinal, case-insensitive comparison. "Goods" and "GOODS" match, and a null
            // name matches an element whose Name is null.
            if (this.Count == 0)
            {
                return null;
            }
            foreach (DocumentTableInfo curTableInfo in this)
            {
                if (String.Equals(curTableInfo.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return curTableInfo;
                }
            }
            return null;
        }
        /// <summary>
        /// Поиск TableInfo по пути к файлу таблицы
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>TableInfo or null</returns>
        public DocumentTableInfo FindByPath(string filePath)
        {
            if (this.Count == 0)
            {
                return null;
            }
            // Both sides are lowercased and compared as exact strings. A relative path or one with
            // different separators does not match the combined path from GetTableFileName.
            filePath = filePath.ToLower();
            foreach (DocumentTableInfo curTableInfo in this)
            {
                // Descriptions whose GetTableFileName returns null, meaning non-SQLite tables
                // missing from TableStorage, are skipped.
                string fileName = curTableInfo.GetTableFileName();
                if (fileName != null)
                {
                    string curFName = fileName.ToLower();
                    if (curFName == filePath)
                    {
                        return curTableInfo;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Поиск по транслитерированному имени. 
        /// </summary>
        /// <param name="name">Имя</param>
        /// <returns></returns>
        public DocumentTableInfo FindByUni(string name)
        {
            if (this.Count == 0)
            {
                return null;
            }
            foreach (DocumentTableInfo curTableInfo in this)
            {
                // Reading Uni on each visited element computes and caches its transliteration if
                // that has not been done yet.
                if (String.Equals(curTableInfo.Uni, name, StringComparison.OrdinalIgnoreCase))
                {
                    return curTableInfo;
                }
            }
            return null;
        }
        #endregion
    }
}
