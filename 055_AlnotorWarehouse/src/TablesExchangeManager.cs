/*
 * Manages per-table batch updates of import tables and decides which table files a device must
 * receive. Each update is a TableExchangeFileCore registered under its table name in
 * _tableExchStorage. BeginUpload or ApplyChanges registers it, the write methods look it up and
 * write through it, and EndUpload, ResetUpload or any write failure removes it. Callers lock the
 * storage only for lookup, add or remove, then lock the core itself for the write, so work on
 * different tables runs in parallel. The exchange part compares handshake versions with local
 * ones, builds "name*version" strings, and packs the matching files or patches into a zip archive.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;
using Alnotor.Collections;
using System.Collections.Generic;
using Alnotor.Warehouse.SQLite;
using Alnotor.Warehouse.SQLite.Queryable;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Manager of import tables with storage in separate files and data internally inside the table.
    /// </summary>
    public class TablesManager : IStorageUploadManager<RowCollection>
    {
        #region Статические константы аргументов рукопожатия
        /// <summary>
        /// Ключ аргумента рукопожатия - имя таблицы.
        /// </summary>
        public const String ARG_TABLE = "#Table:";
        /// <summary>
        /// Handshake key prefix for a per-table counter, read together with the ARG_TABLE entry of
        /// the same table by GetPatchKey and AddPatchesToZip.
        /// </summary>
        public const String ARG_TABLE_COUNTER = "#TableCounter:";

        /// <summary>
        /// Ключ аргумента рукопожатия - разрешено отправлять несколько архивов.
        /// </summary>
        public const String ARG_ALLOW_SEVERAL_ZIPS = "#AllowSeveralZips:";
        /// <summary>
        /// Handshake key; when its value is exactly "true", AddPatchesToZip declines patches and
        /// whole table files go into the archive.
        /// </summary>
        public const string AGR_TABLE_NEEDFULLTABLES = "#NeedFullTables:";
        #endregion

        #region Поля

        private BaseRuntimeContext _context;
        #endregion

        #region Хранилище таблиц в виде файлов обмена

        /// <summary>
        /// Registry of active update cores keyed by table name. The instance itself is the lock
        /// object for every Get, Add and Remove. BeginUpload and ApplyChanges throw when a core
        /// already exists, so there is at most one per table.
        /// </summary>
        private TableExchangeFileCoreStorage _tableExchStorage = new TableExchangeFileCoreStorage();
        #endregion

        /// <summary>
        /// When set, IntNeedExchangeTables treats the exchange as delayed and asks it whether an
        /// archive is ready for the client.
        /// </summary>
        public IZipTablesManager TableZipper { get; set; }


        #region Синхронизация запуска операций по изменению в актуализацию таблицы
        /// <summary>
        /// One gate per table name, created on first request by GetLockHolder and never removed;
        /// access is guarded by locking the dictionary itself.
        /// </summary>
        private Dictionary<string, BatchUpdateLockInfoHolder> _lockHolderStorage = new Dictionary<string, BatchUpdateLockInfoHolder>();
        #endregion

        #region Резервное копирование

        /// <summary>
        /// Does nothing when there is no current context or it has no TablesManager.
        /// </summary>
        public static void Backup(string backupFolder)
        {
            var mgr = BaseRuntimeContext.Current?.TablesManager;
            if (mgr != null)
            {
                mgr.BackupInt(backupFolder);
            }    
        }

        /// <summary>
        /// Runs only when at least one table is configured: each SQL table file is copied one by
        /// one, then TableStorage backs up all tables.
        /// </summary>
        private void BackupInt(string backupFolder)
        {
            DocumentTableInfoCollection tables = Environment.Instance.Tables;
            if (tables.Count > 0)
            {
                foreach (DocumentTableInfo tableInfo in tables)
                {
                    if (tableInfo.IsSQLTable)
                    {
                        BackupSqlTable(tableInfo, backupFolder);
                    }
                }

                TableStorage.BackupAllTables(backupFolder);
            }
        }

        /// <summary>
        /// Holding the storage lock keeps a new update from registering while the file is copied.
        /// The target is overwritten, and a missing source copies nothing. The exception for an
        /// active update and any copy error are both caught and dropped, so that table is skipped
        /// and BackupInt goes on.
        /// </summary>
        private void BackupSqlTable(DocumentTableInfo tableInfo, string backupFolder)
        {
            try
            {
                lock (_tableExchStorage)
                {
                    var fileCore = _tableExchStorage.Get(tableInfo.Name);
                    if (fileCore != null)
                    {
                        // не можем делать бекап, какой-то активный процесс с таблицей уже работает
                        throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
                    }

                    string sourceFileName = SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name);
                    string sourceFilePath = Path.Combine(this.BaseContext.AppInstance.Folders.MainTablesFolder, sourceFileName);
                    string targetFilePath = Path.Combine(backupFolder, sourceFileName);
                    if (File.Exists(sourceFilePath))
                    {
                        File.Copy(sourceFilePath, targetFilePath, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Raised by EndUpload after EndUpdate succeeds, with the table's DocumentTableInfo as
        /// sender.
        /// </summary>
        public event EventHandler UploadTableEnded;

        public TablesManager(BaseRuntimeContext context)
        {
            this.BaseContext = context;
        }

        public BaseRuntimeContext BaseContext
        {
            get { return _context; }
            private set
            {
                if (value == null)
                    throw new System.ArgumentNullException("BaseContext");

                _context = value;
            }
        }

        /// <summary>
        /// Проверить - действительно ли текущий поток в данный момент обновляет таблицу или
        /// даже если она находится в хранилище - то тоже не ему в поток действовать
        /// </summary>
        public bool IsSameThreadIfExistsTableInStorage(string tableName)
        {
            // False when no core is registered for the table; otherwise true only if the core's
            // ThreadId equals the calling thread's managed id.
            lock (_tableExchStorage)
            {
                TableExchangeFileCore exchangeFileCore = _tableExchStorage.Get(tableName);
                if (exchangeFileCore == null)
                    return false;

                return exchangeFileCore.ThreadId == Thread.CurrentThread.ManagedThreadId;
            }
        }

        #region Порционная выгрузка в обычном режиме

        /// <summary>
        /// Начать обновление таблицы.
        /// </summary>
        /// <param name="tableName">Имя таблицы.</param>
        /// <param name="overwrite">Пересоздать таблицу целиком.</param>
        /// <param name="anyway">Очистить таблицу делать обновление заново, даже если обновление таблицы было начато.</param>
        /// <param name="generateFullTextSearch">Создавать объект полнотекстового поиска.</param>
        public void BeginUpload(string tableName, bool overwrite, bool anyway = false, bool generateFullTextSearch = false, bool allowVersionUpdate = true)
        {
            // registered marks that this call added a core and must remove it on failure;
            // successBegin is reported to the begin event from finally.
            var successBegin = false;
            var registered = false;
            try
            {
                // Параметры вызова метода
                if (String.IsNullOrEmpty(tableName))
                    throw new ArgumentNullException("tableName");

                // Получаем таблицу
                DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(tableName);
                if (tableInfo == null)
                    throw new Exception(String.Format("Таблица '{0}' не найдена.", tableName));

                TableExchangeFileCore exchangeFileCore;
                // Check and add happen under one storage lock, so of two concurrent callers for
                // the same table only one registers and the other gets TABLE_UPDATE_STARTED.
                lock (_tableExchStorage)
                {
                    exchangeFileCore = _tableExchStorage.Get(tableName);
                    if (exchangeFileCore != null)
                    {
                        // У нас уже начата выгрузка в этом потоке
                        throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
                    }

                    TableExchangeFileCoreSupport exchangeFileCoreSupport = new TableExchangeFileCoreSupport(this.BaseContext.AppInstance.Folders.MainTablesFolder, BaseContext.Serializer);
                    exchangeFileCoreSupport.PrepareUpdate(tableInfo, overwrite);

                    exchangeFileCore = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, exchangeFileCoreSupport);
                    _tableExchStorage.Add(exchangeFileCore);
                    registered = true;
                }

                // The wait happens under the core lock but outside the storage lock. While a check
                // holds the gate, this thread blocks but other tables continue, and
                // IsChangesStarted already reports true because the core is registered.
                lock (exchangeFileCore)
                {
                    this.WaitLockUpdate(tableName);
                    exchangeFileCore.BeginUpdate(overwrite);
                    successBegin = true;
                }
            }
            catch (Exception ex)
            {
                // очистим хранилище
                if (registered)
                lock (_tableExchStorage)
                {
                    // Only a core this call added is removed, so a TABLE_UPDATE_STARTED failure
                    // leaves the other caller's core in place; the original exception is rethrown.
                    _tableExchStorage.Remove(tableName);
                }

                throw;
            }
            finally
            {
                // The begin event fires on every path, including argument errors, with
                // successBegin false unless BeginUpdate completed.
                BaseRuntimeContext.Current.ServerEvents.InvokeBeginTableUploading(tableName, successBegin, overwrite);
            }
        }

        /// <summary>
        /// Finishes the update under the core lock and then raises UploadTableEnded. The finally
        /// block always unregisters the table and raises the uploaded event with the success flag,
        /// even when no update was started.
        /// </summary>
        public void EndUpload(string strTableName, bool overwriteExisting, bool generateFullTextSearch = false)
        {
            var success = false;
            try
            {
                if (String.IsNullOrEmpty(strTableName))
                    throw new ArgumentNullException("strTableName");

                TableExchangeFileCore exchangeFileCore;
                lock (_tableExchStorage)
                {
                    exchangeFileCore = _tableExchStorage.Get(strTableName);
                    if (exchangeFileCore == null)
                    {
                        // Выгрузка не была начата
                        throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
                    }
                }

                lock (exchangeFileCore)
                {
                    exchangeFileCore.EndUpdate();
                }

                if (this.UploadTableEnded != null)
                {
                    DocumentTableInfo tableEndUpdated = Environment.Instance.Tables.FindByName(strTableName);
                    // The handler is invoked only when the table still resolves by name.
                    if (tableEndUpdated != null && this.UploadTableEnded != null)
                    {
                        this.UploadTableEnded(tableEndUpdated, EventArgs.Empty);
                    }
                }

                success = true;
            }
            finally
            {
                lock (_tableExchStorage)
                {
                    _tableExchStorage.Remove(strTableName);
                }
                BaseRuntimeContext.Current.ServerEvents.InvokeTableUploaded(strTableName, success, overwriteExisting);
            }
        }

        /// <summary>
        /// Unregisters the core without calling EndUpdate and reports the upload as failed; no
        /// error when no update was active.
        /// </summary>
        public void ResetUpload(string strTableName)
        {
            if (String.IsNullOrEmpty(strTableName))
                throw new ArgumentNullException("strTableName");

            // Снять флаг "загрузка данных"
            lock (_tableExchStorage)
            {
                _tableExchStorage.Remove(strTableName);
            }
            BaseRuntimeContext.Current.ServerEvents.InvokeTableUploaded(strTableName, false, false);
        }

        /// <summary>
        /// Загрузить данные в файл таблицы. Данные сохраняются в данный момент в памяти, не сбрасываясь в файл.
        /// </summary>
        /// <param name="strTableName">Имя таблицы.</param>
        /// <param name="rows">Строки таблицы.</param>
        public void Upload(string strTableName, RowCollection rows)
        {
            // Rows without a parent table get the core's table info before filtering. Any
            // exception, including TABLE_UPDATE_NOTSTARTED, unregisters the core, so one failed
            // batch cancels the whole update and later batches get TABLE_UPDATE_NOTSTARTED.
            try
            {
                if (String.IsNullOrEmpty(strTableName))
                    throw new ArgumentNullException("strTableName");

                TableExchangeFileCore exchangeFileCore;
                lock (_tableExchStorage)
                {
                    exchangeFileCore = _tableExchStorage.Get(strTableName);
                    if (exchangeFileCore == null)
                    {
                        // Выгрузка не была начата
                        throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
                    }
                }

                lock (exchangeFileCore)
                {
                    if (rows.ParentTableInfo == null)
                    {
                        rows.SetDocumentTableInfo(exchangeFileCore.TableInfo);
                    }

                    if (BaseRuntimeContext.Current.ServerEvents.IsExistsRowUploadingEvent())
                    {
                        for (int i = 0; i < rows.Count; i++)
                        {
                            Row row = rows[i];
                            if (row == null)
                            {
                                rows.RemoveAt(i);
                                // RemoveAt shifts the next row into slot i, so stepping back keeps
                                // it from being skipped.
                                i--;
                                continue;
                            }

                            // Null from the handler drops the row; a different instance replaces
                            // it in the caller's collection.
                            Row processedRow = BaseRuntimeContext.Current.ServerEvents.InvokeRowUploading(strTableName, rows[i], false);
                            if (processedRow == null)
                            {
                                rows.RemoveAt(i);
                                i--;
                                continue;
                            }

                            if (processedRow != row)
                            {
                                rows[i] = processedRow;
                            }
                        }
                    }

                    // A batch emptied by filtering is not written, and the update stays
                    // registered.
                    if (rows.Count == 0)
                    {
                        return;
                    }

                    exchangeFileCore.UploadRows(rows);
                }
            }
            catch (Exception ex)
            {
                lock (this._tableExchStorage)
                {
                    this._tableExchStorage.Remove(strTableName);
                }

                throw;
            }
        }


        /// <summary>
        /// Загрузить данные в файл таблицы. Данные сохраняются в данный момент в памяти, не сбрасываясь в файл.
        /// </summary>
        /// <param name="strTableName">Имя таблицы.</param>
        /// <param name="rows">Строки таблицы.</param>
        public void UploadWithUpdate(string strTableName, RowCollection rows)
        {
            // Same lookup, table-info assignment, filtering and cleanup as Upload; only the final
            // write differs, going through UploadWithUpdateRows.
            try
            {
                if (String.IsNullOrEmpty(strTableName))
                    throw new ArgumentNullException("strTableName");

                TableExchangeFileCore exchangeFileCore;
                lock (_tableExchStorage)
                {
                    exchangeFileCore = _tableExchStorage.Get(strTableName);
                    if (exchangeFileCore == null)
                    {
                        // Выгрузка не была начата
                        throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
                    }
                }

                lock (exchangeFileCore)
                {
                    if (rows.ParentTableInfo == null)
                    {
                        rows.SetDocumentTableInfo(exchangeFileCore.TableInfo);
                    }

                    if (BaseRuntimeContext.Current.ServerEvents.IsExistsRowUploadingEvent())
                    {
                        for (int i = 0; i < rows.Count; i++)
                        {
                            Row row = rows[i];
                            if (row == null)
                            {
                                rows.RemoveAt(i);
                                i--;
                                continue;
                            }

                            Row processedRow = BaseRuntimeContext.Current.ServerEvents.InvokeRowUploading(strTableName, rows[i], false);
                            if (processedRow == null)
                            {
                                rows.RemoveAt(i);
                                i--;
                                continue;
                            }

                            if (processedRow != row)
                            {
                                rows[i] = processedRow;
                            }
                        }
                    }

                    if (rows.Count == 0)
                    {
                        return;
                    }

                    exchangeFileCore.UploadWithUpdateRows(rows);
                }
            }
            catch (Exception ex)
            {
                lock (this._tableExchStorage)
                {
                    this._tableExchStorage.Remove(strTableName);
                }

                throw;
            }
        }

        /// <summary>
        /// Загрузить в файл таблицы список удалённых UID'ов.
        /// </summary>
        /// <param name="tableName">имя таблицы</param>
        /// <param name="removedUids">список удалённых UID'ов</param>
        public void Remove(string tableName, string[] removedUids)
        {
            // Hands the uid array to the core under its lock; any failure unregisters the update.
            // The argument exception names "strTableName" even though the parameter is tableName.
            try
            {
                if (String.IsNullOrEmpty(tableName))
                    throw new ArgumentNullException("strTableName");

                TableExchangeFileCore exchangeFileCore;
                lock (_tableExchStorage)
                {
                    exchangeFileCore = _tableExchStorage.Get(tableName);
                    if (exchangeFileCore == null)
                    {
                        // Выгрузка не была начата
                        throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
                    }
                }

                lock (exchangeFileCore)
                {
                    exchangeFileCore.RemoveRows(removedUids);
                }
            }
            catch (Exception ex)
            {
                lock (this._tableExchStorage)
                {
                    this._tableExchStorage.Remove(tableName);
                }

                throw;
            }
        }

        /// <summary>
        /// Загрузить в файл таблицы список удалённых ключей.
        /// </summary>
        /// <param name="tableName">имя таблицы</param>
        /// <param name="removedUids">список удалённых ключей</param>
        public void RemoveByKey(string tableName, string[] removedUids)
        {
            // Same as Remove, but the core deletes by key through RemoveRowsByKey.
            try
            {
                if (String.IsNullOrEmpty(tableName))
                    throw new ArgumentNullException("strTableName");

                TableExchangeFileCore exchangeFileCore;
                lock (_tableExchStorage)
                {
                    exchangeFileCore = _tableExchStorage.Get(tableName);
                    if (exchangeFileCore == null)
                    {
                        // Выгрузка не была начата
                        throw new Exception(TableExchangeFileCore.TABLE_UPDATE_NOTSTARTED);
                    }
                }

                lock (exchangeFileCore)
                {
                    exchangeFileCore.RemoveRowsByKey(removedUids);
                }
            }
            catch (Exception ex)
            {
                lock (this._tableExchStorage)
                {
                    this._tableExchStorage.Remove(tableName);
                }

                throw;
            }
        }

        #endregion

        #region Непорционная выгрузка

        /// <summary>
        /// An unknown table gives an empty queryable. A SQL table gives a QueryableSQLite over its
        /// table file. Otherwise the in-memory table is found by Uni first, then by name, and an
        /// empty queryable is returned if neither matches.
        /// </summary>
        public IQueryable<Row> GetRowsQueryable(string key)
        {
            DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(key);

            if (tableInfo == null)
                return new List<Row>().AsQueryable();

            if (tableInfo.IsSQLTable)
            {
                var exchangeFileCoreSupport = new TableExchangeFileCoreSupport(BaseContext.AppInstance.Folders.MainTablesFolder, BaseContext.Serializer);
                return new QueryableSQLite(tableInfo, exchangeFileCoreSupport);
            }

            var table = TableStorage.GetTableByUni(key);
            if (table == null)
            {
                table = TableStorage.GetTable(key);
                if (table == null)
                    return new List<Row>().AsQueryable();
            }

            var rows = table.Rows;

            return rows.AsQueryable();
        }

        /// <summary>
        /// For a SQL table this queries the "__UID__" column of the result table file and returns
        /// the first match or null. Other tables are looked up only through GetTableByUni, without
        /// the by-name fallback GetRowsQueryable has.
        /// </summary>
        public Row GetRowByUid(string key, string uid)
        {
            DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(key);

            if (tableInfo == null)
                return null;

            if (tableInfo.IsSQLTable)
            {
                var exchangeFileCoreSupport = new TableExchangeFileCoreSupport(BaseContext.AppInstance.Folders.MainTablesFolder, BaseContext.Serializer);
                var fileCore = new TableExchangeFileCoreSQLite(tableInfo, exchangeFileCoreSupport);
                var query = fileCore.GetQuery("__UID__", uid);
                var tableFile = exchangeFileCoreSupport.GetResultTableFileName(tableInfo);
                var rows = fileCore.SelectFromQueryFromFile(query, tableFile);
                if (rows.Count > 0)
                {
                    return rows[0];
                }

                return null;
            }

            var table = TableStorage.GetTableByUni(key);
            return table?.Rows.FindByUid(uid);
        }

        /// <summary>
        /// Get-or-create under the dictionary lock, so concurrent callers for the same table always
        /// share one holder.
        /// </summary>
        private BatchUpdateLockInfoHolder GetLockHolder(string tableName)
        {
            lock (_lockHolderStorage)
            {
                BatchUpdateLockInfoHolder holder = null;
                if (_lockHolderStorage.ContainsKey(tableName))
                {
                    holder = _lockHolderStorage[tableName];
                }
                else
                {
                    holder = new BatchUpdateLockInfoHolder();
                    _lockHolderStorage[tableName] = holder;
                }

                return holder;
            }
        }
        /// <summary>
        /// Closes the table's gate, so a later BeginUpload or ApplyChanges for it blocks in
        /// WaitLockUpdate until EndCheckChangesStarted. The gate is a ManualResetEvent: two Begin
        /// calls are opened by a single End.
        /// </summary>
        public void BeginCheckChangesStarted(string tableName)
        {
            var holder = GetLockHolder(tableName);
            holder.BeginLockUpdate();
        }

        public void EndCheckChangesStarted(string tableName)
        {
            var holder = GetLockHolder(tableName);
            holder.EndLockUpdate();
        }

        /// <summary>
        /// True from the moment BeginUpload or ApplyChanges registers a core until it is removed.
        /// </summary>
        public bool IsChangesStarted(string tableName)
        {
            lock(_tableExchStorage)
            {
                var existsFileCore = _tableExchStorage.Get(tableName);
                return existsFileCore != null;
            }
        }


        /// <summary>
        /// WaitOne has no timeout, so this blocks for as long as the gate stays closed.
        /// </summary>
        private void WaitLockUpdate(string tableName)
        {
            var holder = GetLockHolder(tableName);
            holder.WaitLockUpdate();

        }

        /// <summary>
        /// One-shot update: registers a core like BeginUpload with overwrite false, waits on the
        /// gate, applies added, changed and removed rows in one call, and always unregisters in
        /// finally. Throws TABLE_UPDATE_STARTED while a batch upload of the same table is active,
        /// and raises no server events.
        /// </summary>
        public void ApplyChanges(
            DocumentTableInfo tableInfo, 
            RowCollection addedRows, 
            RowCollection changedRows, 
            string[] removedUids)
        {
            var registered = false;
            try
            {
                // Параметры вызова метода
                if (tableInfo == null)
                    throw new ArgumentNullException("tableInfo");

                if (tableInfo == null)
                    throw new Exception(String.Format("Таблица '{0}' не найдена.", tableInfo.Name));

                TableExchangeFileCore exchangeFileCore = null;
                TableExchangeFileCoreSupport exchangeFileCoreSupport = null;
                lock (_tableExchStorage)
                {
                    exchangeFileCore = _tableExchStorage.Get(tableInfo.Name);
                    if (exchangeFileCore != null)
                    {
                        // У нас уже начата выгрузка в этом потоке
                        throw new Exception(TableExchangeFileCore.TABLE_UPDATE_STARTED);
                    }

                    exchangeFileCoreSupport = new TableExchangeFileCoreSupport(this.BaseContext.AppInstance.Folders.MainTablesFolder, BaseContext.Serializer);
                    exchangeFileCoreSupport.PrepareUpdate(tableInfo, false);

                    exchangeFileCore = TableExchangeFileCore.CreateExchangeFileCore(tableInfo, exchangeFileCoreSupport);
                    _tableExchStorage.Add(exchangeFileCore);
                    registered = true;
                }

                lock (exchangeFileCore)
                {
                    this.WaitLockUpdate(tableInfo.Name);
                    exchangeFileCore.ApplyChanges(addedRows, changedRows, removedUids);
                }
            }
            finally
            {
                // Only a core registered by this call is removed here.
                if (registered)
                lock (_tableExchStorage)
                {
                    _tableExchStorage.Remove(tableInfo.Name);
                }
            }
        }

        /// <summary>
        /// Определить - надо ли отправлять таблицы.
        /// </summary>
        /// <param name="args">аргументы рукопожатия.</param>
        /// <param name="forExchange">таблицы для выгрузки</param>
        /// <param name="fIsCheck">флаг проверки - нужна ли выгрузка данных</param>
        /// <returns>true - нужно обновить.</returns>
        public bool IntNeedExchangeTables(DeviceInfo di, InvokeArgs args, ref List<string> forExchange, ref List<string> forExchangeSQL,
            bool fIsCheck, ref bool doDelayedExchange, bool callTableZipper = true)
        {
            // Delayed mode starts on whenever a zipper is set. In check mode with no zipper, the
            // method returns true at the first table found to need exchange.
            doDelayedExchange = this.TableZipper != null;
            // Without handshake args, every non-local table that is not a server table, or is
            // device-side, is listed as "name*version".
            if (args == null)
            {
                // если аргументов нет - то надо добавить для выгрузки все таблицы
                foreach (var table in TableStorage.Tables)
                {
                    if (table.Info.OnlyLocal)
                        continue;

                    // ServerTable == false подразумевает выгрузку с точки зрения ТСД
                    // На сервере это получение данных от ТСД

                    if (!table.Info.ServerTable || table.Info.DeviceSide)
                    {
                        forExchange.Add(table.Name + "*" + table.Version);
                        if (!doDelayedExchange & fIsCheck)
                            return true;
                    }
                }
            }
            else
            {
                // Only keys starting with "#Table:" are handled, and the table name is the rest of
                // the key, so "#Table:Goods" gives "Goods". "#TableCounter:" keys do not match
                // because the seventh character differs.
                foreach (string key in args.ArgList.Keys)
                {
                    if (key.StartsWith(ARG_TABLE))
                    {
                        string tableName = key.Substring(ARG_TABLE.Length);

                        DocumentTableInfo tableInfo = Environment.Instance.Tables.FindByName(tableName);
                        if (tableInfo == null)
                            continue;

                        if (tableInfo.OnlyLocal)
                            continue;

                        // ServerTable == false подразумевает выгрузку с точки зрения ТСД
                        // На сервере это получение данных от ТСД
                        if (tableInfo.ServerTable || tableInfo.ErpSide)
                        {
                            if (!tableInfo.DeviceSide)
                            {
                                continue;
                            }
                        }
                        
                        // Запросили у нас версию
                        string arrArgs = args.GetString(key);
                        // The server event decides whether this table is compared at all, and may
                        // itself add entries to either list.
                        if (BaseRuntimeContext.Current.ServerEvents.NeedExchangeTables(tableInfo, di, arrArgs, ref forExchange,
                            ref forExchangeSQL, fIsCheck))
                        {
                            if (tableInfo.IsSQLTable)
                            {
                                // Таблицы SQLite необходимо проверять в SQLite, читая из файла таблицы на диске только легковесный UID и номер версии.
                                string fileSQLiteTable = Path.Combine(BaseRuntimeContext.Current.AppInstance.Folders.MainTablesFolder, SQLiteTableFile.GetEnvironmentTableFileName(tableInfo.Name));
                                var info = new FileInfo(fileSQLiteTable);
                                // A missing SQLite file is skipped; a zero-length one is deleted
                                // (failure only logged) and also skipped.
                                if (!info.Exists)
                                    continue;

                                if (info.Length == 0)
                                {
                                    try
                                    {
                                        info.Delete();
                                        Log.Write($"Обнаружен и удалён пустой файл {fileSQLiteTable}", Log.LogType.Help);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Write($"Не удалось удалить файл {fileSQLiteTable}", ex, Log.LogType.Help);
                                    }

                                    continue;
                                }


                                // прочитать версию
                                var envTableVersion = SQLiteTableCommon.GetSQLiteTableVersion(tableInfo.Name, () =>
                                {
                                    using (var fileSQLiteTableInfo = SQLiteFile.GetEnvironmentTableFileByFileName(fileSQLiteTable, tableInfo, SQLiteFile.OpenType.ReadOnly))
                                    {
                                        return fileSQLiteTableInfo.EnvironmentTable.Version.ToString();
                                    }
                                });


                                // On mismatch the entry is path, server version and patch key:
                                // server version 7 and client args counter 3 with version 5 give
                                // "path*7*3*5".
                                if (arrArgs != envTableVersion)
                                {
                                    forExchangeSQL.Add(fileSQLiteTable + "*" + envTableVersion + GetPatchKey(tableName, args));
                                    if (!doDelayedExchange && fIsCheck)
                                        return true;
                                }
                            }
                            else
                            {
                                DocumentTable table = TableStorage.GetTable(tableName);
                                if (table == null)
                                    continue;

                                // In-memory tables compare the client version with the
                                // TableStorage table version and add "name*version" on mismatch.
                                if (arrArgs != table.Version)
                                {
                                    forExchange.Add(table.Name + "*" + table.Version);
                                    if (!doDelayedExchange && fIsCheck)
                                        return true;
                                }
                            }
                        }

                        // In check mode without a zipper, any entry already collected, including
                        // ones the server event added, ends the scan with true.
                        if (!doDelayedExchange && fIsCheck)
                        {
                            if (forExchange.Count > 0 || forExchangeSQL.Count > 0)
                                return true;
                        }
                    }
                }
            }

            bool needExch = forExchange.Count > 0 || forExchangeSQL.Count > 0;

            if (needExch)
            {
                if (Log.Debug)
                {
                    if (forExchange.Count > 0)
                    {
                        Log.Write("_intNeedExchangeTables forExchange: " + string.Join(",", forExchange.ToArray()), Log.LogType.Help);
                    }

                    if (forExchangeSQL.Count > 0)
                    {
                        Log.Write("_intNeedExchangeTables forExchangeSQL: " + string.Join(",", forExchangeSQL.ToArray()), Log.LogType.Help);
                    }
                }
            }

            // Delayed mode asks the zipper whether an archive is ready, allowing several zips only
            // for the literal "true". The result is returned, and doDelayedExchange stays true
            // when no archive is ready yet.
            if (needExch && doDelayedExchange && callTableZipper)
            {
                if (args == null)
                    args = new InvokeArgs();
                // есть ли параметр разрешающий делать несколько архивов во время одного обмена
                bool ar = args.Contains(ARG_ALLOW_SEVERAL_ZIPS) && (string)args[ARG_ALLOW_SEVERAL_ZIPS] == "true";
                bool ready = TableZipper.IsAnyZipReadyForClient(forExchange, forExchangeSQL, ar, args, di.UniqueDescr);
                doDelayedExchange = !ready;
                return ready;
            }


            // Immediate mode: the caller is told not to delay, and the result is whether either
            // list is non-empty.
            doDelayedExchange = false;
            return needExch;


        }

        /// <summary>
        /// Returns "" without a counter argument; otherwise "*counter*clientVersion", where
        /// clientVersion is "" if the ARG_TABLE entry is absent.
        /// </summary>
        private string GetPatchKey(string name, InvokeArgs args)
        {
            var pCounter = ARG_TABLE_COUNTER + name;
            var pTable = ARG_TABLE + name;
            var tableVersion = args.Contains(pTable) ? (string)args[pTable] : "";

            if (args.Contains(pCounter))
            {
                var patchKey = (string)args[pCounter];
                return "*" + patchKey + "*" + tableVersion;
            }

            return "";
        }

        public string ZipTablesToFile(string zipFileName, ref List<string> forExchange, ref List<string> forExchangeSQL, InvokeArgs args, bool doCompress = false)
        {
            // The archive is built under zipFileName plus "_" and renamed only after a successful
            // commit, so zipFileName never holds a partial archive; both names are deleted first.
            string tempFile = zipFileName + "_";
            File.Delete(zipFileName);
            File.Delete(tempFile);

            try
            {
                using (var zip = ICSharpCode.SharpZipLib.Zip.ZipFile.Create(tempFile))
                {
                    zip.BeginUpdate();

                    foreach (var e in forExchange)
                    {
                        var arr = e.Split('*');
                        string fileName = Path.Combine(PathConfiguration.TablesPath, $"{arr[0]}.xml");
                        string directory = Path.GetDirectoryName(fileName);
                        // The name transform is reset to each file's own directory, so entries are
                        // stored by file name without their folder path.
                        zip.NameTransform = new ICSharpCode.SharpZipLib.Zip.ZipNameTransform(directory);
                        zip.Add(fileName);
                    }

                    foreach (var e in forExchangeSQL)
                    {
                        var items = e.Split('*');
                        var fileName = items[0];

                        // When AddPatchesToZip returns false, the whole SQLite file is added,
                        // deflated or stored depending on doCompress.
                        if (!AddPatchesToZip(zip, fileName, args, doCompress))
                        {
                            string directory = Path.GetDirectoryName(fileName);
                            zip.NameTransform = new ICSharpCode.SharpZipLib.Zip.ZipNameTransform(directory);
                            zip.Add(fileName, doCompress ? ICSharpCode.SharpZipLib.Zip.CompressionMethod.Deflated : ICSharpCode.SharpZipLib.Zip.CompressionMethod.Stored);
                        }
                    }
                    zip.CommitUpdate();
                }
            }
            catch (Exception ex)
            {
                // On failure the temporary file is deleted and the error is logged before it is
                // rethrown.
                File.Delete(tempFile);
                Log.Write($"Не удалось сделать архив {tempFile}", ex, Log.LogType.Help);
                throw ex;
            }

            if (File.Exists(tempFile))
            {
                File.Move(tempFile, zipFileName);
            }

            // Returns the path relative to the application folder with forward slashes and no
            // leading slash: folder "C:\App" and zip "C:\App\Out\t.zip" give "Out/t.zip".
            string result = zipFileName.Substring(BaseRuntimeContext.Current.AppInstance.Folder.Length).Replace('\\', '/');
            if (result.StartsWith("/"))
            {
                result = result.Substring(1);
            }

            return result;
        }

        /// <summary>
        /// Returns false so the caller adds the whole file when the path matches no table, the
        /// client asked for full tables, or there is no counter argument. The patch is created
        /// before the counter check, so it is built even when false is returned.
        /// </summary>
        private bool AddPatchesToZip(ICSharpCode.SharpZipLib.Zip.ZipFile zipFile, string tablePath, InvokeArgs args, bool doCompress)
        {
            var tableInfo = Environment.Instance.Tables.FindByPath(tablePath);
            if (tableInfo == null)
            {
                return false;
            }

            if (args != null && args.Contains(AGR_TABLE_NEEDFULLTABLES) && (string)args[AGR_TABLE_NEEDFULLTABLES] == "true")
            {
                return false;
            }

            PatchesManager.CreatePatch(tableInfo, true);

            string tableName = Path.GetFileNameWithoutExtension(tablePath);
            tableName = tableName.Substring(27);

            var pCounter = ARG_TABLE_COUNTER + tableName;
            var pTable = ARG_TABLE + tableName;
            if (args != null && args.Contains(pCounter))
            {
                // The client counter is parsed as an integer and passed with the client version to
                // PatchesManager, which writes the patches into the archive.
                int tableNeeded = Convert.ToInt32(args[pCounter].ToString());
                string tableVersion = args[pTable].ToString();

                return PatchesManager.AddPatchesToZip(zipFile, tablePath, tableNeeded, tableVersion, doCompress);
            }

            return false;
        }

        /// <summary>
        /// Uses a pseudo-device with id "SHARE" and an empty client version, collecting
        /// device-exchangeable tables for which NeedExchangeTables returns false; the lists it
        /// fills are discarded.
        /// </summary>
        public List<string> GetSplitTableNames()
        {
            var result = new List<string>();
            var shareDevice = new DeviceInfo();
            shareDevice.DeviceId = "SHARE";

            var forExchange = new List<string>();
            var forExchangeSQL = new List<string>();

            foreach (DocumentTableInfo table in Environment.Instance.Tables)
            {
                if (table.OnlyLocal)
                    continue;

                // ServerTable == false подразумевает выгрузку с точки зрения ТСД
                // На сервере это получение данных от ТСД
                if ((!table.ServerTable && !table.ErpSide) || table.DeviceSide)
                {
                    if (!BaseRuntimeContext.Current.ServerEvents.NeedExchangeTables(table, shareDevice, "", ref forExchange,
                        ref forExchangeSQL, true))
                    {
                        result.Add(table.Name);
                    }
                }
            }

            return result;
        }

        #endregion

        #region Вспомогательные методы

        /// <summary>
        /// Appends "*counter" to each SQL entry, giving "path*7" becomes "path*7*12". The counter
        /// is -1 unless the path equals the table's own file name, in which case it is read while
        /// the file is open read-only. Missing or empty files are left out of the result.
        /// </summary>
        public List<string> AddSQLiteCounter(List<string> forExchangeSQL)
        {
            List<string> result = new List<string>(forExchangeSQL.Count);
            for (int i = 0; i < forExchangeSQL.Count; i++)
            {
                var items = forExchangeSQL[i].Split(new char[] { '*' });
                var filePath = items[0];
                var tableName = SQLiteTableFile.RemoveEnvironmentTablePrefix(Path.GetFileNameWithoutExtension(filePath));

                var tableInfo = Environment.Instance.Tables.FindByName(tableName);
                int patchNeededCounter = -1;

                if (tableInfo.IsSQLTable)
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    if (!fileInfo.Exists || fileInfo.Length == 0)
                    {
                        continue;
                    }

                    if (tableInfo.GetTableFileName() == filePath)
                    {
                        using (SQLiteFile.GetEnvironmentTableFileByFileName(filePath, tableInfo, SQLiteFile.OpenType.ReadOnly))
                        {
                            //считаем эту таблицу обновляемой по патчам
                            patchNeededCounter = PatchesManager.ReadSqliteTableCounter(filePath);
                        }
                    }
                }

                result.Add(forExchangeSQL[i] + "*" + patchNeededCounter);
            }

            return result;
        }

        /// <summary>
        /// Maps table name to version. A SQL entry maps to its second and last segments, so
        /// "path*7*3*5*12" gives "7*12". A later entry for the same name overwrites an earlier one.
        /// </summary>
        public static Dictionary<string, string> GetTableVersions(List<string> forExchange, List<string> forExchangeSQL)
        {
            Dictionary<string, string> exchange = new Dictionary<string, string>();

            for (int i = 0; i < forExchange.Count; i++)
            {
                var items = forExchange[i].Split(new char[] { '*' });
                var tableName = items[0];
                exchange[tableName] = items[1];
            }
            
            for (int i = 0; i < forExchangeSQL.Count; i++)
            {
                var items = forExchangeSQL[i].Split(new char[] { '*' });
                var filePath = items[0];
                var tableName = SQLiteTableFile.RemoveEnvironmentTablePrefix(Path.GetFileNameWithoutExtension(filePath));

                exchange[tableName] = items[1] + "*" + items.Last();
            }

            return exchange;
        }

        #endregion

    }

    #region Класс BatchUpdateLockInfo

    /// <summary>
    /// Per-table gate built on a ManualResetEvent that starts open. BeginLockUpdate closes it,
    /// EndLockUpdate opens it, and WaitLockUpdate blocks while it is closed; calls are not counted.
    /// </summary>
    public class BatchUpdateLockInfoHolder
    {
        protected ManualResetEvent _batchUpdateAvail = new ManualResetEvent(true);

        public void BeginLockUpdate()
        {
            this._batchUpdateAvail.Reset();
        }

        public void EndLockUpdate() 
        {
            this._batchUpdateAvail.Set();
        }

        public void WaitLockUpdate()
        {
            this._batchUpdateAvail.WaitOne();
        }
    }
    #endregion Класс BatchUpdateLockInfo

    #region ObjectCollection

    /// <summary>
    /// Thread-safe object collection that can be queried by DocumentQuery; each method hands this
    /// collection and a false flag to the matching query call.
    /// </summary>
    public class ObjectCollection : ThreadSafeCollection<object>, Alnotor.Warehouse.Compact.IQueryable
    {
        public object SelectLine(ILocalScope localScope, DocumentQuery dq)
        {
            return dq.SelectLine(this, localScope, false);
        }

        public System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery dq)
        {
            return dq.SelectLines(this, localScope, false);
        }

        public int DeleteLines(ILocalScope localScope, DocumentQuery dq)
        {
            return dq.DeleteLines(this, localScope, false);
        }

        /// <summary>
        /// Factory returning a new empty collection typed as IList.
        /// </summary>
        public static System.Collections.IList CreateServerHosted()
        {
            return new ObjectCollection();
        }
    }

    #endregion
}
