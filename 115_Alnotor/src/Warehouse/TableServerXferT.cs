/*
 * Exposes table operations by sending them to a server data store as serialized text and turning
 * the text that comes back into table objects. Reads, queries, delta application and table
 * replacement each go out as a single request through DataStorage, with storageConnector doing the
 * serialization. Bulk upload follows a fixed order: BeginUploadTable, then any number of
 * UploadTableRows calls, then EndUploadTable, or ResetUpload to abandon it. Between those calls,
 * each table's pending rows live in a cache node held in _cacheStorage and keyed by table name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Alnotor.Warehouse
{
    using System.Runtime.InteropServices;
    using Alnotor.Warehouse.Com.ExchangeHelpers;

    public class TableServerExchanger : ServerExchangerBase, ITableExchanger
    {
        //Кэш строк выгружаемых таблиц
        private TableUploadServerRowsCacheStorage _cacheStorage = new TableUploadServerRowsCacheStorage();

        public TableServerExchanger(Alnotor.Infrastructure.AppInstance currentApp, StorageConnector storageConnector)
            : base(currentApp, storageConnector)
        {
        }

        public TableServerExchanger(string strServerUrl, StorageConnector storageConnector)
            : base(strServerUrl, storageConnector)
        {
        }

        /// <summary>
        /// Отправляет накопленные в кэше строки на сервер и очищает кэш
        /// </summary>
        /// <param name="node">Узел кэша таблицы</param>
        private void ProcessRowsCache(TableUploadServerRowsCacheNode node)
        {
            // An empty cache makes no server call, so flushing after every batch costs nothing
            // when the batch size divides evenly.
            if (node.RowsCache.Count <= 0)
                return;
            string rowsText = storageConnector.SaveObjectToString(node.RowsCache);
            this.DataStorage.UploadTableRows(node.TableName, rowsText);
            // The cache is cleared only after the server call returns, so rows from a failed send
            // stay in the node until the caller removes it.
            node.RowsCache.Clear();
        }

        /// <summary>
        /// Строит запрос отбора строк по равенству значения поля
        /// </summary>
        private static DocumentQuery CreateFieldQuery(string tableName, string fieldName, object value)
        {
            // Builds an equality query on one field. For fieldName "Code" and value 5, the where
            // text is "Item.Code == @0" and parameter 0 carries 5.
            DocumentQuery query = new DocumentQuery();
            query.From = tableName;
            query.QueryParameters.Add(new DocumentQueryInternalParameter(0, value));
            query.WhereExpression = string.Format("Item.{0} == @0", fieldName);
            return query;
        }

        public DocumentTable GetTable(string strTableName)
        {
            string tableText = this.DataStorage.GetTable(strTableName);
            // If the text does not deserialize to a DocumentTable, the result is null.
            return storageConnector.LoadObjectFromString(tableText) as DocumentTable;
        }

        public string GetVersion(string tableName)
        {
            return this.DataStorage.GetTableVersion(tableName);
        }

        public void BeginUploadTable(string tableName, bool overwrite)
        {
            // A table that already has a cache node is mid-upload, so a second begin for it is
            // refused.
            TableUploadServerRowsCacheNode node = _cacheStorage.Get(tableName);
            if (node != null)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
            node = new TableUploadServerRowsCacheNode(tableName);
            // The node is added before the server call. If BeginUploadTable throws, the node is
            // removed again.
            _cacheStorage.Add(node);
            try
            {
                // UploadStarted is set below only after the server accepts the start, so a node
                // left behind by a failed start still counts as not started.
                this.DataStorage.BeginUploadTable(tableName, overwrite);
            }
            catch
            {
                _cacheStorage.Remove(tableName);
                throw;
            }
            node.UploadStarted = true;
        }

        public void UploadTableRows(string tableName, RowCollection rows)
        {
            TableUploadServerRowsCacheNode node = _cacheStorage.Get(tableName);
            // Uploads are checked per table name. Rows for a table with no started upload are
            // rejected even if other tables are uploading.
            if (node == null || !node.UploadStarted)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
            try
            {
                foreach (Row row in rows)
                {
                    // Rows go out in chunks of ROWS_CACHE_SIZE. For 120000 rows in one call, the
                    // server receives 50000, 50000 and then 20000 from the flush after the loop.
                    node.RowsCache.Add(row);
                    if (node.RowsCache.Count >= TableUploadServerRowsCacheNode.ROWS_CACHE_SIZE)
                        ProcessRowsCache(node);
                }
                ProcessRowsCache(node);
            }
            catch
            {
                // Any failure discards the node, so the caller must call BeginUploadTable again
                // before uploading more rows for this table.
                _cacheStorage.Remove(tableName);
                throw;
            }
        }

        public void EndUploadTable(string tableName)
        {
            TableUploadServerRowsCacheNode node = _cacheStorage.Get(tableName);
            if (node == null || !node.UploadStarted)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
            try
            {
                ProcessRowsCache(node);
                // Remaining rows are sent before the server is told the upload is complete. The
                // finally block drops the node even if either call fails.
                this.DataStorage.EndUploadTable(tableName);
            }
            finally
            {
                _cacheStorage.Remove(tableName);
            }
        }

        public void ResetUpload(string tableName)
        {
            // The server is asked to reset whether or not a local node exists. The node is removed
            // only if that call returns.
            this.DataStorage.ResetUploadTable(tableName);
            _cacheStorage.Remove(tableName);
        }

        public DocumentTableInfo GetDocumentTableInfo(string tableName)
        {
            string infoText = this.DataStorage.GetDocumentTableInfo(tableName);
            // A null or empty reply means the server knows no such table, and null is returned.
            if (string.IsNullOrEmpty(infoText))
                return null;
            else
                return storageConnector.LoadObjectFromString(infoText) as DocumentTableInfo;
        }

        public IDataPageRetriever GetTableDataPageRetriever(string tableName)
        {
            // No data is fetched here. The retriever receives the table name and the data store
            // and uses them itself.
            return new ServerTableDataPageRetriever(tableName, this.DataStorage, storageConnector);
        }

        public void ApplyChangesToTable(string tableName, RowCollection added, RowCollection changed, string[] removedUids)
        {
            TableUploadServerRowsCacheNode node = _cacheStorage.Get(tableName);
            // A node that exists but has not been marked as started does not block applying
            // changes.
            if (node != null && node.UploadStarted)
                throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
            this.DataStorage.ApplyChangesToTable(tableName, storageConnector.Serializer.Serialize(added), storageConnector.Serializer.Serialize(changed), removedUids);
        }

        public IDataPageRetriever FindTableRows(string tableName, string fieldName, object value)
        {
            DocumentQuery query = CreateFieldQuery(tableName, fieldName, value);
            return SelectTableRows(tableName, query);
        }

        public IDataPageRetriever SelectTableRows(string tableName, DocumentQuery documentQuery)
        {
            // Both an empty reply and a result that is not a list give an empty retriever rather
            // than null.
            string linesText = this.DataStorage.SelectTableLines(tableName, storageConnector.SaveObjectToString(documentQuery), "");
            if (linesText == "")
                return new ListDataPageRetriever(new RowCollection());
            IList lines = storageConnector.LoadObjectFromString(linesText) as IList;
            if (lines == null)
                return new ListDataPageRetriever(new RowCollection());
            RowCollection rows = lines as RowCollection;
            // A remote proxy collection is paged through the data store. Any other list is wrapped
            // locally as is.
            if (rows != null && rows.IsRemoteProxyCollection)
                return new CollectionBaseDataPageRetriever(rows, this.DataStorage, storageConnector);
            else
                return new ListDataPageRetriever(lines);
        }

        public Row FindTableRow(string tableName, string fieldName, object value)
        {
            DocumentQuery query = CreateFieldQuery(tableName, fieldName, value);
            // Uses the same field query as FindTableRows but asks the server for a single line. An
            // empty reply gives null.
            string lineText = this.DataStorage.SelectTableLine(tableName, storageConnector.SaveObjectToString(query), "");
            if (lineText == "")
                return null;
            else
                return storageConnector.LoadObjectFromString(lineText) as Row;
        }

        public void ClearTable(string tableName)
        {
            // Unlike the other operations, clearing goes through storageConnector rather than
            // DataStorage.
            storageConnector.ClearTable(tableName);
        }

        public void SetTables(DocumentTableCollection tables, bool completeReplace)
        {
            // The whole collection is serialized and sent in one request, and completeReplace is
            // passed to the server unchanged.
            string tablesText = storageConnector.SaveObjectToString(tables);
            this.DataStorage.SetTables(tablesText, completeReplace);
        }
    }

    /// <summary>
    /// Holds one table's pending rows and whether the server has accepted the start of its upload.
    /// </summary>
    [ComVisible(false)]
    public class TableUploadServerRowsCacheNode
    {
        //Количество строк в кэше, по достижении которого строки отправляются на сервер
        public const Int32 ROWS_CACHE_SIZE = 50000;
        //Имя таблицы        
        String _tableName;
        //Кэш
        RowCollection _rowsCache = new RowCollection();
        //Состояние выгрузки RowCollection-а
        Boolean _uploadStarted = false;
        //Конструктор
        public TableUploadServerRowsCacheNode(String tableName)
        {
            _tableName = tableName;
        }
        //Кэш
        public RowCollection RowsCache
        {
            get { return _rowsCache; }
        }
        //Состояние выгрузки RowCollection-а
        public Boolean UploadStarted
        {
            get { return _uploadStarted; }
            set { _uploadStarted = value; }
        }
        //Имя ключа
        public String TableName
        {
            get { return _tableName; }
        }
    }
    /// <summary>
    /// Maps table names to cache nodes using the dictionary's default string comparison, which is
    /// case-sensitive.
    /// </summary>
    [ComVisible(false)]
    public class TableUploadServerRowsCacheStorage
    {
        //Список узлов кэша, которые хранятся согласно имени таблицы
        Dictionary<String, TableUploadServerRowsCacheNode> _nodes = new Dictionary<String, TableUploadServerRowsCacheNode>();
        //Получение узла списка
        public TableUploadServerRowsCacheNode Get(String tableName)
        {
            TableUploadServerRowsCacheNode ret = null;
            // A name with no node gives null, while a null name makes TryGetValue throw.
            if (_nodes.TryGetValue(tableName, out ret))
                return ret;
            else
                return null;
        }
        //Добавление нового узла в список
        public void Add(TableUploadServerRowsCacheNode node)
        {
            TableUploadServerRowsCacheNode ret = null;
            // A duplicate table name throws a translated internal error, and the existing node is
            // left in place.
            if (_nodes.TryGetValue(node.TableName, out ret))
                throw new Exception(String.Format(MultiLang.TR.Translate("AZ6tVQ-221", "Internal error. The row cache object for the '{0}' table already exists."), node.TableName));
            else
                _nodes.Add(node.TableName, node);
        }

        //Очищает весь список
        public void Clear()
        {
            _nodes.Clear();
        }

        //Удаляет узел с данным именем из списка
        public void Remove(String tableName)
        {
            // Removing a name that is not present does nothing, so the failure and finally paths
            // can call this unconditionally.
            _nodes.Remove(tableName);
        }
    }

   

}
