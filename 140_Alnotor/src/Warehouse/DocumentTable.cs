namespace Alnotor.Warehouse
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Permissions;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using Alnotor.DataCollection;
    using Alnotor.DataCollection.Xml;
    using Alnotor.Warehouse.Compact;
    using Alnotor.Warehouse.SQLite;

    /// <summary>
    /// Класс таблицы документа. Может наследовать шаблон таблицы.
    /// Если таблица документа наследует шаблон <see cref="Info"/> - значит все операции ведутся с файлом таблицы устройства.
    /// Иначе - с таблицей внутри контейнера документа.
    /// При наследовании таблиц документа используются следующие атрибуты: DocumentType.TableInfo.Name.
    /// </summary>
    [Intellisense(true)]
    [EntityType(EntityTypeCode.Table)]
    [EntityBind("Alnotor.Warehouse.DocumentTable")]

    public class DocumentTable : ITable, IXmlSelfSerializable, IDisposable
    {
        // автоматически фиксируется свойством LastChangeDate
        private DateTime lastChangeDate;
        // таблица-шаблон
        private DocumentTableInfo info;
        // названия таблиц.
        private string version = "";
        private string name = "";
        // собственная таблица шаблона
        internal RowCollection rows;
        // обертка для получения таблиц
        private RowCollection.GeneralRowCollection _proxyRows;

        /// <summary>
        /// Конструктор для создания экземпляра класса.
        /// </summary>
        /// <param name="strName">Имя таблицы</param>
        public DocumentTable(string strName)
            : this()
        {
            this.name = strName;
        }

        /// <summary>
        /// Создание таблицы. 
        /// </summary>
        public DocumentTable()
        {
            // если таблица не наследуется, то собственная таблица должна быть заранее инициализирована,
            // так как нужно знать как хранить настройки и конфигурации.
            if (this.rows == null)
            {
                this.rows = new RowCollection();
            }

            this.rows.internalSetTable(this);
        }

        #region Свойства

        /// <summary>
        /// Получить или устаносить версию таблицы
        /// </summary>
        public string Version
        {
            get
            {
                // For an SQL table the version lives in the database file, so every read opens
                // that file. The setter only changes the local field, so a value that is set does
                // not show up here for SQL tables.
                if (IsSQLTable)
                {
                    using (SQLiteTableFile file = SQLiteFile.GetEnvironmentTableFileByFileName(TablePath, Info, SQLiteFile.OpenType.ReadWrite))
                    {
                        return file.EnvironmentTable.Version;
                    }
                }

                return version;
            }

            set
            {
                this.version = value;
            }
        }

        /// <summary>
        /// Дата последнего изменения таблицы
        /// </summary>
        public DateTime LastChangeDate
        {
            get
            {
                if (IsSQLTable)
                {
                    // Each read opens the environment table file, so reading this in a loop costs
                    // one file open per access.
                    using (SQLiteTableFile file = SQLiteFile.GetEnvironmentTableFileByFileName(TablePath, Info, SQLiteFile.OpenType.ReadWrite))
                    {
                        return file.EnvironmentTable.LastChangeDate;
                    }
                }
                else
                {
                    // automatic wrapping for just created tables
                    if (this.lastChangeDate == DateTime.MinValue && File.Exists(this.TablePath))
                    {
                        this.lastChangeDate = File.GetLastWriteTime(this.TablePath);
                    }

                    return this.lastChangeDate;
                }
            }

            set
            {
                this.lastChangeDate = value;
            }
        }

        /// <summary>
        /// Путь к таблице. Отсчитывается от каталога таблиц.
        /// </summary>
        [Intellisense(false)]
        public string TablePath
        {
            get
            {
                string fileName;
                // The file name depends on the template: with no template, the table's own name
                // plus ".xml" is used; with an SQL template, the environment database file name;
                // otherwise the template name plus ".xml". For example, template "Goods" without
                // SQL gives TablesPath\Goods.xml.
                if (this.Info == null)
                {
                    fileName = this.Name + ".xml";
                }
                else if (this.IsSQLTable)
                {
                    fileName = SQLiteTableFile.GetEnvironmentTableFileName(this.Info.Name);
                }
                else
                {
                    fileName = this.Info.Name + ".xml";
                }

                return Path.Combine(PathConfiguration.TablesPath, fileName);
            }
        }

        /// <summary>
        /// Таблица размещается на сервере
        /// </summary>
        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Never)]
        [Intellisense(false)]
        public bool ServerHosted
        {
            get { return false; }
        }

        /// <summary>
        /// Название таблицы
        /// </summary>
        public string Name
        {
            get
            {
                // An empty local name falls back to the template name, so a table built with the
                // parameterless constructor still has a name once a template is found.
                if (string.IsNullOrEmpty(this.name) && this.Info != null)
                {
                    return this.Info.Name;
                }

                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Количество записей в таблице. 
        /// </summary>
        public int Count
        {
            get
            {
                return this.Rows.Count;
            }
        }

        /// <summary>
        /// Если таблица наследуется
        /// </summary>
        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Never)]
        [Intellisense(false)]
        public DocumentTableInfo Info
        {
            // Lookup order for the template: first the parent document's type, then the device
            // environment tables, then the active session's document type. The first match is
            // cached in the info field and kept until SetIsTableInDocument resets it.
            get
            {
                // подтягиваем инфо с таблиц документа
                if (this.info == null && this.ParentDocument != null)
                {
                    DocumentType mainDocType = Environment.DocumentTypes.FindByName(this.ParentDocument.DocumentTypeName);
                    if (mainDocType != null)
                    {
                        this.info = mainDocType.Tables.FindByName(this.name);
                        if (this.info != null)
                        {
                            // A template taken from the document type always describes a table
                            // stored inside the document container, so it is never treated as an
                            // SQL table here.
                            this.info.IsSQLTable = false;
                        }
                    }
                }

                // подтягиваем инфо с таблиц устройства
                if (this.info == null)
                {
                    // This lookup reads the raw name field rather than Name, because Name itself
                    // falls back to Info and would recurse back into this getter.
                    this.info = Environment.Tables.FindByName(this.name);

                    // если таблица найдена в окружении, но мы находимся в документе, то используем копию шаблона
                    if (this.ParentDocument != null && this.info != null)
                    {
                        // A device table template reused inside a document is cloned before
                        // IsSQLTable is cleared, so the shared environment template keeps its own
                        // SQL flag.
                        this.info = this.info.Clone();
                        this.info.IsSQLTable = false;
                    }
                }

                // таблица может быть из основного документа
                if (this.info == null)
                {
                    // This assumes an active session with a document type; if ActiveSession or its
                    // DocumentType is null, this line throws rather than returning null.
                    this.info = ActionSession.ActiveSession.DocumentType.Tables.FindByName(this.name);

                    if (this.info != null)
                    {
                        this.info.IsSQLTable = false;
                    }
                }

                return this.info;
            }
        }

        /// <summary>
        /// Значение Uni шаблона таблицы
        /// </summary>
        public string Uni
        {
            get
            {
                if (this.Info == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.Info.Uni;
                }
            }
        }

        /// <summary>
        /// Таблица размещается только на ТСД
        /// </summary>
        public bool OnlyLocal
        {
            get
            {
                if (this.Info == null)
                {
                    return false;
                }
                else
                {
                    return this.Info.OnlyLocal;
                }
            }
        }

        /// <summary>
        /// Может ли таблица находиться на сервере.
        /// </summary>
        public bool ServerSide
        {
            get
            {
                if (this.Info == null)
                {
                    return false;
                }
                else
                {
                    return this.Info.ServerSide;
                }
            }
        }

        /// <summary>
        /// Может ли таблица находиться на ERP.
        /// </summary>
        public bool ErpSide
        {
            get
            {
                if (this.Info == null)
                {
                    return false;
                }
                else
                {
                    return this.Info.ErpSide;
                }
            }
        }

        /// <summary>
        /// Может ли таблица находиться на ТСД.
        /// </summary>
        public bool DeviceSide
        {
            get
            {
                if (this.Info == null)
                {
                    return false;
                }
                else
                {
                    return this.Info.DeviceSide;
                }
            }
        }

        /// <summary>
        /// Указан ли приоритетный поиск на сервере.
        /// </summary>
        public bool ServerSearchPriority
        {
            get
            {
                if (this.Info == null)
                {
                    return false;
                }
                else
                {
                    return this.Info.ServerSearchPriority;
                }
            }
        }

        /// <summary>
        /// Указан ли приоритетный поиск на ТСД.
        /// </summary>
        public bool DeviceSearchPriority
        {
            get
            {
                if (this.Info == null)
                {
                    return false;
                }
                else
                {
                    return this.Info.DeviceSearchPriority;
                }
            }
        }

        /// <summary>
        /// Порядок поиска данных
        /// </summary>
        [Intellisense(false)]
        public DataSearchModeCollection SearchOrder
        {
            get
            {
                if (this.Info == null)
                {
                    return new DataSearchModeCollection();
                }
                else
                {
                    return this.Info.SearchOrder;
                }
            }
        }

        /// <summary>
        /// Поля таблицы
        /// </summary>
        [Intellisense(false)]
        public FieldInfoCollection Fields
        {
            get
            {
                if (this.Info == null)
                {
                    return new FieldInfoCollection();
                }
                else
                {
                    return this.Info.Fields;
                }
            }
        }

        /// <summary>
        /// Таблица SQL.
        /// </summary>
        /// <value><c>false</c> если у таблицы нет шаблона или таблица внутри документа.</value>
        public bool IsSQLTable
        {
            get
            {
                // A table inside a document is never SQL, even if its template says otherwise, so
                // row operations there always go to the in-memory rows.
                if (this.Info == null || this.IsTableInDocument)
                {
                    return false;
                }
                else
                {
                    return this.Info.IsSQLTable;
                }
            }
        }

        /// <summary>
        /// Таблица внутри документа.
        /// </summary>
        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Never)]
        [Intellisense(false)]
        public bool IsTableInDocument
        {
            get { return this.ParentDocument != null; }
        }

        /// <summary>
        /// Документ, которому принадлежит таблица.
        /// </summary>
        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Never)]
        [Intellisense(false)]
        public Document ParentDocument
        {
            get;
            private set;
        }

        /// <summary>
        /// Внутренням метод для указания документа, которому принадлежит таблица.
        /// </summary>
        /// <param name="value">Документ.</param>
        internal void SetIsTableInDocument(Document value)
        {
            // The cached template is dropped whenever the owning document changes, because Info
            // resolves differently for document tables and device tables. Rows are then rehashed
            // against the new owner.
            if (this.ParentDocument != value)
            {
                this.info = null;
                this.ParentDocument = value;

                this.Hash();
            }
        }

        /// <summary>
        /// Список строк таблицы.
        /// <para>
        /// Резервируется дополнительная оболочка для записи через атрибуты с условием.
        /// </para>
        /// </summary>
        [Intellisense(false)]
        public RowCollection Rows
        {
            get
            {
                if (this._proxyRows == null)
                {
                    this._proxyRows = new RowCollection.GeneralRowCollection(this);
                }

                return this._proxyRows;
            }
        }

        /// <summary>
        /// Список строк таблицы.
        /// <para>
        /// Применяется для записи данных в таблицу.
        /// </para>
        /// </summary>
        [Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Never)]
        [Intellisense(false)]
        public RowCollection RealRows
        {
            get
            {
                if (this._proxyRows == null)
                {
                    this._proxyRows = new RowCollection.GeneralRowCollection(this);
                }

                return this._proxyRows.Rows;
            }
        }

        #endregion

        #region методы

        /// <summary>
        /// Этот метод нужно вызывается после изменения таблицы
        /// </summary>
        /// <returns>Положительный если сохранение прошло успешно</returns>
        [Intellisense(false)]
        public bool Persist()
        {
            return TableStorage.Persist(this);
        }

        /// <summary>
        /// Создает пустую строку. если таблица имеет базу данных - вернет <c>null</c>.
        /// </summary>
        /// <returns>Созданная строка.</returns>
        [Intellisense(false)]
        public Row AddNew()
        {
            // SQL tables have no in-memory row to hand out, so callers must check for null before
            // using the result.
            if (this.IsSQLTable)
            {
                return null;
            }

            Row row = new Row();
            this.Rows.Add(row);

            return row;
        }

        /// <summary>
        /// Создать строку с указанием имеющейся таблицей.
        /// </summary>
        /// <returns>Созданная строка.</returns>
        public Row CreateRow()
        {
            // Unlike AddNew, the row is only bound to this table and not added to it; the caller
            // adds it later with Add.
            Row result = new Row();
            result.InternalSetParentTable(this);

            return result;
        }

        /// <summary>
        /// Добавить строку.
        /// </summary>
        /// <param name="row">Строка.</param>
        public void Add(Row row)
        {
            this.Rows.Add(row);
        }

        /// <summary>
        /// Удалить строку.
        /// </summary>
        /// <param name="row">Строка.</param>
        public void Remove(Row row)
        {
            this.Rows.Remove(row);
        }

        /// <summary>
        /// Удаляет строки из таблицы.
        /// </summary>
        /// <param name="rows">Удаляемые строки.</param>
        /// <returns>Количество удалённых строк.</returns>
        public int Remove(RowCollection rows)
        {
            return this.Rows.Remove(rows);
        }

        /// <summary>
        /// Удалить все строки.
        /// </summary>
        public void Clear()
        {
            this.Rows.Clear();
        }

        /// <summary>
        /// Поиск строки по значению поля. FieldExpression работает внутри таблицы. 
        /// </summary>
        /// <param name="fieldName">Название поля.</param>
        /// <param name="value">Значение.</param>
        /// <returns>Найденная строка.</returns>
        [Intellisense(false)]
        public Row Find(string fieldName, object value)
        {
            return this.Rows.Find(fieldName, value);
        }

        /// <summary>
        /// Поиск строк по значению поля.
        /// </summary>
        /// <param name="fieldName">Название поля.</param>
        /// <param name="value">Значение.</param>
        /// <returns>Коллекция найденных строк.</returns>
        public RowCollection FindByField(string fieldName, object value)
        {
            return this.Rows.FindByField(fieldName, value);
        }

        /// <summary>
        /// Поиск первой строки по значению поля.
        /// </summary>
        /// <param name="fieldName">Название поля.</param>
        /// <param name="value">Значение.</param>
        /// <returns>Найденная строка.</returns>
        public virtual Row FindFirstByField(string fieldName, object value)
        {
            return this.Rows.FindFirstByField(fieldName, value);
        }

        /// <summary>
        /// Вычисляет хэш для всех строк таблицы.
        /// </summary>
        [Intellisense(false)]
        public void Hash()
        {
            // если собственная коллекция строк есть, хэшируем её
            if (this.rows != null)
            {
                this.rows.Hash(this);
            }
            else
            {
                this.RealRows.Hash(this);
            }
        }

        /// <summary>
        /// Название окружения таблицы из документа или по умолчанию.
        /// </summary>
        /// <returns>Имя окружения таблицы.</returns>
        private string GetDefaultEnvironmentTableFileName()
        {
            DocumentTableInfo info = this.Info;
            // This path is built under DocumentsPath\Tables, while TablePath uses TablesPath, so
            // transactions and property reads may address different files if those two directories
            // differ. Info must be non-null here; every caller checks IsSQLTable first, and that
            // guarantees it.
            return Path.Combine(PathConfiguration.DocumentsPath, "Tables", SQLiteTableFile.GetEnvironmentTableFileName(info.Name));
        }

        /// <summary>
        /// Начинает транзакцию в окружении таблицы.
        /// </summary>
        /// <returns>Положительный, если транзакция начата; <c>false</c>, если таблица не SQL или начать транзакцию не удалось.</returns>
        [Intellisense(false)]
        public bool BeginTransaction()
        {
            if (!IsSQLTable)
            {
                return false;
            }

            DocumentTableInfo info = this.Info;
            string fileName = this.GetDefaultEnvironmentTableFileName();

            // Создаем новый экземпляр SQLiteTableFiles, выполняем BeginTrans, после чего уничтожаем его.
            // Были разные варианты решения, которые так или иначе использовали бы только ссылку на SQLiteTableFiles
            // из SqliteTransactionManager, поэтому решили использовать обращение к классу через namespace.
            try
            {
                // The trailing true argument asks for a transaction to be started on this file.
                // The returned object is not disposed here, so the open transaction is then
                // tracked by file name through SQLiteTransactionManager.
                SQLiteFile.GetEnvironmentTableFileByFileName(fileName, info, SQLiteFile.OpenType.ReadWrite, true);
            }
            catch (Exception e)
            {
                // Any failure to open the file or start the transaction is logged as a warning and
                // reported only through the false return value.
                Alnotor.Log.Write(Alnotor.LR.GetLog("Ошибка применения транзакции."), e, Log.LogType.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Применяет транзакцию таблицы, если таблица SQL.
        /// </summary>
        /// <returns>Положительный, если удалось применить, иначе - <c>false</c>.</returns>
        [Intellisense(false)]
        public bool CommitTransaction()
        {
            if (!IsSQLTable)
            {
                return false;
            }

            // Commit and rollback look up the transaction by the same file name that
            // BeginTransaction used, so the path rule in GetDefaultEnvironmentTableFileName must
            // stay the same for all three.
            return SQLiteTransactionManager.Instance.CommitTrans(this.GetDefaultEnvironmentTableFileName());
        }

        /// <summary>
        /// Откат ранее начатой транзакции окружения таблицы, если таблица SQL.
        /// </summary>
        /// <returns>Положительный, если удалось сделать откат успешно, иначе - <c>false</c>.</returns>
        [Intellisense(false)]
        public bool RollbackTransaction()
        {
            if (!IsSQLTable)
            {
                return false;
            }

            return SQLiteTransactionManager.Instance.RollbackTrans(this.GetDefaultEnvironmentTableFileName());
        }

        /// <summary>
        /// Постройка таблицы из формата.
        /// </summary>
        /// <param name="schema">Схема таблицы.</param>
        /// <param name="formater">Форматер файла.</param>
        public DocumentTable(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            this.name = formater.ReadAttribute(schema, "name");
            this.version = formater.ReadAttribute(schema, "version");
            // A missing lastChangeDate attribute leaves the date at MinValue, so LastChangeDate
            // then falls back to the file's write time.
            string lastChange = formater.ReadAttribute(schema, "lastChangeDate");
            if (!string.IsNullOrEmpty(lastChange))
            {
                // DateTime.Parse uses the current culture, so dates written under one culture may
                // fail to parse under another; that exception is not caught here.
                this.lastChangeDate = DateTime.Parse(lastChange);
            }

            try
            {
                // сдесь всегда нужно присваивать коллекции строк
                this.rows = formater.ReadNode(this, schema, "Rows") as RowCollection;
            }
            catch
            {
                this.rows = new RowCollection();
            }

            // только для этой таблицы выполняем инициализацию, т.к. выше по стеку она потеряна из-за непонимания RowCollection что эта таблица
            this.rows.internalSetTable(this);
        }

        /// <summary>
        /// Запись таблицы в формат.
        /// </summary>
        /// <param name="schema">Схема таблицы.</param>
        /// <param name="formater">Форматер файла.</param>
        [Intellisense(false)]
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // The change date is stamped on every save, so it marks the last serialization, not
            // the last row edit.
            this.LastChangeDate = DateTime.Now;
            formater.WriteAttribute(schema, "name", this.name);
            formater.WriteAttribute(schema, "version", this.version);
            formater.WriteAttribute(schema, "lastChangeDate", this.LastChangeDate);
            // Only the own rows field is written, never the proxy, which keeps conditional wrapper
            // rows out of the file.
            formater.WriteNode(schema, "Rows", this.rows);
        }

        /// <summary>
        /// Расчищаем память от временной обертки
        /// </summary>
        [Intellisense(false)]
        public void Dispose()
        {
            // Only the proxy wrapper is released; the own row collection stays usable, and Rows
            // will build a new proxy on next access.
            if (this._proxyRows == null)
            {
                return;
            }

            this._proxyRows.Dispose();
            this._proxyRows = null;
        }

        #endregion
    }

    /// <summary>
    /// Коллекция таблиц документа.
    /// </summary>
    [Intellisense(true)]
    [EntityType(EntityTypeCode.TableCollection)]
    public class DocumentTableCollection : CollectionBase, ISerializable
    {
        /// <summary> 
        /// Создание экземпляра класса DocumentTableCollection 
        /// с указанными параметрами. 
        /// </summary> 
        [Intellisense(false)]
        public DocumentTableCollection()
        {
        }

        /// <summary> 
        /// Создание экземпляра класса DocumentTableCollection 
        /// с указанными параметрами. 
        /// </summary> 
        [Intellisense(false)]
        public DocumentTableCollection(ICollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            foreach (object item in collection)
            {
                // Every item is validated before any are added, so one bad element leaves the
                // collection unchanged.
                this.OnValidate(item);
            }

            this.InnerList.AddRange(collection);
        }

        private DocumentTableCollection(SerializationInfo info, StreamingContext context)
            : base()
        {
        }

        /// <summary>
        /// Nothing is written during serialization, so a deserialized collection is always empty.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        protected override void OnValidate(object element)
        {
            // Null and non-DocumentTable elements are rejected, so the indexer's "as" cast never
            // yields null for a stored item.
            if (element == null || !typeof(DocumentTable).IsAssignableFrom(element.GetType()))
            {
                throw new System.ArgumentException(
                    this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(DocumentTable).FullName + " type");
            }

            base.OnValidate(element);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Replacing an element by index is not supported; use Remove and then Add instead.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Добавляет элемент в конец DocumentTableCollection. 
        /// </summary>
        /// <param name="documentTable">DocumentTable,
        /// добавляемый в конец DocumentTableCollection.
        /// Недопустимое значение для documentTable — null. Может быть указано значение 
        /// null со значениями.</param>
        /// <returns>Возвращает целочисленное значение типа System.Int32, 
        /// которое указывает на позицию, в которой вставлен 
        /// нового элемента documentTable.</returns>
        public int Add(DocumentTable documentTable)
        {
            return this.List.Add(documentTable);
        }

        /// <summary>
        /// Определяется индекс элемента documentTable 
        /// в DocumentTableCollection. 
        /// </summary>
        /// <param name="documentTable">DocumentTable,
        /// положение которого необходимо найти в DocumentTableCollection.
        /// Недопустимое значение для documentTable — null. Может быть указано значение 
        /// null со значениями.</param>
        /// <returns>Возвращает целочисленное значение типа System.Int32, 
        /// которое указывает на позицию documentTable в DocumentTableCollection.</returns>
        public int IndexOf(DocumentTable documentTable)
        {
            return this.List.IndexOf(documentTable);
        }

        /// <summary>
        /// Определяет, содержится ли элемент documentTable 
        /// в DocumentTableCollection. 
        /// </summary>
        /// <param name="documentTable">DocumentTable,
        /// который требуется найти в DocumentTableCollection.
        /// Недопустимое значение для documentTable — null. Может быть указано значение 
        /// null со значениями.</param>
        /// <returns>Значение true, если documentTable 
        /// является элементом коллекции; в противном 
        /// случае — значение false.</returns>
        public bool Contains(DocumentTable documentTable)
        {
            return this.List.Contains(documentTable);
        }

        /// <summary>
        /// Удаляет конкретный объект документа из DocumentTableCollection. 
        /// </summary>
        /// <param name="documentTable">DocumentTable,
        /// удаляемый из DocumentTableCollection.
        /// Недопустимое значение для documentTable — null. Может быть указано значение 
        /// null со значениями.</param>
        public void Remove(DocumentTable documentTable)
        {
            this.List.Remove(documentTable);
        }

        /// <summary>
        /// Получает конкретный объект DocumentTable в 
        /// DocumentTableCollection.
        /// </summary>
        /// <param name="index">Неотрицательное числовое значение типа 
        /// System.Int32, равное отсчитываемой от нуля позиции 
        /// элемента коллекции.</param>
        /// <returns>Конкретный объект DocumentTable в 
        /// DocumentTableCollection.</returns>
        public DocumentTable this[int index]
        {
            get
            {
                return this.List[index] as DocumentTable;
            }
        }

        /// <summary>
        /// Возвращает таблицу документа по её имени.
        /// </summary>
        /// <param name="name">Имя таблицы.</param>
        /// <returns>Таблица документа или <c>null</c>, если таблица не найдена.</returns>
        public DocumentTable FindByName(string name)
        {
            if (this.Count == 0)
            {
                return null;
            }

            foreach (DocumentTable table in this)
            {
                // Names are compared by ordinal, case-sensitive string equality through the Name
                // property, which may come from the template. The first match wins when names are
                // duplicated.
                if (table.Name == name)
                {
                    return table;
                }
            }

            return null;
        }
    }
}
