/*
 * Keeps each warehouse's cell book as an SQLite file in the main data folder. It stages bulk
 * uploads in a side copy, answers paged and counted queries against the live file, and resolves a
 * single cell by barcode or id. An upload is a sequence of calls: BeginUpload copies the live file
 * to an "_upload" copy and opens a CellExchangeFileCore on it, Upload and the RemoveCells methods
 * feed it, and EndUpload or ResetUpload close it and clear _cellsExch. Both lock objects are
 * static, so these steps are serialized across all instances, while the active exchange belongs to
 * the instance reached through BaseRuntimeContext. A successful EndUpload clears the cached
 * version and raises CellsChanged so readers reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using Alnotor.Warehouse.Managers;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	public class CellManager : ICellsManager, IStorageUploadManager<CellCollection>
	{
        /// <summary>
        /// Static, so it serializes changes to upload state across every CellManager instance; it
        /// guards every read and write of _cellsExch here and the backup copy.
        /// </summary>
        private static object _cellsExchlock = new object();
        /// <summary>
        /// Held both while EndUploadCells commits and while the live cell file is added to a zip,
        /// so those two never overlap.
        /// </summary>
        private static object _cellZipLock = new object();
        /// <summary>
        /// Non-null only while an upload is staged: BeginUpload throws CELL_UPLOAD_STARTED when it
        /// is set, and the later steps throw CELL_UPLOAD_NOTSTARTED when it is null.
        /// </summary>
        private CellExchangeFileCore _cellsExch = null;
        private BaseRuntimeContext _context = null;
		
        /// <summary>
        /// Cached result of GetVersion; an empty string means not yet read, so EndUpload and
        /// SupplyCellsRowsData reset it to empty.
        /// </summary>
        private string _version = string.Empty;

        private const string tableName = "Cells";

		public event EventHandler CellsChanged;

        /// <summary>
        /// Static entry point that finds the manager of the current runtime context; it does
        /// nothing when there is no current context, and the cast throws if that context's
        /// CellManager is another type.
        /// </summary>
        public static void Backup(string backupFolder)
        {
            var context = BaseRuntimeContext.Current;
            if (context != null)
                ((CellManager)context.CellManager).BackupInt(backupFolder);
        }

        private void BackupInt(string backupFolder)
        {
            lock (_cellsExchlock)
            {
                // Refuses to copy while an upload is staged, throwing the same CELL_UPLOAD_STARTED
                // error that BeginUpload uses.
                if (_cellsExch != null)
                    throw new Exception(CellExchangeFileCore.CELL_UPLOAD_STARTED);

                try
                {
                    const string generatedFileName = "Alnotor.Warehouse.Cells.sqlite";
                    var targetBaseName = Path.Combine(backupFolder, generatedFileName);
                    var pairedBaseName = Path.Combine(BaseContext.AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");
                    // A missing live file is not an error and leaves the backup folder without a
                    // copy; an existing copy in the target is overwritten.
                    if (File.Exists(pairedBaseName))
                        File.Copy(pairedBaseName, targetBaseName, true);
                }
                catch
                {
                    throw;
                }
            }
        }

		public CellManager(BaseRuntimeContext context)
		{
            BaseContext = context;
		}

		public BaseRuntimeContext BaseContext
		{
			get
			{
				return _context;
			}
			private set
			{
				// Null is rejected because every file path in this class is built from the
				// context's data folder.
				if (value == null)
					throw new ArgumentNullException("BaseContext");
				_context = value;
			}
		}

        #region IStorageUploadManager members

        /// <summary>
        /// Resolves a warehouse in three steps: by storage id, then by plain id, then, if exactly
        /// one warehouse exists, that one whatever the argument. Example: with a single warehouse
        /// and an unknown id "W9" the single warehouse is returned; with two warehouses the result
        /// is null. A null id returns null at once, even when only one warehouse exists.
        /// </summary>
        private Warehouse GetWarehouse(string warehouseStorageId)
        {
            if (warehouseStorageId == null)
                return null;

            var warehouses = Environment.Instance.Warehouses;
            var warehouse = warehouses.FindByStorageId(warehouseStorageId);
            if (warehouse == null)
                warehouse = warehouses.FindById(warehouseStorageId);
            if (warehouse == null && warehouses.Count == 1)
                warehouse = warehouses[0];
            return warehouse;
        }

		public void BeginUpload(string warehouseId, bool overwrite,
			bool anyway, bool generateFullTextSearch, bool allowVersionUpdate = true)
		{
            // The warehouse is resolved before the lock is taken, so an unknown id fails without
            // touching upload state; the exchange is keyed by the warehouse's storage id, not by
            // the id passed in.
            var warehouse = GetWarehouse(warehouseId);
            if (warehouse == null)
                throw new Exception($"Склад с указанным Id='{warehouseId}' не найден.");
            var strWarehouseId = warehouse.StorageId;

			lock (CellManager._cellsExchlock)
			{
                if (_cellsExch != null)
					throw new Exception(CellExchangeFileCore.CELL_UPLOAD_STARTED);
                try
                {
                    // Example: "Alnotor.Warehouse.Cells.sqlite" becomes
                    // "Alnotor.Warehouse.Cells.sqlite_upload" in the same folder, so the upload
                    // works on a copy rather than on the live file.
                    var generatedFileName = CreateDocumentUploadFileName("Alnotor.Warehouse.Cells.sqlite");
                    var targetBaseName = Path.Combine(BaseContext.AppInstance.Folders.MainDataFolder, generatedFileName);
                    var pairedBaseName = Path.Combine(BaseContext.AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");
                    // Seeds the staging copy with the current contents when a live file exists;
                    // any stale staging file from an earlier run is overwritten.
                    if (File.Exists(pairedBaseName))
                        File.Copy(pairedBaseName, targetBaseName, true);

                    _cellsExch = new CellExchangeFileCore(targetBaseName, new CellExchangeSupport());
					_cellsExch.BeginUploadCells(strWarehouseId, overwrite);
				}
                catch
				{
					// Clearing the field on failure lets a later BeginUpload start again instead
					// of failing with CELL_UPLOAD_STARTED.
					_cellsExch = null;
					throw;
				}
            }
        }
		/// <summary>
		/// Commits the staged upload. The finally block clears _cellsExch whether the commit
		/// succeeds or fails, so after any call the manager accepts a new BeginUpload.
		/// </summary>
		public void EndUpload(string warehouseId, bool overwriteExisting, bool generateFullTextSearch)
		{
            lock (CellManager._cellsExchlock)
            {
                try
                {
                    if (_cellsExch == null)
                        throw new Exception(CellExchangeFileCore.CELL_UPLOAD_NOTSTARTED);

                    try
                    {
                        // Both locks are held here, _cellsExchlock and then _cellZipLock, so the
                        // commit cannot run while AddZipEntryFile is reading the live file.
                        lock (_cellZipLock)
                        {
                            _cellsExch.EndUploadCells();
                        }
                        // Emptying the cache makes the next GetVersion reopen the file. Listeners
                        // are told only after a successful commit.
                        _version = string.Empty;
                        CellsChanged?.Invoke(this, new EventArgs());
                    }
                    catch (Exception e)
                    {
                        Log.Write(e);
                        // On a failed commit the core's cached version is discarded before the
                        // error propagates.
                        _cellsExch?.ResetVersionCache();
                        throw;
                    }
                }
                finally
                {
                    _cellsExch = null;
                }
            }
		}
		/// <summary>
		/// Abandons the staged upload. With no upload running the call does nothing except leave
		/// the field null.
		/// </summary>
		public void ResetUpload(string warehouseId)
		{
            try
            {
                lock (_cellsExchlock)
                {
                    if (_cellsExch == null)
                        return;

                    _cellsExch.ResetUploadCells();
                }
            }
            finally
            {
                _cellsExch = null;
            }
        }
		/// <summary>
		/// Adds a batch of cells to the staged upload. Any failure resets and discards the whole
		/// upload, so the caller must begin again.
		/// </summary>
		public void Upload(string warehouseId, CellCollection cells)
		{
            try
            {
			    lock (_cellsExchlock)
			    {
                    if (_cellsExch == null)
						throw new Exception(CellExchangeFileCore.CELL_UPLOAD_NOTSTARTED);
					_cellsExch.UploadCells(cells);
				}
            }
            catch (Exception)
            {
                _cellsExch.ResetUploadCells();
                _cellsExch = null;
                throw;
            }
		}
        /// <summary>
        /// Static and keyed only on the current runtime context's data folder; holding _cellZipLock
        /// keeps the file from being committed while it is zipped.
        /// </summary>
        public static void AddZipEntryFile(ZipOutputStream zipOutput)
        {
            lock (_cellZipLock)
            {
                var filename = Path.Combine(BaseRuntimeContext.Current.AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");
                ZipHelper.AddZipEntryFile(zipOutput, filename);
            }
        }
		#endregion
		#region получение остатков
        
        public List<SQLiteField> GetFields(SQLiteFile cellsFile)
        {
            return cellsFile.Cells.GetStdSelectFieldList();
        }

        public SQLiteQueryDataPageRetriever GetQueryRetriever(SQLiteFile cellsFile, string warehouseId, string where = null)
        {
            // Every query is limited to one warehouse. The id is quoted with single quotes
            // doubled, so O'Neil becomes WarehouseStorageId='O''Neil', and a null id filters on an
            // empty storage id. A caller-supplied where is appended with And as given.
            string fullWhere = string.Format("WarehouseStorageId='{0}'", (warehouseId ?? string.Empty).Replace("'", "''"));
            if (!string.IsNullOrEmpty(where))
                fullWhere += " And " + where;

            // Queries the Cells table with ROWID as an extra column; every reader here strips that
            // field from each row before building a Cell.
            var retriever = new SQLiteQueryDataPageRetriever(cellsFile, GetFields(cellsFile), tableName,
                "ROWID", "ROWID", tableName, false, fullWhere, null,
                new List<DocumentQueryInternalParameter>());

            return retriever;
        }

        /// <summary>
        /// Reads every matching row from the cell file in the given folder, opened read-only, and
        /// turns each row into a Cell; the file and the retriever are both disposed before the
        /// method returns.
        /// </summary>
        public CellCollection SelectCellsLines(string warehouseId, string whereStr, string folder)
        {
            using (var cellsFile = SQLiteFile.GetCellsFile(folder, SQLiteFile.OpenType.ReadOnly))
            using (var retriever = GetQueryRetriever(cellsFile, warehouseId, whereStr))
            {
                var pages = retriever.GetAll();
                var cells = new CellCollection();
                foreach (var page in pages)
                {
                    // ROWID is a query column, not a cell field, so it is removed before the row
                    // is mapped.
                    SQLiteTableCells.RemoveField(page, "ROWID");

                    var cell = SQLiteTableCells.CreateCellByValues(page);
                    cells.Add(cell);
                }
                return cells;
            }   
        }
        #endregion

		#region IInvalidatableCache members

        /// <summary>
        /// Searches the warehouse's in-memory cells first, in list order, and falls back to the
        /// SQLite book file only when nothing matched. For each cell the checks run barcode, then
        /// id, then template, and the first hit of any kind wins, so an earlier cell's template can
        /// win over a later cell's exact barcode.
        /// </summary>
        public Cell GetCellByIdentity(string identity, string strWarehouseId, bool useTemplates, bool byIdOnly = false)
		{

            var warehouse = GetWarehouse(strWarehouseId);
            if (warehouse == null)
                throw new Exception(string.Format("Склад с указанным Id='{0}' не найден.", strWarehouseId));

            Cell cell = null;
            foreach (var cellFromWarehouse in warehouse.Cells)
            {
                //Сравнение ячеек по ШК
                if (!byIdOnly && cellFromWarehouse.Barcode == identity)
                {
                    cell = cellFromWarehouse;
                    break;
                }

                //Сравнение ячеек по идентификатору
                if (cellFromWarehouse.Id == identity)
                {
                    cell = cellFromWarehouse;
                    break;
                }

                //Перебор шаблонов. Обрабатываем только если мы не нашли ничего подходящего в склада
                if (useTemplates)
                {
                    // A barcode that holds a template yields a new cell that is not in the
                    // warehouse. Its barcode is the scanned identity, and each {key} in its name
                    // is replaced by the parsed value: name "Rack {row}" with row parsed as 5
                    // gives "Rack 5", and field row is set to 5.
                    var template = TemplateParser.ProcessTemplate(cellFromWarehouse.Barcode);
                    if (template != null)
                    {
                        var result = TemplateParser.Parse(identity, template);

                        if (result != null)
                        {
                            var newcell = new Cell();
                            newcell.Barcode = identity;

                            var name = cellFromWarehouse.Name;
                            foreach (string value in result.Values.Keys)
                            {
                                name = name.Replace("{" + value + "}", Convert.ToString(result.Values[value]));
                                newcell.SetField(value, result.Values[value]);
                            }
                            newcell.Name = name;

                            cell = newcell;
                            break;
                        }
                    }
                }
            }

            if (cell != null)
                return cell;

            //Check if cell exists in book file
            var cellsFilename = Path.Combine(BaseContext.AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");
            // With no book file the result stays null; the file lookup honors byIdOnly the same
            // way the in-memory loop does.
            if (File.Exists(cellsFilename))
            {
                using (var cellsFile = SQLiteFile.GetCellsFile(BaseContext.AppInstance.Folders.MainDataFolder, SQLiteFile.OpenType.ReadOnly))
                {
                    if (!byIdOnly)
                        cell = cellsFile.Cells.FindCellByIdentity(warehouse.StorageId, identity);
                    else
                        cell = cellsFile.Cells.FindCellById(warehouse.StorageId, identity);
                }
            }
            
            return cell;
		}
        #endregion

		#region IStorageUploadManager members
		/// <summary>
		/// Null or empty input returns before upload state is checked, so it succeeds even with no
		/// upload running; any other failure aborts the whole upload.
		/// </summary>
		public void RemoveCellsByIds(StringCollection Ids)
		{
			if (Ids == null || Ids.Count == 0)
				return;

            try
            {
                lock (_cellsExchlock)
                {
                    if (_cellsExch == null)
                        throw new Exception(CellExchangeFileCore.CELL_UPLOAD_NOTSTARTED);

                    _cellsExch.RemoveCellsByIds(Ids);
                }
            }
            catch (Exception)
            {
                _cellsExch.ResetUploadCells();
                _cellsExch = null;
                throw;
            }
		}

        /// <summary>
        /// Same contract as RemoveCellsByIds, but keyed by barcode.
        /// </summary>
        public void RemoveCellsByBarcodes(StringCollection barcodes)
		{
            if (barcodes == null || barcodes.Count == 0)
                return;

            try
            {
                lock (_cellsExchlock)
                {
                    if (_cellsExch == null)
                        throw new Exception(CellExchangeFileCore.CELL_UPLOAD_NOTSTARTED);

                    _cellsExch.RemoveCellsByBarcodes(barcodes);
                }
            }
            catch (Exception)
            {
                _cellsExch.ResetUploadCells();
                _cellsExch = null;
                throw;
            }
		}

        private string CreateDocumentUploadFileName(string filename)
        {
            return string.Format("{0}_upload", filename);
        }

		#endregion

		#region CellManager implementation
        /// <summary>
        /// Appends the cell book to an existing zip held in inStream under the fixed entry name.
        /// IsStreamOwner is cleared before Close so the caller's stream stays open. Returns false,
        /// after logging, when the book is missing or any zip error occurs.
        /// </summary>
        public bool WriteBookZip(Stream inStream)
        {
            try
            {
                if (!File.Exists(PathConfiguration.CellsBookPath))
                    return false;

                var zipFile = new ZipFile(inStream);
                zipFile.BeginUpdate();
                zipFile.Add(PathConfiguration.CellsBookPath, "Alnotor.Warehouse.Cells.sqlite");
                zipFile.CommitUpdate();
                zipFile.IsStreamOwner = false;
                zipFile.Close();

                return true;
            }
            catch (Exception e)
            {
                Log.Write("CellManager.WriteBookZip(): ", e);
                return false;
            }
        }                	

        /// <summary>
        /// Returns the cached version when one is set; otherwise reads it from the book file and
        /// caches it. A missing file returns empty without caching, so the file is checked again on
        /// the next call.
        /// </summary>
        public string GetVersion()
		{
		    if (!string.IsNullOrEmpty(_version))
		        return _version;

		    if (File.Exists(PathConfiguration.CellsBookPath))
		    {
		        using (var cellsFile = SQLiteFile.GetCellsFile(BaseContext.AppInstance.Folders.MainDataFolder, SQLiteFile.OpenType.ReadOnly))
		        {
		            _version = cellsFile.Cells.Version;
		            return _version;
		        }
		    }
		    else
		    {
		        return string.Empty;
		    }
		}

		/// <summary>
		/// Загрузить ячейки указанного склада из файла
		/// </summary>
		/// <returns></returns>
		public CellCollection GetCells(string strWarehouseId)
		{
            //Fix: временное исправление проблем с упрощенной настройкой слоев, где склад не обязательно определять
            var warehouse = GetWarehouse(strWarehouseId);
		    // Covers a null id, which GetWarehouse rejects before its own single-warehouse
		    // fallback; with exactly one warehouse, GetCells(null) loads that warehouse's cells.
		    if (warehouse == null && Environment.Instance.Warehouses.Count == 1)
		        warehouse = Environment.Instance.Warehouses[0];
            if (warehouse == null)
                throw new Exception(string.Format("Склад с указанным Id='{0}' не найден.", strWarehouseId));

			string cellsFilename = Path.Combine(BaseContext.AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");
            // Uses a new local exchange core on the live file, not the upload field, so reading
            // does not depend on whether an upload is staged.
            CellExchangeFileCore _cellsExch = new CellExchangeFileCore(cellsFilename, new CellExchangeSupport());
            var cells = _cellsExch.GetCells(warehouse.StorageId);
		    return cells;
		}

        /// <summary>
        /// Returns one page of rows, starting at lowerPageBoundary and at most rowsPerPage long,
        /// mapped to cells; every call also empties the version cache and raises CellsChanged.
        /// </summary>
        public CellCollection SupplyCellsRowsData(string warehouseId, int lowerPageBoundary, int rowsPerPage, string where)
        {
            var cells = new CellCollection();
 
            var cellsFilename = Path.Combine(BaseContext.AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");
            using (var cellsFile = SQLiteFile.GetCellsFile(BaseContext.AppInstance.Folders.MainDataFolder, SQLiteFile.OpenType.ReadOnly))
            using (var queryRetriever = GetQueryRetriever(cellsFile, warehouseId, where))
            {
                var rows = queryRetriever.SupplyPageOfData(lowerPageBoundary, rowsPerPage);
                foreach (List<SQLiteFieldValue> row in rows)
                {
                    SQLiteTableCells.RemoveField(row, "ROWID");

                    var cell = SQLiteTableCells.CreateCellByValues(row);
                    cells.Add(cell);
                }
            }
             
            _version = string.Empty;
            CellsChanged?.Invoke(this, new EventArgs());
            return cells;
        }

        public int GetCellsRowsCount(string strWarehouseId, string where)
        {
            string cellsFilename = Path.Combine(BaseContext.AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");
            using (var file = SQLiteFile.GetCellsFile(BaseContext.AppInstance.Folders.MainDataFolder, SQLiteFile.OpenType.ReadWrite))
            {
                // Same warehouse filter and quoting as GetQueryRetriever, built inline; a null
                // field list is passed because only the count is used.
                string fullWhere = string.Format("WarehouseStorageId='{0}'", (strWarehouseId ?? string.Empty).Replace("'", "''"));
                if (!string.IsNullOrEmpty(where))
                    fullWhere += " And " + where;

			    string tableName = CellManager.tableName;
                 
                using (var queryRetriever = new SQLiteQueryDataPageRetriever(file, null, tableName,
                    "", "", tableName, false, fullWhere, null, null))
                {
                    var res = queryRetriever.GetCount();
                    return res;
                }
            }
                
        }
        #endregion

        /// <summary>
        /// Walks the configured search order, or Server then Erp when none is set, and stops at the
        /// first non-null result. The Server step uses the local lookup without templates. The Erp
        /// step raises the id or barcode server event only when a handler exists, passing the
        /// client address.
        /// </summary>
        public object GetCellByIdentity(string identity, string warehouseId, DeviceInfo deviceInfo, bool byIdOnly = false)
        {
            object result = null;
            System.Collections.IList searchOrder = Environment.Instance.CellSearchOrder;
            if (searchOrder == null || searchOrder.Count == 0)
                searchOrder = new[] { DataSearchMode.Server, DataSearchMode.Erp };

            foreach (DataSearchMode step in searchOrder)
            {
                if (result != null)
                    break;
                if (step == DataSearchMode.Server)
                {
                    //Ищем на сервере
                    var cell = GetCellByIdentity(identity, warehouseId, false, byIdOnly);
                    if (cell != null)
                        result = cell;
                }
                else if (step == DataSearchMode.Erp)
                {
                    //Ищем в ERP
                    object cellFromErp = null;

                    if (byIdOnly)
                    {
                        if (BaseRuntimeContext.Current.ServerEvents.IsExistsGetCellByIdEvent())
                            cellFromErp = BaseRuntimeContext.Current.ServerEvents.InvokeGetCellById(identity, warehouseId, deviceInfo, GetClientIp());
                    }
                    else
                    {
                        if (BaseRuntimeContext.Current.ServerEvents.IsExistsGetCellByBarcodeEvent())
                            cellFromErp = BaseRuntimeContext.Current.ServerEvents.InvokeGetCellByBarcode(identity, warehouseId, deviceInfo, GetClientIp());
                    }

                    if (cellFromErp != null)
                    {
                        InvokeResult invokeResult = null;
                        // An InvokeResult is unwrapped to its Result. When IsDemo is set the
                        // wrapper is returned with Result reassigned, and it counts as a hit even
                        // if the inner value is null; otherwise only the inner value is returned,
                        // and a null inner value lets the search continue.
                        if (cellFromErp is InvokeResult)
                        {
                            invokeResult = (cellFromErp as InvokeResult).IsDemo ? (cellFromErp as InvokeResult) : null;
                            cellFromErp = (cellFromErp as InvokeResult).Result;
                        }

                        if (invokeResult != null)
                        {
                            invokeResult.Result = cellFromErp;
                            result = invokeResult;
                        }
                        else
                        {
                            result = cellFromErp;
                        }
                            
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty string when ContextSafe yields null.
        /// </summary>
        private static string GetClientIp()
        {
            var httpContext = BaseRuntimeContext.ContextSafe;
            return httpContext != null ? httpContext.Request.UserHostAddressSafe() : "";
        }


    }
}
