/*
 * Holds a table's rows either in memory or, when its resolved definition marks it as an SQL table
 * and it belongs to no document, in an SQLite table file. Info is looked up lazily and cached:
 * first in the parent document's type, then among the environment's tables, then in the active
 * session's document type. It drives IsSQLTable, and every query, find, delete and transaction
 * method branches on that flag. On the SQL branch, each call opens the table file under
 * DocumentsPath/Tables and runs a built query against it. Otherwise the DocumentQuery is evaluated
 * over Rows while the table is locked. DocumentTableCollection keeps table names unique, ignoring
 * case, raises an event for each added table and writes lazy-load markers when serialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Execution;
using Alnotor.Parsing;
using Alnotor.Warehouse.SQLite;
using Alnotor.Warehouse.Compact;

using Env = Alnotor.Warehouse.Environment;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Описывает таблицу, созданную во время работы документа.
    /// </summary>
    [EntityType(EntityTypeCode.DocumentTable)]
    [EntityBind("Alnotor.Warehouse.DocumentTable")]
    public class DocumentTable : ITable, Compact.IQueryable
    {
        /// <summary>
        /// Set once by ConnectRowsEvents, so Rows_Added is subscribed only on the first access to
        /// Rows and never twice.
        /// </summary>
        private bool _rowsEventsConnected; // для ленивой загрузки данных - подключаемся к событию только при загрузке данных
        private string version = "";
        private string name = "";
        /// <summary>
        /// Starts as an in-memory collection; the named constructor replaces it with a
        /// RowSQLCollection when the table resolves as an SQL table.
        /// </summary>
        private RowCollection rows = new RowCollection();
        /// <summary>
        /// MinValue means "not known yet"; for file-less or non-SQL tables the getter then falls
        /// back to the table file's last write time.
        /// </summary>
        private DateTime lastChangeDate = DateTime.MinValue;
        private SQLiteTableFile _tableFile;
        /// <summary>
        /// Cached result of the Info lookup; SetIsTableInDocument clears it so the next lookup
        /// searches again.
        /// </summary>
        DocumentTableInfo info;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DocumentTable(string strName)
            : this()
        {
            // The name has to be set before IsSQLTable is read, because that check resolves Info
            // by name; ParentDocument is still null here, so only the environment and session
            // lookups can succeed.
            name = strName;

            // Сразу задаём RowSQLCollection, либо обычный RowCollection
            if (IsSQLTable)
            {
                // The collection created by the parameterless constructor was already linked to
                // this table, so the replacement must be linked again on the next line.
                rows = new RowSQLCollection();
                rows.internalSetDocumentTable(this);
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DocumentTable()
        {
            //отображение таблицы в документ
            rows.internalSetDocumentTable(this);
        }

        /// <summary>
        /// Версия - может меняться при изменениях в таблице.
        /// </summary>
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        public DateTime LastChangeDate
        {
            get
            {
                // SQL tables read the date from the environment table stored in the file on every
                // call and dispose the handle at once; the setter only updates the in-memory
                // field.
                if (IsSQLTable)
                {
                    using (var tableFile = SQLiteFile.GetEnvironmentTableFileByFileName(TablePath, Info, SQLiteFile.OpenType.ReadWrite))
                        return tableFile.EnvironmentTable.LastChangeDate;
                }

                // The file time is read once and cached; after NewVersion stores DateTime.Now it
                // is never read from the file again.
                if (lastChangeDate == DateTime.MinValue && File.Exists(TablePath))
                {
                    lastChangeDate = File.GetLastWriteTime(TablePath);
                }
                return lastChangeDate;
            }
            set
            {
                lastChangeDate = value;
            }
        }

        public string TablePath
        {
            get
            {
                string filename;
                // Without Info the table's own name is used, e.g. Name "Stock" gives "Stock.xml"
                // under TablesPath; with Info, SQL tables take the file name from SQLiteTableFile
                // and others use Info.Name plus ".xml".
                if (Info == null)
                {
                    filename = Name + ".xml";
                }
                else if (IsSQLTable)
                    filename = SQLiteTableFile.GetEnvironmentTableFileName(Info.Name);
                else
                    filename = Info.Name + ".xml";

                return Path.Combine(PathConfiguration.TablesPath, filename);
            }
        }

        /// <summary>
        /// Создаёт новый номер версии.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void NewVersion()
        {
            // A fresh GUID string serves as the new version, and the change time is stamped with
            // the local clock.
            version = Guid.NewGuid().ToString();
            LastChangeDate = DateTime.Now;
        }

        /// <summary>
        /// Создаёт новый номер версии.
        /// </summary>
        public void NewVersion(string strVersion)
        {
            version = strVersion;
            LastChangeDate = DateTime.Now;
        }

        /// <summary>
        /// Обновляет номер версии на свежий. Используется для возможного переиспользования без перезагрузки данных в будущем.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void UpdateVersion()
        {
            NewVersion();
            // Only non-SQL tables are written through TableStorage here; SQL tables skip this
            // call.
            if (!IsSQLTable)//сами сохраняемся при нужде из этой функции
            TableStorage.Persist(this);
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public int Count
        {
            get
            {
                return Rows.Count;
            }
        }

        private SQLiteTableFile TableFile
        {
            get
            {
                if (_tableFile != null)
                    return _tableFile;
                else
                    return null;
            }
        }

        private bool IsSQLTable
        {
            get
            {
                // A table inside a document is never treated as SQL, and neither is one whose
                // definition cannot be resolved; reading Info here may run the lookup and fill the
                // cache.
                if (ParentDocument != null || Info == null) return false;
                return Info.IsSQLTable;
            }
        }

        [XmlSerializable(XmlSerializationType.None)]
        [Intellisense(false)]
        public bool IsTableInDocument
        {
            get { return ParentDocument != null; }
        }


        [XmlSerializable(XmlSerializationType.None)]
        internal Document ParentDocument { get; private set; }

        [XmlSerializable(XmlSerializationType.None)]
        public Document Document
        {
            get { return ParentDocument; }
        }

        internal void SetIsTableInDocument(Document value)
        {
            // Only a real change of parent resets the cached Info, so the next access looks in the
            // new document's type.
            if (ParentDocument != value)
            {
                info = null;
                ParentDocument = value;
            }
        }

        /// <summary>
        /// Информация о таблице. Может отсутствовать, если важны данные старые, а структуры уже нет
        /// </summary>
        public DocumentTableInfo Info
        {
            get
            {
                // Если таблица в документе, то Info нужно искать в конкретном об этого документа.
                // Если не найдено в Info, тогда ищем по имени во всей Environment.
                if (info == null && ParentDocument != null)
                {
                    // First source: the table definition of the parent document's type, matched by
                    // this table's name.
                    var dt = Env.Instance.DocumentTypes.FindByName(ParentDocument.DocumentTypeName);
                    if (dt != null)
                        info = dt.Tables.FindByName(Name);
                    // The flag is cleared on the instance found in the document type itself.
                    if (info != null)
                        info.IsSQLTable = false;        // таблицы в документе - не SQL-таблицы
                }

                // Если не нашли в типе документа или документ отсутствует, тогда ищем по всей Environment.
                if (info == null)
                {
                    // Second source: the environment-wide table list, also searched by name.
                    info = Environment.Instance.Tables.FindByName(name);

                    if (info != null && ParentDocument != null) // таблицы в документе - не SQL-таблицы
                    {
                        // The environment definition is cloned before the flag is cleared, so the
                        // shared entry keeps its SQL setting while this document-bound table sees
                        // a non-SQL copy.
                        info = info.Clone();
                        info.IsSQLTable = false;
                    }
                }

                // Если Info всё ещё не найдено, но ActiveSession.DocumentType != null - ищем в типе документа сессии.
                if (info == null && ActionSession.ActiveSession.DocumentType != null)
                {
                    // Last source: the active session's document type; a match is also marked
                    // non-SQL, and if nothing matches, Info stays null and is searched again on
                    // the next access.
                    info = ActionSession.ActiveSession.DocumentType.Tables.FindByName(Name);
                    if (info != null)
                        info.IsSQLTable = false;        // таблицы в документе - не SQL-таблицы
                }
                return info;
            }
        }


        /// <summary>
        /// Строки таблицы.
        /// </summary>
        public RowCollection Rows
        {
            get
            {
                // Accessing Rows makes sure the Added handler is attached, so rows added through
                // the property are bound to this table.
                ConnectRowsEvents();
                return rows;
            }
        }

        public Row AddNew()
        {
            // SQL-backed tables do not support creating rows this way; the call throws
            // NotImplementedException.
            if (IsSQLTable)
                throw new NotImplementedException();

            var row = new Row();
            // The row gets its GUID before it is added, and the Added event then links it to this
            // table through Rows_Added.
            row.CreateGuid();
            Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Добавляет строку в таблицу.
        /// </summary>
        public void Add(Row row)
        {
            Rows.Add(row);
        }

        /// <summary>
        /// Удаляет строку из таблицы.
        /// </summary>
        public void Remove(Row row)
        {
            Rows.Remove(row);
        }

        public int Remove(RowCollection rows)
        {
            return Rows.Remove(rows);
        }

        /// <summary>
        /// Удаляет все строки таблицы.
        /// </summary>
        public void Clear()
        {
            Rows.Clear();
        }

        /// <summary>
        /// Called from the Rows getter on every access; the flag is checked under a lock on the
        /// collection, so concurrent first accesses subscribe only once.
        /// </summary>
        private void ConnectRowsEvents()
        {
            if (rows == null)
                return;

            lock (rows)
            {
                if (!_rowsEventsConnected)
                {
                    rows.Added += Rows_Added;
                    _rowsEventsConnected = true;
                }
            }
        }

        /// <summary>
        /// Items that are not Row instances are ignored; each added Row is pointed back at this
        /// table.
        /// </summary>
        private void Rows_Added(object sender, object o, int index)
        {
            Row r = o as Row;
            if (r != null)
                r.InternalSetDocumentTable(this);
        }

        /// <summary>
        /// Быстрый поиск строки по полю, что будет работать, если в таблице много строк и нужен один ответ
        /// </summary>
        /// <param name="fieldName">Название поля</param>
        /// <param name="value">Значение</param>
        /// <returns>Первая строка</returns>
        public Row Find(string fieldName, object value)
        {
            if (IsSQLTable)
            {
                // The value is passed as the session variable __val__ rather than written into the
                // expression; only the field name goes into the text, e.g. "Code" gives
                // "Item.Code==__val__".
                var session = new ActionSessionTemp(ActionSession.ActiveSession, "__val__");
                session.SetVariableValue("__val__", value);

                DocumentQuery dq = new DocumentQuery();
                dq.WhereExpression = $"Item.{fieldName}==__val__";

                // SelectLine returns null when the table file does not exist or nothing matches.
                return SelectLine(session, dq) as Row;
            }
            // The in-memory path returns the first row whose field equals the value.
            return Rows.FindFirstByField(fieldName, value);
        }

        /// <summary>
        /// Быстрый поиск строк по полю
        /// </summary>
        /// <param name="fieldName">Название поля</param>
        /// <param name="value">Значение</param>
        /// <returns>Список строк</returns>
        public RowCollection FindByField(string fieldName, object value)
        {
            // Same parameter scheme as Find, but every matching row is requested through
            // SelectLines.
            if (IsSQLTable)
            {
                var session = new ActionSessionTemp(ActionSession.ActiveSession, "__val__");
                session.SetVariableValue("__val__", value);

                DocumentQuery dq = new DocumentQuery();
                dq.WhereExpression = $"Item.{fieldName}==__val__";

                object var = SelectLines(session, dq);
                return var as RowCollection;
            }
            return Rows.FindByField(fieldName, value);
        }

        /// <summary>
        /// Быстрый поиск строки по полю - первой подходящей
        /// </summary>
        /// <param name="fieldName">Название поля</param>
        /// <param name="value">Значение</param>
        /// <returns>Первая строка</returns>
        public virtual Row FindFirstByField(string fieldName, object value)
        {
            // Kept virtual so derived tables can change the lookup; by default it is the same as
            // Find.
            return Find(fieldName, value);
        }

        /// <summary>
        /// Opens the table file without starting a transaction.
        /// </summary>
        public static SQLiteTableFile GetTableFile(DocumentTableInfo info)
        {
            return GetTableFile(info, false);
        }

        public static SQLiteTableFile GetTableFile(DocumentTableInfo info, bool beginTrans)
        {
            // The path is DocumentsPath/Tables plus the environment file name built from
            // info.Name; the file is opened read-write, and beginTrans is passed through to start
            // a transaction.
            var filename = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(info.Name));
            return SQLiteFile.GetEnvironmentTableFileByFileName(filename, info, SQLiteFile.OpenType.ReadWrite, beginTrans);
        }

        /// <summary>
        /// Callers check IsSQLTable first, which guarantees that Info is not null here.
        /// </summary>
        private string GetDefaultEnvironmentTableFileName()
        {
            var info = Info;
            var filename = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(info.Name));
            return filename;
        }

        /// <summary>
        /// Returns false for non-SQL tables, and returns false after logging when opening the file
        /// with a transaction fails; the returned handle is not kept, and Commit and Rollback pass
        /// the same file name to SQLiteTransactionManager, so all three must resolve the same path.
        /// </summary>
        public bool BeginTransaction()
        {
            if (!IsSQLTable)
                return false;

            var info = Info;
            var filename = GetDefaultEnvironmentTableFileName();

            try
            {
                SQLiteFile.GetEnvironmentTableFileByFileName(filename, info, SQLiteFile.OpenType.ReadWrite, true);
            }
            catch (Exception exc)
            {
                Log.Write(LR.GetLog("Ошибка применения транзакции."), exc, Log.LogType.Error);
                return false;
            }
            return true;
        }

        public bool CommitTransaction()
        {
            if (!IsSQLTable)
                return false;
            // Same file name as BeginTransaction; the manager's result is returned unchanged.
            return SQLiteTransactionManager.Instance.CommitTrans(GetDefaultEnvironmentTableFileName());
        }

        public bool RollbackTransaction()
        {
            if (!IsSQLTable)
                return false;
            return SQLiteTransactionManager.Instance.RollbackTrans(GetDefaultEnvironmentTableFileName());
        }

        /// <summary>
        /// Returns the first matching row, or null when the SQL file is missing or nothing matches.
        /// </summary>
        public Object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            Row row = null;
            if (IsSQLTable)
            {
                var info = Info;
                string file = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(info.Name));
                // Queries only read the file, so it is opened read-only and disposed with the
                // query.
                using (var envFile = SQLiteFile.GetEnvironmentTableFileByFileName(file, info, SQLiteFile.OpenType.ReadOnly))
                {
                    if (!envFile.FileExists)
                        return null;
                        
                    var queryBuilder = new SQLiteTableQueryDataBuilder(info.Name, envFile);
                    var scope = localScope;
                    CheckWhereCompiled(dq, ref scope);
                    // A row limit of 1 makes the database return at most one row; -1 is passed for
                    // the first numeric parameter, as in the other SQL queries.
                    using (var queryData = queryBuilder.MakeQuery(null, scope, dq, -1, 1)) //select only first row
                    {
                        if (queryData.RowCount > 0) //select only first row
                        {
                            var sqliteRow = queryData.GetRow(0);
                            var r = SQLiteTableCommon.GetRowFromValues(envFile.TableInfo.Name, sqliteRow);
                            // A row built from SQL values gets index 0 because it is the only row
                            // in the result.
                            r.Index = 0;
                            row = r;
                        }
                    }
                }
            }
            else
            {
                // The lock on the table serializes in-memory queries and deletes running at the
                // same time.
                lock (this)
                {
                    var scope = localScope;
                    CheckWhereCompiled(dq, ref scope);

                    row = dq.SelectLine(Rows, scope) as Row;
                }
            }

            // In both paths the row found is bound to this table before it is returned.
            if (row != null)
                row.InternalSetDocumentTable(this);
            
            return row;
        }

        /// <summary>
        /// When the where clause was not compiled, each dq.Where entry becomes a variable in a new
        /// ActionSessionTemp layered over the caller's scope, e.g. FieldName "Qty" with Value 5
        /// becomes variable Qty = 5. The wrapped scope is returned through ref, so the caller's own
        /// scope object stays unchanged. A compiled query keeps the scope as is.
        /// </summary>
        private void CheckWhereCompiled(DocumentQuery dq, ref ILocalScope session)
        {
            // если запрос не был скомпилирован (как в случае если запрос для таблицы был задан строкой WHERE).
            if (!dq.WhereCompiled)
            {
                var paramNames = dq.Where.Select(x => x.FieldName).ToArray();
                session = new ActionSessionTemp(session, paramNames);
                foreach (var param in dq.Where)
                {
                    session.SetVariableValue(param.FieldName, param.Value);
                }
            }
        }

        /// <summary>
        /// Never returns null: a missing SQL file or a failed cast on the in-memory path gives an
        /// empty RowCollection.
        /// </summary>
        public System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            RowCollection rc = null;
            if (IsSQLTable)
            {
                var info = Info;
                string file = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(info.Name));
                using (var envFile = SQLiteFile.GetEnvironmentTableFileByFileName(file, info, SQLiteFile.OpenType.ReadOnly))
                {
                    if (!envFile.FileExists)
                        return new RowCollection();
                    
                    var queryBuilder = new SQLiteTableQueryDataBuilder(info.Name, envFile);
                    {
                        // если запрос не был скомпилирован (как в случае если запрос для таблицы был задан строкой WHERE).
                        var scope = localScope;
                        CheckWhereCompiled(dq, ref scope);

                        using (var queryData = queryBuilder.MakeQuery(null, scope, dq))
                        {
                            var resultRc = new RowCollection();
                            // The result is linked to this table and its definition before rows
                            // are added, so the rows share its column links.
                            resultRc.internalSetDocumentTable(this);   // Column list links and so on
                            resultRc.SetDocumentTableInfo(info);
                            // The query and the info of the executed SQL query are stored on the
                            // result collection.
                            resultRc.SaveQuery(dq, queryData.GetInfo());

                            for (int i = 0; i < queryData.RowCount; i++)
                            {
                                var sqliteRow = queryData.GetRow(i);
                                var r = SQLiteTableCommon.GetRowFromValues(envFile.TableInfo.Name, sqliteRow);
                                // Indexes are positions within this result (0 to RowCount-1), not
                                // positions in the whole table.
                                r.Index = i;
                                resultRc.Add(r);
                            }
                            rc = resultRc;
                        }
                    }

                }
            }
            else
            {
                lock (this)
                {
                    var scope = localScope;
                    CheckWhereCompiled(dq, ref scope);
                    rc = dq.SelectLines(Rows, scope) as RowCollection;
                }
            }

            if (rc == null)
                return new RowCollection();

            // In-memory results are linked to this table too; SQL results are linked a second
            // time, which has no further effect.
            rc.internalSetDocumentTable(this);

            return rc;
        }

        /// <summary>
        /// Returns filtered collection - based on sql previous query
        /// </summary>
        /// <param name="originalQuery">Previously called sql query - need to recall it with applied new fetch</param>
        public System.Collections.ICollection SelectLines(ILocalScope localScope, SQLiteQueryInfo originalQuery, DocumentQuery dq)
        {
            RowCollection rc = null;
            if (IsSQLTable)
            {
                var info = Info;
                string file = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(info.Name));
                using (var envFile = SQLiteFile.GetEnvironmentTableFileByFileName(file, info, SQLiteFile.OpenType.ReadOnly))
                {
                    if (!envFile.FileExists)
                        return new RowCollection();

                    var scope = localScope;
                    CheckWhereCompiled(dq, ref scope);
                    SQLiteQueryInfo resultDataOrig = null;
                    try
                    {
                        resultDataOrig = SQLiteTableQueryDataBuilder.AppendTableQueryParams(originalQuery, envFile.EnvironmentTable, scope, dq);
                    }
                    catch (Exception e)
                    {
                        Log.Write(LR.GetLog("Error to create new SQL query - too complex"), e, Log.LogType.Debug);
                        // Any failure while combining the queries is logged at Debug level and
                        // reported as SQLiteUnsupportedComplexQuery; the original exception is not
                        // passed on.
                        throw new SQLiteUnsupportedComplexQuery();
                    }
                    // int.MaxValue as the row limit fetches every matching row.
                    using (var queryData = SQLiteTableQueryDataBuilder.MakeQuery(resultDataOrig, envFile, scope, dq, -1, int.MaxValue))
                    {
                        var resultRc = new RowCollection();
                        resultRc.internalSetDocumentTable(this);   // Column list links and so on
                        resultRc.SetDocumentTableInfo(info);
                        resultRc.SaveQuery(dq, queryData.GetInfo());

                        for (int i = 0; i < queryData.RowCount; i++)
                        {
                            var sqliteRow = queryData.GetRow(i);
                            var r = SQLiteTableCommon.GetRowFromValues(envFile.TableInfo.Name, sqliteRow);
                            r.Index = i;
                            resultRc.Add(r);
                        }
                        // Returns straight away; this collection was already linked to the table
                        // at creation, so the code after the branch is skipped.
                        return resultRc;
                    }
                }
            }
            else
            {
                lock (this)
                {
                    var scope = localScope;
                    CheckWhereCompiled(dq, ref scope);
                    rc = dq.SelectLines(Rows, scope) as RowCollection;
                }
            }

            if (rc == null)
                return new RowCollection();

            rc.internalSetDocumentTable(this);

            return rc;
        }


        /// <summary>
        /// Returns the number of rows removed; a missing SQL file counts as zero.
        /// </summary>
        public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            if (IsSQLTable)
            {
                var info = Info;
                string file = Path.Combine(Path.Combine(PathConfiguration.DocumentsPath, "Tables"), SQLiteTableFile.GetEnvironmentTableFileName(info.Name));
                // Deleting writes to the file, so it is opened read-write.
                using (var envFile = SQLiteFile.GetEnvironmentTableFileByFileName(file, info, SQLiteFile.OpenType.ReadWrite))
                {
                    if (!envFile.FileExists)
                        return 0;

                    var scope = localScope;
                    CheckWhereCompiled(dq, ref scope);
                    
                    string whereExpression;
                    List<DocumentQueryInternalParameter> whereParams;
                    // The query is turned into an SQL where clause plus parameters, and RemoveRows
                    // uses both to delete the rows and report their count.
                    SQLiteTableQueryDataBuilder.GetCreateTableWhereParams(scope, dq, info, null, 
                                                                                    out whereExpression, out whereParams);
                    int count = envFile.EnvironmentTable.RemoveRows(whereExpression, whereParams);
                    return count;
                }
            }

            lock (this)
            {
                var scope = localScope;
                CheckWhereCompiled(dq, ref scope);
                // The in-memory delete runs under the same lock as the in-memory queries.
                return dq.DeleteLines(Rows, scope);
            }
        }
    }

    /// <summary>
    /// Коллекция таблиц документа.
    /// </summary>
    [EntityType(EntityTypeCode.DocumentTables)]
    public class DocumentTableCollection : ThreadSafeCollection<DocumentTable>, IXmlSerializable
    {
        public delegate void DocumentTableAddedEventHandler(object sender, DocumentAddedEventArgs ea);
        /// <summary>
        /// Событие, возникающее после добавления новой таблицы в коллекцию.
        /// </summary>
        public event DocumentTableAddedEventHandler DocumentTableAdded;

        public DocumentTableCollection()
            : base()
        {
        }

        /// <summary>
        /// Говорит о том, что при загрузке из XML была произведена ленивая загрузка данных
        /// </summary>
        public bool IsLazy { get; set; }

        /// <summary>
        /// Кол-во строк в ленивой загрузке
        /// </summary>
        public int LazyCount { get; set; }

        /// <summary>
        /// With lazy loading, LazyCount records the source collection's size, or -1 if no
        /// collection is given; without lazy loading it stays 0.
        /// </summary>
        public DocumentTableCollection(bool fIsLazy, DocumentTableCollection collection)
            : base()
        {
            IsLazy = fIsLazy;
            if (IsLazy)
                LazyCount = collection != null ? collection.Count : -1;
        }

        private void RaiseDocumentTableAdded(DocumentTable documentTable)
        {
            DocumentTableAdded?.Invoke(this, new DocumentAddedEventArgs(documentTable));
        }

        /// <summary>
        /// Names are compared without case through FindByName, and a duplicate throws before the
        /// event is raised, so DocumentTableAdded fires only for inserts that pass the check.
        /// </summary>
        protected override void OnInsert(int index, DocumentTable obj)
        {
            base.OnInsert(index, obj);

            if (FindByName(obj.Name) != null)
                throw new ArgumentException("DocumentTableCollection already contains element with Name = " + obj.Name + ".");

            RaiseDocumentTableAdded(obj);
        }

        /// <summary>
        /// Adds a new empty table (no name yet) and returns it.
        /// </summary>
        public DocumentTable AddNew()
        {
            // The new table's name is empty, so a second AddNew while an earlier table is still
            // unnamed matches the empty name and throws.
            DocumentTable table = new DocumentTable();
            Add(table);
            return table;
        }

        /// <summary>
        /// Поиск по имени.
        /// </summary>
        /// <param name="name">Имя таблицы.</param>
        /// <returns>Найденная таблица или <c>null</c>.</returns>
        public DocumentTable FindByName(string name)
        {
            if (Count == 0)
                return null;

            foreach (DocumentTable dt in this)
            {
                // Case-insensitive ordinal match, so "Stock" and "STOCK" are the same table; the
                // first one found in enumeration order is returned.
                if (string.Equals(dt.Name, name, StringComparison.OrdinalIgnoreCase))
                    return dt;
            }
            return null;
        }

        #region IXmlSerializable Members

        XmlSerializationInfo IXmlSerializable.GetObjectData(XmlSerializationSchema schema)
        {
            XmlSerializationInfo si = new XmlSerializationInfo(schema);
            // The collection's items are serialized as the element's children; the lazy attributes
            // are written only when IsLazy is set.
            si.OverrideItems(this);

            if (IsLazy)
            {
                si.AddValue("isLazy", true);
                si.AddValue("lazyCount", LazyCount);
            }

            return si;
        }

        #endregion
    }

    /// <summary>
    /// Информация о событии добавления в коллекцию таблиц документа.
    /// </summary>
    public class DocumentAddedEventArgs : EventArgs
    {
        private DocumentTable _documentTable;
        /// <summary>
        /// Таблица, добавленная в коллекцию.
        /// </summary>
        public DocumentTable DocumentTable
        {
            get { return _documentTable; }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="documentTable">Таблица, добавленная в коллекцию.</param>
        public DocumentAddedEventArgs(DocumentTable documentTable)
        {
            _documentTable = documentTable;
        }
    }
}
