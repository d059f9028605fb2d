/*
 * Presents one server table as a lazily loaded, editable list of rows. Reads go through a
 * DataCache filled by an IDataPageRetriever from the ITableExchanger. Edits are not sent at once:
 * they are recorded in a RowStatusList until CommitChanges pushes them and rebuilds the cache. The
 * visible list is the server rows minus pending deletions plus pending additions, so Count and the
 * indexer turn each visible index into an original index and then look in the modified rows, the
 * added rows and finally the cache. Search methods return child accessors linked back to this one,
 * and additions, removals and row edits made through a child are also recorded in the parent's
 * pending lists, so committing the parent sends them.
 */
namespace Alnotor.Warehouse
{

    using System;
    using System.Collections.Generic;
    using System.Collections;
    using Alnotor.Reflect;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// The class is both a list, whose GetEnumerator gives each foreach its own position, and an
	/// IEnumerator&lt;Row&gt; with one shared cursor in currentInd and current, driven by MoveNext
	/// and Reset. Iterating through GetEnumerator never moves that shared cursor.
	/// </summary>
	[ReflectionAlias("ДоступКТаблице")]
    [System.Runtime.InteropServices.Guid("C4E8280E-67DA-4659-B3BF-15AE9CB59642")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.TableAccessor")]
    public class TableAccessor : BusinessObject, ICollection<Row>, IList<Row>, IEnumerator<Row>,
        System.Collections.IList, System.Collections.ICollection, System.ComponentModel.ITypedList
    {
        // Максимальное количество строк в кэше (буфере)
        private static int CACHE_SIZE = 200;

        /// <summary>
        /// Passed on every exchanger call; also the key used to find the table info and a table
        /// already loaded in the active document.
        /// </summary>
        private string tableName;
        /// <summary>
        /// Target of all server operations; CreateTableAccessorForFile supplies a
        /// TableDirectFileExchanger here instead of the usual storage.
        /// </summary>
        private ITableExchanger exchangeHelper;

        /// <summary>
        /// Для клиентской идентификации до получения данных с сервера.
        /// </summary>
        private string uid;

        /// <summary>
        /// Built lazily by InitCache unless the retriever constructor builds it at once;
        /// ReInitCache sets it to null so that a fresh retriever and cache are fetched.
        /// </summary>
        private DataCache _memoryDataCache = null;
        /// <summary>
        /// Pending additions, edits and deletions, including those reported by child accessors;
        /// UndoChanges, CommitChanges, Clear and Refresh empty it.
        /// </summary>
        RowStatusList _changedRows = new RowStatusList();

        // Для таблиц
        TableAccessor parentAccessor = null;
        /// <summary>
        /// Filled on first use by TableInfo and then kept; Refresh and CommitChanges do not reset
        /// it.
        /// </summary>
        DocumentTableInfo tableInfo = null;

        // Для запросов
        DocumentQuery curDocumentQuery = null;

        // Итератор
        int currentInd = -1;

        // Количество строк
        int _count = -1;

        /// <summary>
        /// Source of the server row count and of the cache pages: the whole table when
        /// curDocumentQuery is null, otherwise that query's result. InitCache replaces it whenever
        /// it builds a new cache.
        /// </summary>
        private IDataPageRetriever _dataPageRetriever = null;

        /// <summary>
        /// Accessor over the whole table; no retriever or cache exists until the first Count or row
        /// read.
        /// </summary>
        internal TableAccessor(string tableName, ITableExchanger exchangeHelper)
            : this(tableName, exchangeHelper, null)
        { }

        internal TableAccessor(string tableName, ITableExchanger exchangeHelper, string uid)
        {
            // An empty name is rejected too, with ArgumentNullException rather than
            // ArgumentException.
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");
            if (exchangeHelper == null)
                throw new ArgumentNullException("exchangeHelper");

            this.tableName = tableName;
            this.exchangeHelper = exchangeHelper;
            this.uid = uid;
        }

        /// <summary>
        /// Used for search results: the cache is built at once over the given retriever, so the
        /// first read does not fetch again. After ReInitCache the retriever is obtained again from
        /// curDocumentQuery instead.
        /// </summary>
        internal TableAccessor(string tableName, ITableExchanger exchangeHelper, IDataPageRetriever retriver, string uid)
        {
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");
            if (exchangeHelper == null)
                throw new ArgumentNullException("exchangeHelper");
            if (retriver == null)
                throw new ArgumentNullException("retriver");

            this.tableName = tableName;
            this.exchangeHelper = exchangeHelper;
            _dataPageRetriever = retriver;
            _memoryDataCache = new DataCache(_dataPageRetriever, CACHE_SIZE);
            this.uid = uid;
        }

        /// <summary>
        /// A hacky way to get a TableAccessor over an arbitrary file instead of a usually accessed via ITableExchanger storage.
        /// Will be valid only while tableFileName is not removed.
        /// </summary>
        /// <param name="tableInfo">Table info to use with resulting accessor.</param>
        /// <param name="tableFileName">The file to be accessed.</param>
        /// <param name="serializer">The serializer to use with the contents of the file.</param>
        /// <returns>A TableAccessor that is initialized for the tableFileName.</returns>
        public static TableAccessor CreateTableAccessorForFile(DocumentTableInfo tableInfo, string tableFileName, Alnotor.DataCollection.Xml.XmlSerializer serializer)
        {
            // Every exchanger call of the resulting accessor goes to this helper, built from the
            // table info, the file name and the serializer.
            var helper = new TableDirectFileExchanger(tableInfo, tableFileName, serializer);
            var result = new TableAccessor(tableInfo.Name, helper);
            return result;
        }

        /// <summary>
        /// Имя таблицы.
        /// </summary>
        [ReflectionAlias("Имя")]
        public string Name
        {
            // -----
            get { return tableName; }
        }

        /// <summary>
        /// Получить с сервера версию таблицы.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public string GetVersion()
        {
            // Asked of the exchanger on every call; the version is not cached.
            return exchangeHelper.GetVersion(tableName);
        }

        /// <summary>
        /// Таблица как коллекция.
        /// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
        public IList<Row> Rows
        {
            // -----
            get { return this; }
        }

        /// <summary>
        /// Начать выгрузку.
        /// </summary>
        [ReflectionAlias("НачатьВыгрузку")]
        public void BeginUpload(bool overwrite)
        {
            // -----
            try
            {
                exchangeHelper.BeginUploadTable(tableName, overwrite);
            }
            catch (Exception ex)
            {
                // ProcessException handles the error first and the same exception is then rethrown
                // with its stack trace intact; most server calls in this class follow this
                // pattern.
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Загрузить строки.
        /// </summary>
        /// <param name="rows">Строки к выгрузке.</param>
        [ReflectionAlias("ДобавитьВВыгрузку")]
        public void Upload(RowCollection rows)
        {
            // -----
            try
            {
                // The rows go straight to the exchanger; neither the pending changes nor the
                // cached row count are touched.
                exchangeHelper.UploadTableRows(tableName, rows);
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Завершить выгрузку.
        /// </summary>
        [ReflectionAlias("ЗавершитьВыгрузку")]
        public void EndUpload()
        {
            // -----
            try
            {
                exchangeHelper.EndUploadTable(tableName);
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Сбросить выгрузку.
        /// </summary>
        [ReflectionAlias("СброситьВыгрузку")]
        public void ResetUpload()
        {
            // -----
            try
            {
                exchangeHelper.ResetUpload(tableName);
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        #region Поиск

        /// <summary>
        /// Вернуть описание таблицы по имени.
        /// </summary>
        /// <param name="tableName">Имя таблицы.</param>
        /// <returns>Описание таблицы.</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public DocumentTableInfo GetDocumentTableInfo(string tableName)
        {
            // -----
            try
            {
                return exchangeHelper.GetDocumentTableInfo(tableName);
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        private DocumentTableInfo TableInfo
        {
            get
            {
                if (tableInfo == null)
                {
                    // A table known to the current environment is preferred; the server is asked
                    // only when there is no environment or it has no table of this name.
                    if (Environment.Current != null)
                    {
                        tableInfo = Environment.Current.Tables.FindByName(tableName);

                    }
                    if (tableInfo == null)
                        tableInfo = GetDocumentTableInfo(tableName);
                }

                return tableInfo;

            }
        }

        /// <summary>
        /// Найти строки по значению поля.
        /// </summary>
        /// <param name="fieldName">Имя поля.</param>
        /// <param name="value">Значение поля.</param>
        /// <returns>Таблица, содержащая строки.</returns>
        [ReflectionAlias("НайтиПоЗначениюПоля")]
        public TableAccessor FindByField(string fieldName, object value)
        {
            // -----
            try
            {
                // The retriever from FindTableRows serves the first reads of the result.
                IDataPageRetriever dataPageRetriever = exchangeHelper.FindTableRows(tableName, fieldName, value);

                // -----
                TableAccessor resultTableAccessor = new TableAccessor(tableName, exchangeHelper, dataPageRetriever, "");
                // Linking the result to this accessor makes its row edits, additions and removals
                // show up in this accessor's pending changes as child reports.
                resultTableAccessor.parentAccessor = this;
                DocumentQuery documentQuery = new DocumentQuery();
                documentQuery.QueryParameters.Add(new DocumentQueryInternalParameter(0, value));
                // The matching query lets the result fetch its rows again after its cache is
                // rebuilt; for fieldName Code it is Item.Code==@0 with value as parameter 0.
                documentQuery.WhereExpression = string.Format("Item.{0}==@0", fieldName);
                resultTableAccessor.curDocumentQuery = documentQuery;
                // -----
                return resultTableAccessor;
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Найти строки по запросу.
        /// </summary>
        /// <param name="value">Значение.</param>
        /// <param name="whereExpression">Выражение.</param>
        /// <returns>Таблица, содержащая строки.</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public TableAccessor SelectByQuery(string value, string whereExpression)
        {
            // -----
            try
            {
                DocumentQuery documentQuery = new DocumentQuery();
                // Every asterisk is removed, so the value "ab*c*" becomes parameter @0 with "abc";
                // the where expression must refer to the value as @0.
                string parameter = value.Replace("*", "");
                documentQuery.QueryParameters.Add(new DocumentQueryInternalParameter(0, parameter));
                documentQuery.WhereExpression = whereExpression;
                IDataPageRetriever dataPageRetriever = exchangeHelper.SelectTableRows(tableName, documentQuery);

                TableAccessor resultTableAccessor = new TableAccessor(tableName, exchangeHelper, dataPageRetriever, "");
                resultTableAccessor.parentAccessor = this;
                resultTableAccessor.curDocumentQuery = documentQuery;

                // -----
                return resultTableAccessor;
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Найти строки по запросу.
        /// </summary>
        /// <param name="documentQuery">Запрос.</param>
        /// <returns>Таблица, содержащая строки.</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public TableAccessor SelectByQuery(DocumentQuery documentQuery)
        {
            // -----
            try
            {
                // The query is kept on the result so that it can be run again whenever the
                // result's cache is rebuilt.
                IDataPageRetriever dataPageRetriever = exchangeHelper.SelectTableRows(tableName, documentQuery);

                TableAccessor resultTableAccessor = new TableAccessor(tableName, exchangeHelper, dataPageRetriever, "");
                resultTableAccessor.parentAccessor = this;
                resultTableAccessor.curDocumentQuery = documentQuery;

                // -----
                return resultTableAccessor;
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        private static bool CheckEqualsRowKey(Row row, Dictionary<string, object> keyValues)
        {
            foreach (var keyValue in keyValues)
            {
                string key = keyValue.Key;
                object value = keyValue.Value;

                object rowValue = row.GetField(key);

                if (!Object.Equals(value, rowValue))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Looks for a different row with the same key in a local list; the row under test is
        /// skipped by reference, not by Uid.
        /// </summary>
        private bool CheckUniqueRow(Row row, Dictionary<string, object> keyValues, RowCollection rows)
        {
            foreach (Row rowDup in rows)
            {
                if (row == rowDup)
                {
                    continue;
                }
                if (CheckEqualsRowKey(rowDup, keyValues))
                    return false;
            }

            return true;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public bool CheckUniqueRow(Row row, Dictionary<string, object> keyValues)
        {
            // Pending rows are checked first because their current values are not on the server
            // yet.
            if (!CheckUniqueRow(row, keyValues, _changedRows.GetAddedRows()))
                return false;
            if (!CheckUniqueRow(row, keyValues, _changedRows.GetModifiedRows()))
                return false;

            StringBuilder sbWhere = new StringBuilder();

            var documentQuery = new DocumentQuery();

            int i = 0;
            foreach (var keyValue in keyValues)
            {
                string key = keyValue.Key;
                object value = keyValue.Value;

                // One clause per key with numbered parameters; keys Code=5 and Name="A" give
                // Item.Code==@0 && Item.Name==@1 once the trailing separator is cut below. With no
                // keys the expression stays empty.
                sbWhere.Append(string.Format("Item.{0}==@{1} && ", key, i));
                documentQuery.QueryParameters.Add(new DocumentQueryInternalParameter(i, value));

                i++;
            }
            string whereExpr = "";
            if (sbWhere.Length > 0)
                whereExpr = sbWhere.ToString(0, sbWhere.Length - " && ".Length);
            documentQuery.WhereExpression = whereExpr;

            // The result is a child accessor with no pending changes of its own, so its Count is
            // the plain server count.
            TableAccessor rowDups = SelectByQuery(documentQuery);
            if (rowDups.Count == 0)
                return true;

            // Server copies of rows edited here are ignored, since their pending values were
            // already compared above.
            var modifiedSet = new System.Collections.Generic.HashSet<string>( 
                _changedRows.GetModifiedRows().Cast<Row>().Select(r => r.Uid) );

            foreach (Row rowDup in rowDups)
            {
                if (modifiedSet.Contains(rowDup.Uid))
                    continue;

                // Any other server row with the same key makes the row non-unique; a server row
                // with the same Uid is the row itself.
                if (rowDup.Uid != row.Uid)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Найти первую строку по значению поля.
        /// </summary>
        /// <param name="fieldName">Имя поля.</param>
        /// <param name="value">Значение поля.</param>
        /// <returns>Строка.</returns>
        [ReflectionAlias("НайтиПервуюЗаписьПоЗначениюПоля")]
        public Row FindFirstByField(string fieldName, object value)
        {
            // -----
            // Если страница документа загружена, ищем сначала в ней:
            if (ActionSession.ActiveSession.Document != null)
            {
                // A table already loaded in the active document is searched first, through its
                // in-memory rows.
                DocumentTable documentTable = ActionSession.ActiveSession.Document.Tables.FindByName(Name);
                if (documentTable != null)
                {
                    // A row found there is returned as is, without being hooked to this accessor's
                    // change tracking.
                    Row row = documentTable.Rows.Find(fieldName, value);
                    if (row != null)
                        return row;
                }
            }

            // -----
            try
            {
                Row row = exchangeHelper.FindTableRow(tableName, fieldName, value);
                // The server row gets OriginalIndex -1 and the change handler, so later edits to
                // it are recorded as pending modifications here; a null result passes through
                // unchanged.
                _prepareRowToReturn(row, -1);
                return row;
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Выгрузить накопленные изменения в таблицу.
        /// </summary>
        [ReflectionAlias("СохранитьИзменения")]
        public void CommitChanges()
        {
            // -----
            try
            {
                // Nothing is sent when no change is pending; child reports count as pending.
                if (_changedRows.Count == 0)
                    return;

                // Added and modified rows are sent as row collections, direct ones first and child
                // reports after; deleted rows are sent only as Uid strings.
                exchangeHelper.ApplyChangesToTable(
                    tableName,
                    _changedRows.GetAddedRows(),
                    _changedRows.GetModifiedRows(),
                    _changedRows.GetDeletedRows());

                // Чистим внутренний кеш
                UndoChanges();
                // Pending changes, cursor, cache and count are reset only after the exchanger call
                // succeeds; if it throws, the pending changes remain for another attempt.
                Reset();

                // Чистим кеш DataCache
                ReInitCache();
                _count = -1;
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Отменить накопленные изменения.
        /// </summary>
        [ReflectionAlias("ОтменитьИзменения")]
        public void UndoChanges()
        {
            // -----
            _changedRows.Clear();
        }

        /// <summary>
        /// Reading the property builds the cache on demand, so the cache is never null when used.
        /// </summary>
        private DataCache MemoryDataCache
        {
            // -----
            get { InitCache(); return _memoryDataCache; }
        }

        private void ReInitCache()
        {
            // -----
            _memoryDataCache = null;

            // -----
            InitCache();
        }

        private void InitCache()
        {
            // Once built, the cache and its retriever stay until ReInitCache clears the cache.
            if (_memoryDataCache != null)
                return;

            // Выбираем из источника данных
            if (curDocumentQuery == null) // Возьмем всю таблицу
                _dataPageRetriever = exchangeHelper.GetTableDataPageRetriever(tableName);
            else // Возьмем по запросу
                _dataPageRetriever = exchangeHelper.SelectTableRows(tableName, curDocumentQuery);

            // A missing retriever stops here with a plain Exception instead of failing later
            // inside Count or the cache.
            if (_dataPageRetriever == null)
                throw new Exception("dataPageRetriever must not be null.");

            // Инициализуем кэш
            _memoryDataCache = new DataCache(_dataPageRetriever, CACHE_SIZE);

            // -----
        }

        /// <summary>
        /// Change handler for rows passed through _prepareRowToReturn: it records the row as
        /// modified and forwards it to the parent, so the parent's commit includes the edit.
        /// </summary>
        private void _onRowModified(Row row, string fieldName, object oldValue, object newValue)
        {
            // -----
            _changedRows.ChangeRow(row);

            // -----
            if (parentAccessor != null)
                parentAccessor.OnChildChanged(row);
        }

        private Row _prepareRowToReturn(Row row, int origIndex)
        {
            // -----
            if (row == null)
                return row;

            // -----
            row.OriginalIndex = origIndex;
            // Removing before adding keeps a single subscription when the same Row instance is
            // handed out again.
            row.OnDataModified -= _onRowModified;
            row.OnDataModified += _onRowModified;

            // -----
            return row;
        }

        /// <summary>
        /// Turns a visible index into a row and reports its original index through originalIndex.
        /// It returns null for any index outside 0 to Count - 1, which is how enumeration stops.
        /// </summary>
        private Row _getRow(int rowIndex, ref int originalIndex)
        {
            // -----
            // -----
            if (rowIndex < 0 || rowIndex >= Count)
                return null;

            // Mapping the new index to the old index
            // (Due to the deleted rows are not reflecting in the original (row) list)
            originalIndex = _changedRows.GetOriginalIndex(rowIndex);

            // -----
            Row result = null;

            // -----
            //
            // Trying to search the modified list with the original index
            result = _changedRows.GetModifiedRow(originalIndex);
            // A pending edited version wins over the cached server row at the same original index.
            if (result != null)
                return result;

            // -----
            // Try to find in newly added rows
            result = _changedRows.GetAddedRow(originalIndex - _count);
            // Added rows take original indices from _count upward, so with 10 server rows original
            // index 11 gives position 1 among the added rows. For server rows the difference is
            // negative and yields null.
            if (result != null)
                return result;

            // -----
            // On disk
            result = MemoryDataCache.RetrieveElement(originalIndex) as Row;

            // -----
            result = _prepareRowToReturn(result, originalIndex);

            // -----
            if (result != null && result.ParentTable == null)
                result.internalSetDocumentTableInfo(TableInfo);

            // -----
            return result;
        }

        #region Collection implementation

		/// <summary>
		/// Возвращает индекс переданной в метод строки.
		/// </summary>
		/// <param name="item">Строка.</param>
		/// <returns>Индекс на установившуюся строку.</returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public int IndexOf(Row item)
        {
            // Position lookup is not offered; the non-generic IList forwarders reach this and
            // throw as well.
            throw new NotSupportedException();
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public void Insert(int index, Row item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Удалить по индексу.
        /// </summary>
        /// <param name="index">Индекс.</param>
		[System.Runtime.InteropServices.ComVisible(false)]
		public void RemoveAt(int index)
        {
            // -----
            if (parentAccessor != null)
                throw new Exception("Unable to remove a row using child table accessor");

            // -----
            int origIndex = -1;
            // The index counts visible rows, so deleted rows are stepped over when resolving it.
            Row rowToDelete = _getRow(index, ref origIndex);
            if (rowToDelete == null)
                return;

            // -----
            _changedRows.DeleteRow(rowToDelete);

            // -----
            if (parentAccessor != null)
                parentAccessor.OnChildDelete(rowToDelete);
        }

        /// <summary>
        /// Получить или установить по индексу.
        /// </summary>
        /// <param name="index">Индекс.</param>
        /// <returns>Строка.</returns>
        [ReflectionAlias("Элемент")]
        public Row this[int index]
        {
            // -----
            get
            {
                // Reads the row at a visible index; the original index found on the way is not
                // needed here.
                int origIndex = -1;
                return _getRow(index, ref origIndex);
            }

            // -----
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Добавить.
        /// </summary>
        /// <param name="item">Строка.</param>
        [ReflectionAlias("Добавить")]
        public void Add(Row item)
        {
            // -----
            if (item == null)
                throw new ArgumentNullException("item");

            // Make up unique index
            if (_count == -1) { int total = Count; }
            // The statement above only forces _count to load. The new row then gets the next
            // original index after the server rows and pending additions, e.g. 10 server rows and
            // 2 pending additions give 12.
            item.OriginalIndex = _count + _changedRows.AddedRowCount;

            // Make uid if empty
            if (string.IsNullOrEmpty(item.Uid))
                item.InternalSetUid(Guid.NewGuid().ToString());

            // AddRow throws if this Uid is already pending as added, modified or deleted.
            _changedRows.AddRow(item);

            // -----
            if (parentAccessor != null)
                parentAccessor.OnChildAdd(item);
        }

        /// <summary>
        /// Очистить.
        /// </summary>
        [ReflectionAlias("Очистить")]
        public void Clear()
        {
            // Clearing runs on the server at once rather than as a pending change, and it is
            // refused for search results.
            if (parentAccessor != null)
                throw new Exception("Unable to clear a table using child table accessor");
            try
            {
                // -----
                exchangeHelper.ClearTable(tableName);

                // Чистим кеш DataCache
                UndoChanges();
                Reset();
                ReInitCache();
                // Setting -1 makes the next Count ask the new retriever.
                _count = -1;
            }
            catch (Exception ex)
            {
                StorageConnector.ProcessException(ex);
                throw;
            }
        }

		/// <summary>
		/// Обновить данные таблицы, отменив изменения и сбросив курсор.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public void Refresh()
        {
            // Чистим кеш DataCache
            UndoChanges();
            // Discards pending changes, resets the cursor and refetches rows; Count is recounted
            // on its next read.
            Reset();
            ReInitCache();
            _count = -1;
        }

        /// <summary>
        /// Проверить, содержит.
        /// </summary>
        /// <param name="item">Строка.</param>
        /// <returns>Содержит ли.</returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public bool Contains(Row item)
        {
            // -----
            throw new NotSupportedException();
        }

        /// <summary>
        /// CopyTo.
        /// </summary>
        /// <param name="array">item.</param>
        /// <param name="arrayIndex">arrayIndex.</param>
		[System.Runtime.InteropServices.ComVisible(false)]
		public void CopyTo(Row[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Количество.
        /// </summary>
        [ReflectionAlias("Количество")]
        public int Count
        {
            // -----
            get
            {
                // -----
                if (_count != -1)
                    return _count + _changedRows.RowCountCorrection;

                // -----
                InitCache();
                // _count holds the server count and is -1 until loaded. The value returned adds
                // pending additions and subtracts pending deletions, e.g. 10 server rows, 2 added
                // and 1 deleted give 11.
                _count = _dataPageRetriever.GetCount();

                // -----
                return _count + _changedRows.RowCountCorrection;
            }
        }

		/// <summary>
		/// Только для чтения ?
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public bool IsReadOnly
        {
            // -----
            get { return false; }
        }

        /// <summary>
        /// Удалить.
        /// </summary>
        /// <param name="item">Строка.</param>
        /// <returns>Удалилось ли.</returns>
        [ReflectionAlias("Удалить")]
        public bool Remove(Row item)
        {
            // -----
            _changedRows.DeleteRow(item);

            // -----
            if (parentAccessor != null)
                parentAccessor.OnChildDelete(item);

            // -----
            return true;
        }

        /// <summary>
        /// GetEnumerator.
        /// </summary>
        /// <returns>IEnumerator.</returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public IEnumerator<Row> GetEnumerator()
        {
            // -----
            int origIndex = -1;
            // Each step calls _getRow, which checks Count again, so rows added during the loop are
            // reached; the loop ends at the first null.
            for (int i = 0; ; i++)
            {
                Row row = _getRow(i, ref origIndex);
                if (row == null)
                    yield break;
                yield return row;
            }
        }

        /// <summary>
        /// GetEnumerator.
        /// </summary>
        /// <returns>IEnumerator.</returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		System.Collections.IEnumerator
            System.Collections.IEnumerable.GetEnumerator()
        {
            // -----
            return GetEnumerator();
        }

        /// <summary>
        /// Текущий.
        /// </summary>
        /// <returns>Текущий.</returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public Row Current
        {
            // -----
            get
            {
                // Last row found by MoveNext; null before the first call, after Reset and once
                // MoveNext has run past the end.
                return current;
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public void Dispose()
        {
            // -----
            Reset();
        }

        /// <summary>
        /// Текущий.
        /// </summary>
        /// <returns>Объект.</returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        object System.Collections.IEnumerator.Current
        {
            // -----
            get
            {
                return current;
            }
        }

        /// <summary>
        /// The cursor of MoveNext and Reset; each foreach over the accessor has its own enumerator.
        /// </summary>
        Row current = null;

        /// <summary>
        /// Следующий.
        /// </summary>
        /// <returns>Есть ли следующий элемент.</returns>
		[System.Runtime.InteropServices.ComVisible(false)]
		public bool MoveNext()
        {
            // -----
            if (currentInd == -1)
            {
                // The first MoveNext after Reset starts at index 0 and gives the accessor a fresh
                // uid.
                currentInd = 0;
                uid = Guid.NewGuid().ToString();
            }

            int origIndex = -1;
            // The index moves only when a row was found, so past the end every further call
            // returns false until Reset.
            current = _getRow(currentInd, ref origIndex);
            bool result = current != null;
            if (result)
                currentInd++;

            // -----
            return result;
        }

        /// <summary>
        /// Сбросить.
        /// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public void Reset()
        {
            // -----
            currentInd = -1;
            current = null;
        }

		int System.Collections.IList.Add(object value)
        {
            // Returns 0 rather than the new row's position; a value that is not a Row becomes null
            // and Add rejects it.
            Add(value as Row);
            return 0;
        }

		bool System.Collections.IList.Contains(object value)
        {
            return Contains(value as Row);
        }

		int System.Collections.IList.IndexOf(object value)
        {
            return IndexOf(value as Row);
        }

		void System.Collections.IList.Insert(int index, object value)
        {
            Insert(index, value as Row);
        }

		bool System.Collections.IList.IsFixedSize
        {
            // -----
            get { return false; }
        }

		void System.Collections.IList.Remove(object value)
        {
            Remove(value as Row);
        }

        object System.Collections.IList.this[int index]
        {
            // -----
            get
            {
                return this[index];
            }

            // -----
            set
            {
                // The typed setter throws NotSupportedException for any value.
                this[index] = value as Row;
            }
        }

        #endregion

        /// <summary>
        /// OnChildChanged.
        /// </summary>
        /// <param name="row">row.</param>
		protected void OnChildChanged(Row row)
        {
            // -----
            _changedRows.OnChangedInChild(row);
        }

        /// <summary>
        /// OnChildAdd.
        /// </summary>
        /// <param name="row">row.</param>
		protected void OnChildAdd(Row row)
        {
            // -----
            _changedRows.OnAddedInChild(row);
        }

        /// <summary>
        /// OnChildDelete.
        /// </summary>
        /// <param name="row">row.</param>
		protected void OnChildDelete(Row row)
        {
            // -----
            _changedRows.OnDeletedInChild(row);
        }

        #region ICollection implementation

        /// <summary>
        /// The cast needs a Row[]; CopyTo itself then throws NotSupportedException.
        /// </summary>
        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            // -----
            CopyTo((Row[])array, index);
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get { return false; }
        }

        object System.Collections.ICollection.SyncRoot
        {
            // -----
            get { return this; }
        }

        #endregion

        #region ITypedList implementation

        System.ComponentModel.PropertyDescriptorCollection
            System.ComponentModel.ITypedList.GetItemProperties(
            System.ComponentModel.PropertyDescriptor[] listAccessors)
        {
            // This explicit ITypedList implementation reports no item properties and a fixed list
            // name.
            return null;
        }

        string System.ComponentModel.ITypedList.GetListName(
            System.ComponentModel.PropertyDescriptor[] listAccessors)
        {
            // -----
            return "(unknown)";
        }
        #endregion
    }

    /// <summary>
    /// Хранит статусы строк.
    /// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class RowStatusList
    {
        /// <summary>
        /// Rows changed directly through this accessor, each one kept both by Uid and by
        /// OriginalIndex.
        /// </summary>
        DynamicRows _addedRows = new DynamicRows(); // Где хранятся строки
        DynamicRows _modifiedRows = new DynamicRows();
        DynamicRows _deletedRows = new DynamicRows();

        /// <summary>
        /// Rows reported by child accessors; kept apart from the direct lists and appended after
        /// them in the Get...Rows results.
        /// </summary>
        RowCollection _addedInChild = new RowCollection();
        RowCollection _modifiedInChild = new RowCollection();
        RowCollection _deletedInChild = new RowCollection();

        #region internal class DynamicRows

        /// <summary>
        /// Внутренний класс.
        /// </summary>
        class DynamicRows
        {
            /// <summary>
            /// Both maps hold the same rows: the dictionary answers Uid lookups and the sorted list
            /// keeps rows ordered by OriginalIndex for positional access.
            /// </summary>
            Dictionary<string, Row> _rowDict = new Dictionary<string, Row>();
            SortedList<int, Row> _rowList = new SortedList<int, Row>();

            public int Count
            {
                get { return _rowList.Count; }
            }

            #region Row operations

            /// <summary>
            /// Both Add calls throw ArgumentException on a duplicate key, so each Uid and each
            /// OriginalIndex may occur only once.
            /// </summary>
            public void Add(Row row)
            {
                // Dictionary stores the latest version of the row
                _rowDict.Add(row.Uid, row);

                // Sorted cache is must be preferred, when list is updated
                _rowList.Add(row.OriginalIndex, row);
            }

            public void Clear()
            {
                _rowDict.Clear();
                _rowList.Clear();
            }

            public Row Get(string rowUid)
            {
                Row row = null;
                if (!_rowDict.TryGetValue(rowUid, out row))
                    return null;

                return row;
            }

            /// <summary>
            /// index is a position in OriginalIndex order, not an original index; out of range
            /// gives null.
            /// </summary>
            public Row Get(int index)
            {
                if (index < 0 || index >= Count)
                    return null;

                return _rowList.Values[index];
            }

            public Row GetByOriginalIndex(int originalIndex)
            {
                Row row = null;
                if (!_rowList.TryGetValue(originalIndex, out row))
                    return null;

                return row;
            }

            /// <summary>
            /// The entry is found by Uid but removed from the sorted list by the given row's
            /// OriginalIndex.
            /// </summary>
            public void Remove(Row row)
            {
                Row oldRow = null;
                if (!_rowDict.TryGetValue(row.Uid, out oldRow))
                    // Not in the list
                    return;

                _rowDict.Remove(row.Uid);
                _rowList.Remove(row.OriginalIndex);
            }

            /// <summary>
            /// Необходим для измения строки в обеих коллекциях, чтобы свойства в UI обновлялись правильно.
            /// </summary>
            public void UpdateRow(Row row)
            {
                Row oldRow = null;
                if (!_rowDict.TryGetValue(row.Uid, out oldRow))
                    // Not in the list
                    return;

                // The old instance's index is dropped and the new instance's used, so a changed
                // OriginalIndex moves the row within the order.
                _rowDict[row.Uid] = row;
                _rowList.Remove(oldRow.OriginalIndex);
                _rowList.Add(row.OriginalIndex, row);
            }

            #endregion

            /// <summary>
            /// Cсчитать индекс.
            /// </summary>
            /// <param name="index">index.</param>
            /// <returns>Индекс.</returns>
            public int RecalcIndex(int index)
            {
                // -----
                int result = index;

                // -----
                foreach (int ind in _rowList.Keys)
                {
                    // Keys are the original indices of deleted rows in ascending order, and each
                    // one at or below the running result shifts it by one. With deleted {1, 3},
                    // visible index 2 becomes 3 after key 1 and 4 after key 3, so visible rows 0,
                    // 1, 2 map to original 0, 2, 4.
                    if (result < ind)
                        break;

                    result++;
                }

                // -----
                return result;
            }
        }
        #endregion

        /// <summary>
        /// Количество.
        /// </summary>
        public int Count
        {
            // Counts every pending entry, child reports included; zero means there is nothing to
            // commit.
            get
            {
                // -----
                return _addedRows.Count + _modifiedRows.Count + _deletedRows.Count
                    + _addedInChild.Count + _modifiedInChild.Count + _deletedInChild.Count;
            }
        }

        /// <summary>
        /// Поправка к количеству строк.
        /// </summary>
        public int RowCountCorrection
        {
            // Only direct additions and deletions change the visible row count; edits and child
            // reports do not.
            get
            {
                // -----
                return _addedRows.Count - _deletedRows.Count;
            }
        }

        /// <summary>
        /// Количество добавленных строк.
        /// </summary>
        public int AddedRowCount
        {
            get
            {
                // -----
                return _addedRows.Count;
            }
        }

        /// <summary>
        /// Очистить.
        /// </summary>
		public void Clear()
        {
            // -----
            _addedRows.Clear();
            _modifiedRows.Clear();
            _deletedRows.Clear();

            _addedInChild.Clear();
            _modifiedInChild.Clear();
            _deletedInChild.Clear();
        }

        /// <summary>
        /// Добавить строку.
        /// </summary>
        public void AddRow(Row row)
        {
            // -----
            Row oldRow = _addedRows.Get(row.Uid);
            // A Uid already pending in any direct list, even as deleted, cannot be added again.
            Row deletedRow = _deletedRows.Get(row.Uid);
            Row modifiedRow = _modifiedRows.Get(row.Uid);
            if (oldRow != null || deletedRow != null || modifiedRow != null)
                throw new Exception(MultiLang.TR.Translate(
                    @"AZA4sQ-51",
                    @"The row cannot be added to the table because there is already a row with the same ID."));

            // -----
            _addedRows.Add(row);
        }

        /// <summary>
        /// Изменить строку.
        /// </summary>
        /// <param name="row">Строка для изменения.</param>
        public void ChangeRow(Row row)
        {
            // Если строка была добавлена, то мы нигде её не меняем
            Row oldRow = _addedRows.Get(row.Uid);
            // A row added here stays an addition; only its stored instance is replaced, so the
            // commit sends it as new with its latest values.
            if (oldRow != null)
            {
                _addedRows.UpdateRow(row);
                return;
            }

            // Если строка уже была ранее изменена, то мы её вытаскиваем из коллекции и кладем обновленную версию
            oldRow = _modifiedRows.Get(row.Uid);
            // A row already edited gets its stored instance replaced; otherwise it is a server row
            // recorded as modified for the first time.
            if (oldRow != null)
            {
                _modifiedRows.UpdateRow(row);
            }
            else // строка существует в исходной коллекции
                _modifiedRows.Add(row);
        }

        /// <summary>
        /// Удалить строку.
        /// </summary>
        /// <param name="row">Строка для удаления.</param>
        public void DeleteRow(Row row)
        {
            // -----
            Row oldRow = _deletedRows.Get(row.Uid);
            // Deleting an already deleted row has no further effect.
            if (oldRow != null)
                // Already deleted
                return;

            // -----
            // Изменения в измененной строке отбрасываются
            oldRow = _modifiedRows.Get(row.Uid);
            // An edited row becomes a deletion, and its pending edits are dropped.
            if (oldRow != null)
            {
                _modifiedRows.Remove(row);
                _deletedRows.Add(row);
            }
            // Если строку добавили, а затем удалили, то мы не регистрируем строку как удаленную, т.к.
            //   она даже не была выгружена на сервер
            else // А вот если оригинальная строка, то будет регистрация
            {
                // A row added and deleted before any commit is simply forgotten, since the server
                // never had it.
                oldRow = _addedRows.Get(row.Uid);
                if (oldRow != null)
                {
                    _addedRows.Remove(oldRow);
                }
                else
                    _deletedRows.Add(row);
            }
        }

        /// <summary>
        /// Rows a child already reported as added or deleted are ignored; an earlier child edit of
        /// the row gives way to the addition.
        /// </summary>
        internal void OnAddedInChild(Row row)
        {
            // Сложно сказать, что тогда должно происходить
            if (_addedInChild.Contains(row) || _deletedInChild.Contains(row))
                return;

            if (_modifiedInChild.Contains(row))
                _modifiedInChild.Remove(row);

            _addedInChild.Add(row);
        }

        /// <summary>
        /// OnChangedInChild.
        /// </summary>
        /// <param name="row">row.</param>
		public void OnChangedInChild(Row row)
        {
            // Если, например, добавили строку, но дочерняя строка была изменена, то ничего не должно произойти
            if (_addedInChild.Contains(row))
                return;

            // -----
            if (_modifiedInChild.Contains(row))
                return;

            // -----
            _modifiedInChild.Add(row);
        }

        /// <summary>
        /// OnDeletedInChild.
        /// </summary>
        /// <param name="row">row.</param>
		public void OnDeletedInChild(Row row)
        {

            // Child additions and edits of the row are dropped before it is recorded as deleted.
            if (_addedInChild.Contains(row))
                _addedInChild.Remove(row);
            if (_modifiedInChild.Contains(row))
                _modifiedInChild.Remove(row);

            // -----
            if (_deletedInChild.Contains(row))
                return;

            // -----
            // Проверяем, а не была ли она удалена непосредственно
            Row oldRow = _deletedRows.Get(row.Uid);
            // A row deleted directly is already going to be sent as a deletion.
            if (oldRow != null)
                // Already deleted directly
                return;

            // Проверяем, а не содержится ли эта строка в списке измененных
            oldRow = _modifiedRows.Get(row.Uid);
            // A row edited directly here moves to the direct deletions; any other row is recorded
            // as a child deletion.
            if (oldRow != null)
            {
                _modifiedRows.Remove(oldRow);
                _deletedRows.Add(oldRow);
            }
            else // Это был pure child
                _deletedInChild.Add(row);
        }

        /// <summary>
        /// internalIndex is a position among added rows in OriginalIndex order, as worked out by
        /// _getRow.
        /// </summary>
        public Row GetAddedRow(int internalIndex)
        {
            // -----
            return _addedRows.Get(internalIndex);
        }

        /// <summary>
        /// Looks up by original index, so it finds only edited rows whose OriginalIndex matches the
        /// index _getRow computed.
        /// </summary>
        public Row GetModifiedRow(int originalIndex)
        {
            // -----
            return _modifiedRows.GetByOriginalIndex(originalIndex);
        }

        /// <summary>
        /// Maps a visible index to an original index by stepping over the original indices of
        /// deleted rows.
        /// </summary>
        public int GetOriginalIndex(int rowIndex)
        {
            // -----
            int result = _deletedRows.RecalcIndex(rowIndex);

            // -----
            return result;
        }

        /// <summary>
        /// Получить строки для выгрузки на сервер.
        /// </summary>
        /// <returns></returns>
        public RowCollection GetAddedRows()
        {
            // -----
            RowCollection result = new RowCollection();

            // -----
            for (int i = 0; i < _addedRows.Count; i++)
                result.Add(_addedRows.Get(i));

            // -----
            foreach (Row row in _addedInChild)
                result.Add(row);

            // -----
            return result;
        }

        /// <summary>
        /// Получить строки для выгрузки на сервер.
        /// </summary>
        /// <returns></returns>
		public string[] GetDeletedRows()
        {
            // -----
            // Adding some space for deleted in child
            List<string> result = new List<string>(_deletedRows.Count + _deletedInChild.Count);

            // -----
            for (int i = 0; i < _deletedRows.Count; i++)
                result.Add(_deletedRows.Get(i).Uid);

            // -----
            foreach (Row row in _deletedInChild)
                if (!result.Contains(row.Uid))
                    result.Add(row.Uid);

            // -----
            return result.ToArray();
        }

        /// <summary>
        /// GetModifiedRows.
        /// </summary>
        /// <returns>RowCollection.</returns>
		public RowCollection GetModifiedRows()
        {
            // -----
            RowCollection result = new RowCollection(); ;

            // -----
            for (int i = 0; i < _modifiedRows.Count; i++)
                result.Add(_modifiedRows.Get(i));

            // -----
            foreach (Row row in _modifiedInChild)
                result.Add(row);

            // -----
            return result;
        }
    }
}
