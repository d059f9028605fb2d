/*
 * Presents one table definition through a single interface that reads from three places: rows of
 * the bound document, a local copy on the device, and rows returned by an external-system request
 * event. The lookups search the document table first. They then search the local copy when the
 * table info is marked server-side, then the external system when it is marked ERP-side, and
 * finally fall back to the local copy; multi-row results are combined by MergeResults with the
 * document rows ahead. The local copy is either an SQLite environment file under
 * DocumentsPath/Tables or a table held by TableStorage, chosen by IsSQLTable, and the lazily
 * created LocalTable receives all direct edits. Uploads go through the runtime context's
 * TablesManager in the order BeginUpdate, Update, EndUpdate, and the upload is reset when starting
 * or finishing fails.
 */
using System.Collections;
using Alnotor.Parsing;
using System;
using System.Linq;
using Alnotor;
using Alnotor.Warehouse.Compact;
using System.ComponentModel;
using Alnotor.Warehouse.SQLite;
using System.IO;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Гибридная таблица
    /// </summary>
    /// <remarks>Позволяет обращаться к локальным и серверным данным из одного интерфейса</remarks>
    public class HybridTable : ITable, Compact.IQueryable
    {
        /// <summary>
        /// The table info is required because every member reads its name or flags; with no
        /// document given, the Document property falls back to the active session's document.
        /// </summary>
        public HybridTable(DocumentTableInfo dti)
        {
            if (dti == null)
                throw new ArgumentNullException("dti");
            _dti = dti;
        }

        /// <summary>
        /// Binds the table to a fixed document, which the Document property returns ahead of the
        /// active session's document; the document may be null, the table info may not.
        /// </summary>
        public HybridTable(Document document, DocumentTableInfo dti)
        {
            if (dti == null)
                throw new ArgumentNullException("dti");
            this.document = document;
            _dti = dti;
        }

        #region ITable Members

        /// <summary>
        /// Carries the overwrite mode from a successful BeginUpdate to EndUpdate so that EndUpload
        /// finishes with the mode the upload was started in; it stays true until BeginUpdate
        /// succeeds.
        /// </summary>
        private bool _overwrite = true;

        /// <summary>
        /// Начало загрузки таблицы
        /// </summary>
        /// <param name="overwrite">режим перезаписи (или удаления)</param>
        [Intellisense(true, ContextInfo = ContextInfo.opAll)]
        public bool BeginUpdate(bool overwrite)
        {
            try
            {
                // The upload is keyed by the table name, and _overwrite is stored only after
                // BeginUpload returns, so a failed start keeps the previous mode.
                BaseRuntimeContext.Current.TablesManager.BeginUpload(this.Name, overwrite);
                _overwrite = overwrite;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the pending upload for this name is reset, so the
                // caller gets false instead of an exception and can start again.
                Log.Write(ex);
                BaseRuntimeContext.Current.TablesManager.ResetUpload(this.Name);
                return false;
            }
        }

        [Intellisense(true, ContextInfo = ContextInfo.opAll)]
        public bool ResetUpdate()
        {
            try
            {
                // Discards any pending upload for this table name; a failure is logged and
                // reported as false.
                BaseRuntimeContext.Current.TablesManager.ResetUpload(this.Name);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// Окончание загрузки таблицы
        /// </summary>
        [Intellisense(true, ContextInfo = ContextInfo.opAll)]
        public bool EndUpdate()
        {
            try
            {
                // Finishes with the mode saved by BeginUpdate; on failure the upload is reset, so
                // a new BeginUpdate is needed before sending rows again.
                BaseRuntimeContext.Current.TablesManager.EndUpload(this.Name, _overwrite);                
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                BaseRuntimeContext.Current.TablesManager.ResetUpload(this.Name);
                return false;
            }
        }

        [Intellisense(true, ContextInfo = ContextInfo.opAll)]
        public bool Update(RowCollection rows)
        {
            try
            {
                // Sends the rows into the upload opened by BeginUpdate; unlike BeginUpdate and
                // EndUpdate, a failure here only returns false and leaves the upload pending.
                BaseRuntimeContext.Current.TablesManager.Upload(this.Name, rows);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        [Intellisense(true, ContextInfo = ContextInfo.opAll)]
        public bool Update(Row row)
        {
            try
            {
                // The single row is wrapped in a new collection so it goes through the same Upload
                // call as the batch overload.
                var rows = new RowCollection();
                rows.Add(row);
                BaseRuntimeContext.Current.TablesManager.Upload(this.Name, rows);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Документ, к которому привязана таблица
        /// </summary>
        public Document Document
        {
            get
            {
                // An explicitly bound document wins; otherwise the active session's document is
                // used, and null makes every lookup skip the document step.
                if (document != null)
                    return document;
                else
                {
                    if (ActionSession.ActiveSession != null)
                        return ActionSession.ActiveSession.Document;
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Информация о таблице
        /// </summary>
        public DocumentTableInfo Info
        {
            get { return _dti; }
        }

        /// <summary>
        /// Обновить локальную копию таблицы
        /// </summary>
        public void NewVersion()
        {
            // For SQL tables the environment file is opened read-write and its table gets a new
            // version, with the using block releasing the file afterwards; other tables are taken
            // from TableStorage, and nothing happens when no table with that name is stored.
            if (_dti.IsSQLTable)
            {
                var fileName = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"),
                    SQLiteTableFile.GetEnvironmentTableFileName(_dti.Name));
                using (var envFile = SQLiteFile.GetEnvironmentTableFileByFileName(fileName, _dti, SQLiteFile.OpenType.ReadWrite))
                {
                    envFile.EnvironmentTable.NewVersion();
                }
            }
            else
            {
                var table = TableStorage.GetTable(_dti.Name);
                if (table == null)
                    return;
                // Locks the shared stored table, the same object the in-memory lookups in
                // TrySelectFirstFromLocal and TrySelectFromLocal lock on.
                lock (table)
                    table.NewVersion();
            }
        }

        /// <summary>
        /// Обновить локальную таблицу
        /// </summary>
        public void UpdateVersion()
        {
            // The version changes first and Persist then writes it; for SQL tables Persist writes
            // nothing, so only the change made inside the environment file applies.
            this.NewVersion();
            this.Persist();
        }

        private string GetDefaultEnvironmentTableFileName()
        {
            DocumentTableInfo dti = this.Info;
            // Builds DocumentsPath/Tables plus this table's environment file name, the same path
            // the other SQL members compute inline.
            var filename = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(dti.Name));
            return filename;
        }

        /// <summary>
        /// Начало транзакции
        /// </summary>
        /// <returns></returns>
        public bool BeginTransaction()
        {
            // Transactions are supported only for SQL-backed tables; all other tables return false
            // without doing anything.
            if (!_dti.IsSQLTable)
                return false;
            var tableFilename = GetDefaultEnvironmentTableFileName();
            try
            {
                // Opens the environment file read-write with the extra true argument and keeps no
                // reference to it; commit and rollback later find the transaction by the same file
                // path. Failures are logged and reported as false.
                SQLiteFile.GetEnvironmentTableFileByFileName(tableFilename, _dti, SQLiteFile.OpenType.ReadWrite, true);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Ошибка применения транзакции."), ex);
                return false;
            }
        }

        /// <summary>
        /// Подтверждение транзакции. 
        /// Локальные данные записываются в базу данных
        /// </summary>
        /// <returns></returns>
        public bool CommitTransaction()
        {
            if (!_dti.IsSQLTable)
                return false;
            var tableFilename = GetDefaultEnvironmentTableFileName();
            // SQLiteTransactionManager identifies the transaction by the file path alone, so this
            // path must match the one used in BeginTransaction.
            return SQLiteTransactionManager.Instance.CommitTrans(tableFilename);
        }

        /// <summary>
        /// Отмена транзакции. 
        /// Восстанавливает локаьные данные из состояния базы данных
        /// </summary>
        /// <returns></returns>
        public bool RollbackTransaction()
        {
            if (!_dti.IsSQLTable)
                return false;
            var tableFilename = GetDefaultEnvironmentTableFileName();
            return SQLiteTransactionManager.Instance.RollbackTrans(tableFilename);
        }

        /// <summary>
        /// Версия таблицы
        /// </summary>
        public string Version
        {
            get
            {
                string result;
                // SQL tables read the version from the environment file, opened read-write and
                // released by the using block; other tables return the local copy's version
                // directly.
                if (_dti.IsSQLTable)
                {
                    var fileName = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"),
                        SQLiteTableFile.GetEnvironmentTableFileName(_dti.Name));
                    using (var envFile = SQLiteFile.GetEnvironmentTableFileByFileName(fileName, _dti, SQLiteFile.OpenType.ReadWrite))
                    {
                        result = envFile.EnvironmentTable.Version;
                    }
                }
                else
                {
                    return LocalTable.Version;
                }
                return result;
            }
        }

        /// <summary>
        /// Дата локальное изменения таблицы
        /// </summary>
        public DateTime LastChangeDate
        {
            // Reads LocalTable for both storage kinds, including SQL tables, where LocalTable is a
            // DocumentTable created from the name alone.
            get { return LocalTable.LastChangeDate; }
        }

        /// <summary>
        /// Имя таблицы
        /// </summary>
        public string Name
        {
            get { return _dti.Name; }
        }

        /// <summary>
        /// Количество строк
        /// </summary>
        public int Count
        {
            // Count and Rows cover only the local copy, not document rows or external results.
            get { return this.Rows.Count; }
        }

        /// <summary>
        /// Строки локальной копии таблицы
        /// </summary>
        public ICollection Rows
        {
            get { return this.GetRows(); }
        }

        /// <summary>
        /// Выбрать строку
        /// </summary>
        /// <param name="localScope"></param>
        /// <param name="dq"></param>
        /// <returns>строка или null</returns>
        public object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            // Sources are tried in order: document rows, the local copy if ServerSide, the
            // external system if ErpSide, then the local copy once more only if it was not already
            // searched. Each step has its own try block, so a failing source is logged and the
            // next one is tried. For example, with ServerSide false, ErpSide true and an empty
            // external reply, the final step searches the local copy.
            object result = null;
            try
            {
                if (this.Document != null)
                {
                    DocumentTable tableInDocument = this.Document.Tables.FindByName(_dti.Name);
                    if (tableInDocument != null)
                    {
                        result = dq.SelectLine(tableInDocument.Rows, localScope);
                        if (result != null)
                            return result;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("Не удался поиск в строках документа", ex);
            }

            // Becomes true only when the server-side local search ran without error and found
            // nothing, so the final fallback does not repeat it; if that search threw, the
            // fallback runs it again.
            var searchedInServer = false;

            try
            {
                if (_dti.ServerSide)
                {
                    result = TrySelectFirstFromLocal(dq, localScope);
                    if (result != null)
                        return result;
                    else
                        searchedInServer = true;
                }
            }
            catch (Exception ex)
            {
                Log.Write("Не удался поиск в таблице сервера", ex);
            }

            try
            {
                if (_dti.ErpSide)
                {
                    var erpResult = TrySelectFromExternalSystem(dq);
                    // Only the first external row is returned; a null or empty reply moves on to
                    // the fallback.
                    if (erpResult != null && erpResult.Count > 0)
                        return erpResult[0];
                }
            }
            catch (Exception ex)
            {
                Log.Write("Не удался поиск в таблице учетной системы", ex);
            }

            try
            {
                if (!searchedInServer)
                    return TrySelectFirstFromLocal(dq, localScope);
            }
            catch (Exception ex)
            {
                Log.Write("Не удался поиск в таблице сервера", ex);
            }

            return null;
        }

        private RowCollection TrySelectFromExternalSystem(DocumentQuery dq)
        {
            // The external system is asked only when a process-request handler exists for this
            // table; the current server session's device info and client IP are passed, or null
            // when there is no session.
            if (BaseRuntimeContext.Current.ServerEvents.IsExistsProcessRequestEvent(_dti))
            {
                var rows = BaseRuntimeContext.Current.ServerEvents.InvokeProcessRequest(dq, _dti, ServerSession.Get()?.DeviceInfo, ServerSession.Get()?.ClientIP);
                return rows;
            }
            return null;
        }

        private Row TrySelectFirstFromLocal(DocumentQuery dq, ILocalScope localScope)
        {
            Row result = null;
            if (_dti.IsSQLTable)
            {
                var envFileName = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"),
                    SQLiteTableFile.GetEnvironmentTableFileName(_dti.Name));
                using (var envFile = SQLiteFile.GetEnvironmentTableFileByFileName(envFileName, _dti, SQLiteFile.OpenType.ReadWrite))
                {
                    // A missing environment file means no local data, so null is returned without
                    // querying.
                    if (!envFile.FileExists)
                        return default(Row);
                    var sqlBuilder = new SQLiteTableQueryDataBuilder(_dti.Name, envFile);

                    ILocalScope subscopeTest = null;
                    // When the query's where clause is not compiled, a temporary scope over the
                    // caller's scope is built with one variable per where field holding its value,
                    // so the SQL builder can resolve them; for a compiled clause the scope passed
                    // is null.
                    if (!dq.WhereCompiled)
                    {
                        var aliaces = dq.Where.Select(x => x.FieldName).ToArray();
                        subscopeTest = new ActionSessionTemp(localScope, aliaces);
                        foreach (var whereItem in dq.Where)
                        {
                            subscopeTest.SetVariableValue(whereItem.FieldName, whereItem.Value);
                        }
                    }

                    // Unlike TrySelectFromLocal, this call passes -1 and 1 to MakeQuery, and only
                    // row 0 of the result is read.
                    using (var bulk = sqlBuilder.MakeQuery(null, subscopeTest, dq, -1, 1))
                    {
                        if (bulk.RowCount > 0)
                        {
                            var row = bulk.GetRow(0);
                            // The row is rebuilt from raw values, given index 0 and attached to
                            // LocalTable rather than to the file.
                            var result1 = SQLiteTableCommon.GetRowFromValues(envFile.TableInfo.Name, row);
                            result1.Index = 0;
                            result1.InternalSetDocumentTable(this.LocalTable);
                            result = result1;
                        }
                        return result;
                    }
                }
            }
            else
            {
                // In-memory path: the stored table stays locked while the query runs, and a found
                // row is attached to that stored table.
                var table = TableStorage.GetTable(_dti.Name);
                if (table == null)
                    return default(Row);
                lock (table)
                {
                    result = dq.SelectLine(table.Rows, localScope) as Row;
                    if (result != null)
                        result.InternalSetDocumentTable(table);
                }
                return result;
            }
        }

        private ICollection TrySelectFromLocal(DocumentQuery dq, ILocalScope localScope)
        {
            RowCollection result = null;
            if (_dti.IsSQLTable)
            {
                var filePath = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"),
                    SQLiteTableFile.GetEnvironmentTableFileName(_dti.Name));
                // Opens the file read-only, unlike the single-row search and Version. This method
                // never returns null: a missing file, a missing stored table or a
                // non-RowCollection result all give an empty RowCollection.
                using (var envFile = SQLiteFile.GetEnvironmentTableFileByFileName(filePath, _dti, SQLiteFile.OpenType.ReadOnly))
                {
                    if (!envFile.FileExists)
                        return new RowCollection();
                    var sqlBuilder = new SQLiteTableQueryDataBuilder(_dti.Name, envFile);

                    ILocalScope subscopeTest = null;
                    if (!dq.WhereCompiled)
                    {
                        var aliaces = dq.Where.Select(x => x.FieldName).ToArray();
                        subscopeTest = new ActionSessionTemp(localScope, aliaces);
                        foreach (var whereItem in dq.Where)
                        {
                            subscopeTest.SetVariableValue(whereItem.FieldName, whereItem.Value);
                        }
                    }

                    using (var bulk = sqlBuilder.MakeQuery(null, subscopeTest, dq))
                    {
                        // The collection is tied to LocalTable and this table info, and SaveQuery
                        // keeps the query with the bulk result's info; each row's Index is its
                        // position in the bulk result, so the third row gets 2.
                        result = new RowCollection();
                        result.internalSetDocumentTable(this.LocalTable);
                        result.SetDocumentTableInfo(_dti);
                        result.SaveQuery(dq, bulk.GetInfo());
                        for (int ri = 0; ri < bulk.RowCount; ri++)
                        {
                            var fv = bulk.GetRow(ri);
                            var row1 = SQLiteTableCommon.GetRowFromValues(envFile.TableInfo.Name, fv);
                            row1.Index = ri;
                            row1.InternalSetDocumentTable(this.LocalTable);
                            result.Add(row1);
                        }
                        return result;
                    }
                }
            }
            else
            {
                var table = TableStorage.GetTable(_dti.Name);
                if (table == null)
                    return new RowCollection();
                lock (table)
                {
                    // If SelectLines returns something other than a RowCollection, the as cast
                    // gives null and an empty collection is returned below.
                    result = dq.SelectLines(table.Rows, localScope) as RowCollection;
                    if (result != null)
                        result.internalSetDocumentTable(table);
                }
                if (result == null)
                    return new RowCollection();
                return result;
            }
        }

        /// <summary>
        /// Выбрать строки
        /// </summary>
        /// <param name="localScope"></param>
        /// <param name="dq"></param>
        /// <returns></returns>
        public ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            // Holds the matching document rows; an exception leaves it null, which MergeResults
            // treats like an empty collection.
            ICollection local = null;
            try
            {
                local = this.SelectLinesFromDocTable(localScope, dq);
            }
            catch (Exception ex)
            {
                Log.Write("Не удался поиск в строках документа", ex);
            }

            ICollection server = null;
            bool searchedInServer = false;
            try
            {
                if (_dti.ServerSide)
                {
                    server = TrySelectFromLocal(dq, localScope);
                }
            }
            catch (Exception ex)
            {
                Log.Write("Не удался поиск в таблице сервера", ex);
            }

            // The external system and the local fallback run only when the server-side search
            // produced nothing.
            if (server == null || server.Count == 0)
            {
                try
                {
                    if (_dti.ErpSide)
                    {
                        server = TrySelectFromExternalSystem(dq);
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("Не удался поиск в таблице учетной системы", ex);
                }

                try
                {
                    // Falls back to the local copy when both earlier steps left the result null or
                    // empty.
                    if (server == null || server.Count == 0)
                        if (!searchedInServer)
                            server = TrySelectFromLocal(dq, localScope);
                }
                catch (Exception ex)
                {
                    Log.Write("Не удался поиск в таблице сервера", ex);
                }
            }

            // MergeResults can return its second argument unchanged, so an empty collection is
            // used here to keep the result non-null.
            if (server == null)
                server = new RowCollection();

            return MergeResults(local, server);
        }

        private ICollection SelectLinesFromDocTable(ILocalScope localScope, DocumentQuery dq)
        {
            ICollection result = null;
            // Returns an empty RowCollection when there is no document, no table of this name in
            // it, or the query returns null.
            if (this.Document != null)
            {
                DocumentTable tableInDocument = this.Document.Tables.FindByName(_dti.Name);
                if (tableInDocument != null)
                {
                    result = dq.SelectLines(tableInDocument.Rows, localScope);
                }
            }
            if (result == null)
                result = new RowCollection();
            return result;
        }

        /// <summary>
        /// Удалить строки
        /// </summary>
        /// <param name="localScope">область видимости</param>
        /// <param name="dq">выражение поиска и удаления</param>
        /// <returns>количество удаленных строк</returns>
        public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            // Deletes only through LocalTable; document rows and the external system are not
            // involved.
            return this.LocalTable.DeleteLines(localScope, dq);
        }

        /// <summary>
        /// Найти (в данных документа и локальной копии таблицы)
        /// </summary>
        /// <param name="strFieldName">имя поля</param>
        /// <param name="objValue">значение поля</param>
        /// <returns></returns>
        public object Find(string strFieldName, object objValue)
        {
            // The first non-null hit in the document table wins; otherwise the local copy is
            // searched. Unlike SelectLine, there is no server-side or external lookup.
            object result = null;
            if (this.Document != null)
            {
                DocumentTable tableInDocument = this.Document.Tables.FindByName(_dti.Name);
                if (tableInDocument != null)
                {
                    result = tableInDocument.Find(strFieldName, objValue);
                    if (result != null)
                        return result;
                }
            }
            result = this.LocalTable.Find(strFieldName, objValue);
            return result;
              
        }
        /// <summary>
        /// Найти все строки по значениям полей (в данных документа и локальной копии таблицы)
        /// </summary>
        /// <param name="fieldName">имя поля</param>
        /// <param name="value">значение поля</param>
        /// <returns></returns>
        public ICollection FindByField(string fieldName, object value)
        {
            // The document rows come first in the merged result; when the document has none, the
            // local result is returned as it is.
            ICollection result = null;
            ICollection inDocumentRows = null;
            if (this.Document != null)
            {
                DocumentTable tableInDocument = this.Document.Tables.FindByName(_dti.Name);
                if (tableInDocument != null)
                {
                    inDocumentRows = tableInDocument.FindByField(fieldName, value);
                }
            }
            result = this.LocalTable.FindByField(fieldName, value);
            result = MergeResults(inDocumentRows, result);
            return result;
        }

        /// <summary>
        /// Найти первую строку по значениям полей (в данных документа и локальной копии таблицы)
        /// </summary>
        /// <param name="fieldName">имя поля</param>
        /// <param name="value">значение поля</param>
        /// <returns></returns>
        public object FindFirstByField(string fieldName, object value)
        {
            // Uses Find, so a matching document row is returned ahead of a local one.
            return Find(fieldName, value);
        }

        /// <summary>
        /// Записать локальные данные таблицы на устройство
        /// </summary>
        /// <returns>false, если произошла ошибка при записи</returns>
        public bool Persist()
        {
            // Only non-SQL tables are written through TableStorage; SQL tables return true without
            // writing anything here.
            if (!_dti.IsSQLTable)
                TableStorage.Persist(this.LocalTable);
            return true;
        }

        /// <summary>
        /// Добавить новую строку в таблицу
        /// </summary>
        /// <returns></returns>
        public Row AddNew()
        {
            // AddNew, Add, Remove and Clear all act on LocalTable rows, which for SQL tables is
            // the DocumentTable created from the name.
            Row result = new Row();
            this.LocalTable.Rows.Add(result);
            return result;
        }

        /// <summary>
        /// Добавить новую строку к текущей таблице
        /// </summary>
        /// <param name="row"></param>
        public void Add(Row row)
        {
            this.LocalTable.Rows.Add(row);
        }

        /// <summary>
        /// Удалить указанную строку из текущей таблицы
        /// </summary>
        /// <param name="row"></param>
        public void Remove(Row row)
        {
            this.LocalTable.Rows.Remove(row);
        }

        /// <summary>
        /// Удалить указанные строки из текущей таблицы
        /// </summary>
        /// <param name="rows"></param>
        public int Remove(RowCollection rows)
        {
            return this.LocalTable.Rows.Remove(rows);
        }

        /// <summary>
        /// Удалить все строки из текущей таблицы
        /// </summary>
        public void Clear()
        {
            this.LocalTable.Rows.Clear();
        }

        /// <summary>
        /// Set once by a constructor and never null, because both constructors reject a null
        /// argument.
        /// </summary>
        private DocumentTableInfo _dti;
        /// <summary>
        /// Holds LocalTable once it is created on first access.
        /// </summary>
        private DocumentTable _local;
        /// <summary>
        /// Локальная копия таблицы (получает, читает и записывает данные с устройства, недоступен для статических расширений сценариев)
        /// </summary>
        private DocumentTable LocalTable
        {
            get
            {
                if (_local == null)
                {
                    // SQL tables get a new DocumentTable carrying only the name, since their rows
                    // are read from the environment file; other tables take the shared instance
                    // from TableStorage.
                    if (_dti.IsSQLTable)
                        this._local = new DocumentTable(_dti.Name);
                    else
                        _local = TableStorage.GetTable(_dti);
                }
                return _local;
            }
        }

        private ICollection GetRows()
        {
            ICollection result = null;
            result = this.LocalTable.Rows;
            return result;
        }
        Document document;

        /// <summary>
        /// Объединить результаты поиска
        /// </summary>
        /// <param name="first">первая коллекция</param>
        /// <param name="second">вторая коллекция</param>
        /// <returns></returns>
        internal static ICollection MergeResults(ICollection first, ICollection second)
        {
            ICollection mergedResult = null;
            // If first is null or empty, second is returned as it is, even when null; if second is
            // empty, first itself is returned. When both have rows and both are RowCollections,
            // they are wrapped in a MergedRowCollection; otherwise they are copied into an object
            // array. For example, 2 rows and 3 rows give a five-item result with the first
            // collection's rows at positions 0 and 1.
            if (first != null && first.Count > 0)
            {
                if (second == null || second.Count == 0)
                {
                    mergedResult = first;
                }
                else
                {
                    if (first is RowCollection && second is RowCollection)
                    {
                        return new MergedRowCollection(first as RowCollection, second as RowCollection);
                    }

                    // The array is sized from both Count values, so each enumeration must yield
                    // exactly Count items to fill it.
                    object[] rows = new object[first.Count + second.Count];
                    int ri = 0;
                    foreach (var row in first)
                    {
                        rows[ri++] = row;
                    }
                    foreach (var row in second)
                    {
                        rows[ri++] = row;
                    }
                    mergedResult = rows;
                }
            }
            else
            {
                mergedResult = second;
            }
            return mergedResult;
        }
    }
}
