/*
 * Wraps a table description and answers reads by combining up to three sources: the same-named
 * table in the current document, a server table and a local table. Both backing tables are created
 * on first use and kept until Dispose. Lookups check the document table first, then walk the
 * table's search order, sending server or ERP modes to the server table and other modes to local
 * rows, and stop at the first source that yields a result. Collection results are joined with the
 * document rows through MergeResults. Writes reach only the local table, and transactions apply
 * only to SQL tables.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Summary description for HybridTable.
    /// </summary>
    [Intellisense(true)]
    public class HybridTable : ITable, IQueryable, IDisposable
    {
        /// <summary>
        /// Required description that every property and lookup reads; the constructors reject null,
        /// so it is never null.
        /// </summary>
        private DocumentTableInfo _dti = null;
        /// <summary>
        /// Local table, created on first access through LocalTable; disposed and cleared by
        /// Dispose.
        /// </summary>
        private DocumentTable _local = null;
        private ServerTable _server = null;
        /// <summary>
        /// Optional document passed to the second constructor; when null, the Document property
        /// falls back to the active session.
        /// </summary>
        private Document document;

        public HybridTable(DocumentTableInfo dti)
        {
            if (dti == null)
                throw new ArgumentNullException("dti");

            _dti = dti;
        }

        public HybridTable(Document document, DocumentTableInfo dti)
        {
            if (dti == null)
                throw new ArgumentNullException("dti");

            _dti = dti;
            // May be null; lookups then use the active session's document, if there is one.
            this.document = document;
        }

        [Intellisense(false)]
        public Document Document
        {
            get
            {
                // An explicitly supplied document takes precedence over the active session's
                // document; null is returned when neither exists, and lookups then skip the
                // document stage.
                if (document != null)
                    return document;
                if (ActionSession.ActiveSession != null)
                    return ActionSession.ActiveSession.Document;
                return null;
            }
        }

        [Intellisense(false)]
        public Alnotor.Warehouse.DocumentTableInfo Info
        {
            get { return _dti; }
        }

        // ITable Members

        public string Name
        {
            get { return Info.Name; }
        }

        public string Uni
        {
            get { return Info.Uni; }
        }

        public bool OnlyLocal
        {
            get { return Info.OnlyLocal; }
        }

        public bool ServerSide
        {
            get { return Info.ServerSide; }
        }

        public bool ErpSide
        {
            get { return Info.ErpSide; }
        }

        public bool DeviceSide
        {
            get { return Info.DeviceSide; }
        }

        public bool ServerSearchPriority
        {
            get { return Info.ServerSearchPriority; }
        }

        public bool DeviceSearchPriority
        {
            get { return Info.DeviceSearchPriority; }
        }

        [Intellisense(false)]
        public DataSearchModeCollection SearchOrder
        {
            get { return Info.SearchOrder; }
        }

        [Intellisense(false)]
        public FieldInfoCollection Fields
        {
            get { return Info.Fields; }
        }

        public string Version
        {
            get
            {
                // Server-side tables ask the server for the value first; a null answer falls back
                // to the local table's version.
                if (_dti.ServerSideTable)
                {
                    object res = ServerTable.GetTablePropertyValue("Version");
                    if (res != null)
                        return res.ToString();
                }

                return LocalTable.Version;
            }
        }

        public DateTime LastChangeDate
        {
            get
            {
                if (_dti.ServerSideTable)
                {
                    // The server value is parsed from its string form with DateTime.Parse, so a
                    // string that cannot be parsed throws instead of falling back to the local
                    // date.
                    object res = ServerTable.GetTablePropertyValue("LastChangeDate");
                    if (res != null)
                        return DateTime.Parse(res.ToString());
                }
                return LocalTable.LastChangeDate;
            }
        }

        public int Count
        {
            get
            {
                // Uses ServerHosted rather than ServerSideTable, so a table on both sides without
                // server priority counts its local rows.
                if (ServerHosted)
                    return ServerTable.Count;
                return LocalTable.Count;
            }
        }

        [Intellisense(false)]
        public ICollection Rows
        {
            get { return GetRows(); }
        }

        [Intellisense(false), Alnotor.DataCollection.Xml.XmlSerializable(Alnotor.DataCollection.Xml.XmlSerializationType.Ignore)]
        public bool ServerHosted
        {
            get
            {
                // Server priority only matters when the table also exists on the server; a table
                // with no device side is always treated as server-hosted. For example, with
                // DeviceSideTable true and ServerSearchPriority false the result is false.
                if (_dti.ServerSearchPriority && _dti.ServerSideTable) return true;
                if (!_dti.DeviceSideTable) return true;
                return false;
            }
        }

        [Intellisense(false)]
        public object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            object res = null;
            // Rows already in the current document win over any stored or server row.
            if (Document != null)
            {
                DocumentTable docTable = Document.Tables.FindByName(_dti.Name);
                if (docTable != null)
                {
                    res = dq.SelectLine(docTable.Rows, localScope);
                    if (res != null)
                        return res;
                }
            }

            // Modes are tried in the configured order. Because the loop continues only while res
            // is null, a skipped mode (wrong side for this table) leaves res null.
            var modes = _dti.SearchOrder.GetCombinedModes();
            for (int i = 0; i < modes.Length; i++)
            {
                if (modes[i].HasServerOrErp())
                {
                    if (_dti.ServerSideTable)
                        res = ServerTable.SelectLine(localScope, dq, modes[i].ToCombinedString());
                }
                else
                {
                    if (_dti.DeviceSideTable)
                        res = dq.SelectLine(LocalTable.Rows, localScope);
                }

                if (res != null)
                    break;
            }
            return res;
        }

        /// <summary>
        /// Unlike SelectLine, the document result does not end the search; it is merged with the
        /// first non-empty result from the search order.
        /// </summary>
        [Intellisense(false)]
        public ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            ICollection docRes = SelectLinesFromDocTable(localScope, dq);
            ICollection res = null;
            var modes = _dti.SearchOrder.GetCombinedModes();
            for (int i = 0; i < modes.Length; i++)
            {
                if (modes[i].HasServerOrErp())
                {
                    if (_dti.ServerSideTable)
                        res = ServerTable.SelectLines(localScope, dq, modes[i].ToCombinedString());
                }
                else
                {
                    if (_dti.DeviceSideTable)
                        res = dq.SelectLines(LocalTable.Rows, localScope);
                }

                // An empty collection counts as no result, so the next mode is tried; if every
                // mode is empty, the last assignment is what gets merged.
                if (res != null && res.Count > 0)
                    break;
            }

            // Document rows come first in the merged result; if the document yielded nothing, the
            // source result is returned unchanged, possibly null.
            res = MergeResults(docRes, res);

            return res;
        }

        [Intellisense(false)]
        ICollection SelectLinesServerPriority(ILocalScope localScope, DocumentQuery dq)
        {
            // The server table is queried without a mode string. Local rows are used only when the
            // server result is null or empty, or when the table has no server side.
            ICollection res = null;
            if (_dti.ServerSideTable)
                res = ServerTable.SelectLines(localScope, dq);

            if (_dti.DeviceSideTable)
                if (res == null || res.Count == 0)
                    res = dq.SelectLines(LocalTable.Rows, localScope);
            return res;
        }

        [Intellisense(false)]
        ICollection SelectLinesDevicePriority(ILocalScope localScope, DocumentQuery dq)
        {
            // Mirror of SelectLinesServerPriority: local rows first, with the server queried only
            // when they produce nothing.
            ICollection res = null;
            if (_dti.DeviceSideTable)
                res = dq.SelectLines(LocalTable.Rows, localScope);

            if (_dti.ServerSideTable)
                if (res == null || res.Count == 0)
                    res = ServerTable.SelectLines(localScope, dq);
            return res;
        }

        [Intellisense(false)]
        ICollection SelectLinesFromDocTable(ILocalScope localScope, DocumentQuery dq)
        {
            // Returns null both when there is no document and when the document has no table of
            // this name.
            if (Document != null)
            {
                DocumentTable docTable = Document.Tables.FindByName(_dti.Name);
                if (docTable != null)
                {
                    return dq.SelectLines(docTable.Rows, localScope);
                }
            }
            return null;
        }

        [Intellisense(false)]
        public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            // Deletion works only on the local rows and never touches the document table or the
            // server.
            if (this._dti.DeviceSideTable)
            {
                return this.LocalTable.Rows.DeleteLines(localScope, dq);
            }

            throw new Exception(LR.Get("Deleting rows from the server table is not supported"));
        }

        [Intellisense(false)]
        public object Find(string strFieldName, object objValue)
        {
            // Same order as SelectLine: the document table, then each search mode until a non-null
            // row is found.
            object res = null;
            if (Document != null)
            {
                DocumentTable docTable = Document.Tables.FindByName(_dti.Name);
                if (docTable != null)
                {
                    res = docTable.Find(strFieldName, objValue);
                    if (res != null)
                        return res;
                }
            }

            var modes = _dti.SearchOrder.GetCombinedModes();
            for (int i = 0; i < modes.Length; i++)
            {
                if (modes[i].HasServerOrErp())
                {
                    if (_dti.ServerSideTable)
                        res = ServerTable.Find(strFieldName, objValue, modes[i].ToCombinedString());
                }
                else
                {
                    if (_dti.DeviceSideTable)
                        res = LocalTable.Find(strFieldName, objValue);
                }

                if (res != null)
                    break;
            }
            return res;
        }

        public ICollection FindByField(string fieldName, object value)
        {
            // Document matches are collected but do not end the search; they are merged with the
            // first non-empty result from the search modes, as in SelectLines.
            ICollection res = null;
            ICollection docRes = null;
            if (Document != null)
            {
                DocumentTable docTable = Document.Tables.FindByName(_dti.Name);
                if (docTable != null)
                {
                    docRes = docTable.FindByField(fieldName, value);
                }
            }

            var modes = _dti.SearchOrder.GetCombinedModes();
            for (int i = 0; i < modes.Length; i++)
            {
                if (modes[i].HasServerOrErp())
                {
                    if (_dti.ServerSideTable)
                        res = FindByFieldFromServer(fieldName, value, modes[i].ToCombinedString());
                }
                else
                {
                    if (_dti.DeviceSideTable)
                        res = LocalTable.FindByField(fieldName, value);
                }

                if (res != null && res.Count > 0)
                    break;
            }

            res = MergeResults(docRes, res);

            return res;
        }

        public object FindFirstByField(string fieldName, object value)
        {
            // Delegates to Find, so it follows the same document-first search order.
            return Find(fieldName, value);
        }

        [Intellisense(false)]
        public bool Persist()
        {
            // Short-circuit order matters: server-only and SQL tables return false without
            // touching LocalTable, which would otherwise create the local table.
            return _dti.DeviceSideTable && !_dti.IsSQLTable && TableStorage.Persist(LocalTable);
        }

        [Intellisense(false)]
        public Row AddNew()
        {
            if (_dti.DeviceSideTable)
            {
                // Unlike CreateRow, the new row gets no parent table here; it is only added to the
                // local rows.
                Row res = new Row();
                LocalTable.Rows.Add(res);
                return res;
            }
            throw new Exception(LR.Get("Adding a row to the server table is not supported"));
        }

        // Для аналогичности с другими коллекциями
        public Row CreateRow()
        {
            // The row gets this table as its parent but is not added to any rows; the caller must
            // pass it to Add.
            Row row = new Row();
            row.InternalSetParentTable(this);
            return row;
        }

        public void Add(Row row)
        {
            if (_dti.DeviceSideTable)
            {
                LocalTable.Rows.Add(row);
                return;
            }
            throw new Exception(LR.Get("Adding a row to the server table is not supported"));
        }

        public void Remove(Row row)
        {
            if (_dti.DeviceSideTable)
            {
                LocalTable.Rows.Remove(row);
                return;
            }
            throw new Exception(LR.Get("Deleting a row from a server table is not supported"));
        }

        public int Remove(Alnotor.Warehouse.RowCollection rows)
        {
            if (_dti.DeviceSideTable)
            {
                return LocalTable.Remove(rows);
            }
            throw new Exception(LR.Get("Deleting rows from the server table is not supported"));
        }

        [Intellisense(false)]
        public void Hash()
        {
            // Tables with no device side are silently skipped.
            if (_dti.DeviceSideTable)
                LocalTable.Rows.Hash(this);
        }

        [Intellisense(false)]
        private ServerTable ServerTable
        {
            get
            {
                // Created from the table description on first use and reused until Dispose clears
                // it.
                if (_server == null)
                    _server = new ServerTable(_dti);
                return _server;
            }
        }

        [Intellisense(false)]
        private DocumentTable LocalTable
        {
            get
            {
                if (_local == null)
                {
                    // SQL tables start from a new DocumentTable with only the table's name; other
                    // tables are obtained from TableStorage.
                    if (_dti.IsSQLTable)
                    {
                        _local = new DocumentTable(_dti.Name);
                    }
                    else
                    {
                        _local = TableStorage.GetTable(_dti);
                    }
                }
                return _local;
            }
        }

        ICollection GetRows()
        {
            ICollection res = null;
            // Follows the same ServerHosted rule as Count, so Rows and Count always describe the
            // same source.
            if (ServerHosted)
                res = ServerTable.Rows;
            else
                res = LocalTable.Rows;
            return res;
        }

        private string GetDefaultEnvironmentTableFileName()   
        {
            // All three transaction methods build the file name here, so begin, commit and
            // rollback address the same file: DocumentsPath, then "Tables", then the name
            // SQLiteTableFile derives from the table name.
            DocumentTableInfo dti = this.Info;
            string environmentTablesFolder = Path.Combine(PathConfiguration.DocumentsPath, "Tables");
            string environmentTableFileName = Path.Combine(environmentTablesFolder,
                                                    SQLiteTableFile.GetEnvironmentTableFileName(dti.Name));
            return environmentTableFileName;
        }

        public bool BeginTransaction()
        {
            // Non-SQL tables report false instead of throwing.
            if (!this._dti.IsSQLTable) { return false; }
            string fileName = this.GetDefaultEnvironmentTableFileName();
            try
            {
                // The returned file object is not kept; success means only that the open call did
                // not throw. Any exception is logged and turned into false.
                SQLiteTableFile tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(fileName, this._dti, SQLiteFile.OpenType.ReadWrite, true);
                return true;
            }
            catch (Exception ex) { Log.Write (LR.GetLog("Ошибка применения транзакции."), ex, Log.LogType.TraceNG); return false; }
        }

        public bool CommitTransaction()
        {
            if (!this._dti.IsSQLTable) { return false; }
            string fileName = this.GetDefaultEnvironmentTableFileName();
            // Commit and rollback go to the shared transaction manager and are keyed by the same
            // file name that BeginTransaction opened.
            return SQLiteTransactionManager.Instance.CommitTrans(fileName);
        }

        public bool RollbackTransaction()
        {
            if (!this._dti.IsSQLTable) { return false; }
            string fileName = this.GetDefaultEnvironmentTableFileName();
            return SQLiteTransactionManager.Instance.RollbackTrans(fileName);
        }

        private ICollection FindByFieldFromServer(string strFieldName, object objValue, string modeStr)
        {
            // Builds a query with the single field and value as its Where entry and runs it
            // through the normal server query path with the active session as the scope.
            var dq = new DocumentQuery();
            dq.Where.Add(strFieldName, objValue);
            return ServerTable.SelectLines(ActionSession.ActiveSession, dq, modeStr);            
        }

        /// <summary>
        /// Returns first alone when second is null or empty, and second unchanged (possibly null)
        /// when first is null or empty. When both contain items, two RowCollections are wrapped in
        /// a MergedRowCollection without copying. Any other pair is copied into an object array,
        /// first's items before second's: for example, 2 items and 3 items give a 5-element array.
        /// </summary>
        internal static ICollection MergeResults(ICollection first, ICollection second)
        {
            ICollection res = null;
            if (first != null && first.Count > 0)
            {
                if (second == null || second.Count == 0)
                {
                    res = first;
                }
                else
                {
                    if (first is RowCollection && second is RowCollection)
                    {
                        return new MergedRowCollection(first as RowCollection, second as RowCollection);
                    }
                    else
                    {
                        var objRes = new object[first.Count + second.Count];
                        int i = 0;
                        foreach (var o in first)
                            objRes[i++] = o;
                        foreach (var o in second)
                            objRes[i++] = o;
                        res = objRes;
                    }
                }
            }
            else
            {
                res = second;
            }
            return res;
        }

        #region IDisposable Members

        [Intellisense(false)]
        public void Dispose()
        {
            // The local table is disposed, but the server table is only released. Either one is
            // created again by the next access that needs it.
            if (this._local != null)
            {
                this._local.Dispose();
                this._local = null;
            }
            if (this._server != null)
            {
                this._server = null;
            }
        }

        #endregion
    }
}
