/*
 * Stages an upload of warehouse cells into a SQLite cells file and then publishes that file as the
 * application's common cells file. A session is opened with BeginUploadCells, fed with any number
 * of UploadCells batches, and closed with EndUploadCells; ResetUploadCells abandons it. Each batch
 * is split: cells whose barcode parses as a template are kept in memory, and the remaining fixed
 * cells are written to the file straight away. At the end the file is copied over the common cells
 * file, the cells version is raised, and the kept template cells go to the support object.
 */
using System;
using Alnotor.Collections;
using System.IO;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
	public class CellExchangeFileCore
	{
		/// <summary>
		/// Path of the staging cells file; each session and GetCells open it again by this name.
		/// </summary>
		string _fileName;
		bool _uploadOverwrite;
		ICellExchangerFileCoreSupport _support;

        /// <summary>
        /// Becomes true once any batch holds at least one cell. FinalizeUpload does not clear it,
        /// so it keeps its value after a session ends and ResetVersionCache relies on that.
        /// </summary>
        bool _hasSQLiteCells;

        /// <summary>
        /// Open staging file for the current session. Non-null means a session is open;
        /// FinalizeUpload disposes it and sets it back to null.
        /// </summary>
        SQLiteFile _tableCells;
        string _cellsWarehouseStorageId;
        /// <summary>
        /// Template cells gathered across every batch of a session, sent as one set in
        /// EndUploadCells.
        /// </summary>
        CellCollection _templateCells = new CellCollection();


        /// <summary>
        /// Message texts are translated once, when the class is first used.
        /// </summary>
        public static string CELL_UPLOAD_STARTED = MultiLang.TR.Translate("AZA6Iw-72", "Cell unloading has already started. Finished the previous session of the discharge.");
        public static string CELL_UPLOAD_NOTSTARTED = MultiLang.TR.Translate("AZA6JQ-73", "Cell unloading did not start or was aborted with an error. To start the discharge you should call BeginUploadCells.");

        //=========================================================

        public CellExchangeFileCore(string filename, ICellExchangerFileCoreSupport support)
        {
            _support = support;
            _fileName = filename;
        }

        public bool HasSQLiteCells
        {
            get { return _hasSQLiteCells; }
        }

        //=========================================================

        public static void SeparateCells(CellCollection inputCells, CellCollection templateCells, CellCollection fixedCells)
        {
            // Each input cell goes into exactly one of the two output collections, in input order.
            foreach( Cell cell in inputCells )
            {
                // A null result from the template parser means the barcode is a plain barcode, so
                // the cell is fixed.
                TemplateDescription td = TemplateParser.ProcessTemplate(cell.Barcode);
                if (td == null)
                {
                    fixedCells.Add(cell);
                }
                else
                {
                    templateCells.Add(cell);
                }
            }
        }

        //=========================================================

        private void FinalizeUpload()
        {
            // Ends the session state: it closes the staging file and drops the gathered template
            // cells. Both the failure paths and the normal path use this, so a new
            // BeginUploadCells can follow.
            if (_tableCells != null)
            {
                _tableCells.Dispose();
                _tableCells = null;
            }
            _templateCells.Clear();
        }

        public CellCollection GetCells( string strWarehouseId)
        {
            // Opens its own handle on the staging file and does not use the session's handle, so
            // it also works when no session is open. The handle is disposed before returning.
            using( SQLiteFile sqliteFile = SQLiteFile.GetCellsFileByFileName(_fileName, SQLiteFile.OpenType.ReadWrite) )
            {
                return sqliteFile.Cells.GetCellsByWarehouse( strWarehouseId);
            }
        }

        //=========================================================

        public void BeginUploadCells(string warehouseStorageId, bool overwrite)
        {
            // Only one session per instance; a second Begin without End or Reset throws.
            if (_tableCells != null)
                throw new Exception(CELL_UPLOAD_STARTED);

            _uploadOverwrite = overwrite;

            _cellsWarehouseStorageId = warehouseStorageId;

            _templateCells.Clear();

            // The file stays open until FinalizeUpload, and every later batch writes through this
            // handle.
            _tableCells = SQLiteFile.GetCellsFileByFileName(_fileName, SQLiteFile.OpenType.ReadWrite);
            // With overwrite set, the warehouse storage's existing cells are removed in their own
            // committed transaction before any batch is added, so the upload replaces them rather
            // than merging with them.
            if (_uploadOverwrite)
            {
                SQLiteTableCells tac = _tableCells.Cells;
                tac.BeginTrans();
                tac.RemoveCellsByWarehouseStorageId(_cellsWarehouseStorageId);
                tac.CommitTrans();
            }
        }

        /// <summary>
        /// Removes the cells that a batch has renamed. A row whose "OldBarcode" field holds a
        /// string different from its current Barcode has its old barcode removed from this
        /// warehouse storage. For example, OldBarcode "A-01" with Barcode "A-02" removes "A-01"
        /// before "A-02" is added. Rows without the field, or with a non-string or identical value,
        /// are left alone.
        /// </summary>
        private void CheckRenameBarcode( SQLiteTableCells tableCells, CellCollection rows)
        {
            StringCollection removedIds = new StringCollection();
            foreach (Cell cell in rows)
            {
                FieldValue fv = cell.Fields.FindByFieldName("OldBarcode");
                if (fv != null)
                {
                    string oldBarcode = fv.Value as string;
                    if (oldBarcode != null) 
                    {
                        if (oldBarcode != cell.Barcode)
                        {
                            removedIds.Add(oldBarcode);
                        }
                    }
                }
            }

            if (removedIds.Count > 0)
            {
                tableCells.RemoveCellsByBarcodes(_cellsWarehouseStorageId, removedIds);
            }
        }

        //=========================================================

        public void UploadCells(CellCollection rows)
        {
            // Batches are only accepted inside a session started by BeginUploadCells.
            if (_tableCells == null)
                throw new Exception(CELL_UPLOAD_NOTSTARTED);

            try
            {
                CellCollection fixedCells = new CellCollection();
                // Template cells are added to the session-wide collection, while fixed cells are
                // local to this batch.
                SeparateCells(rows, _templateCells, fixedCells);

                if (fixedCells.Count > 0 || _templateCells.Count > 0)
                {
                    _hasSQLiteCells = true;

                    SQLiteTableCells tac = _tableCells.Cells;
                    if (fixedCells.Count > 0)
                    {
                        // The rename removals and the additions of this batch share one
                        // transaction.
                        tac.BeginTrans();

                        // Найдем ячейки, которые могли быть переименованны, 
                        // чтобы не появились дубли на сервере.
                        CheckRenameBarcode( tac, rows);

                        // Only the fixed cells of the batch are added here; template cells are
                        // passed on at EndUploadCells.
                        foreach (Cell cell in fixedCells)
                        {
                            tac.AddCell(_cellsWarehouseStorageId, cell);
                        }

                        tac.CommitTrans();
                    }

                }
            }
            catch
            {
                // Any failure ends the whole session, closing the file and discarding the gathered
                // template cells, before the exception is passed on; the caller has to start again
                // with BeginUploadCells.
                FinalizeUpload();
                throw;
            }
        }

        public void RemoveCellsByIds( StringCollection Ids)
        {
            if (Ids == null || Ids.Count == 0) return;
            // Uses the session's open file, so it is meant to be called between BeginUploadCells
            // and EndUploadCells. Null or empty input does nothing.
            SQLiteTableCells tac = _tableCells.Cells;
            tac.BeginTrans();
            tac.RemoveCellsByIds( Ids);
            tac.CommitTrans();
        }

        public void RemoveCellsByBarcodes( StringCollection barcodes)
        {
            if (barcodes == null || barcodes.Count == 0) return;
            // Barcodes are removed only within the warehouse storage given to BeginUploadCells.
            SQLiteTableCells tac = _tableCells.Cells;
            tac.BeginTrans();
            tac.RemoveCellsByBarcodes( _cellsWarehouseStorageId, barcodes);
            tac.CommitTrans();
        }

        //=========================================================

		public void EndUploadCells()
		{
			if (_tableCells == null)
				throw new Exception(CELL_UPLOAD_NOTSTARTED);

			try
			{
                // The staging file is published first, and only then is the common file's version
                // raised, so the new version refers to the copied data.
                EndUpdateFile();
                if (_hasSQLiteCells)
                {
                    using (SQLiteFile sqliteFile = SQLiteFile.GetCellsFile(BaseRuntimeContext.Current.AppInstance.Folders.MainDataFolder, SQLiteFile.OpenType.ReadWrite))
                    {
                        sqliteFile.Cells.NewVersion();
                    }
                }

                // Without a support object the gathered template cells are not passed on anywhere.
                if (_support != null) _support.UploadTemplateCells(_templateCells, _cellsWarehouseStorageId, _uploadOverwrite);
			}
			finally
			{
				// The session is closed even if publishing or the support call throws.
				FinalizeUpload();
            }
        }

        //=========================================================

        void EndUpdateFile()
        {
            if (_tableCells == null) throw new System.ArgumentNullException("tableCells");

            // Counts failed attempts. The catch rethrows once the count passes 3, so there are at
            // most four attempts with a 300 ms pause after each of the first three failures.
            int tryCount = 0;

            bool hasLock = false;

            string uploadCellsFileName = _tableCells.FileName;
            // The common cells file that the staging file replaces.
            string commonCellsFileName = System.IO.Path.Combine(BaseRuntimeContext.Current.AppInstance.Folders.MainDataFolder, "Alnotor.Warehouse.Cells.sqlite");

            if (string.IsNullOrEmpty(uploadCellsFileName)) throw new System.ArgumentNullException("uploadCellsFileName");
            if (string.IsNullOrEmpty(commonCellsFileName)) throw new System.ArgumentNullException("commonCellsFileName");

            while (true)
            {
                try
                {
                    // The common file is locked, and its pooled connections are closed, only when
                    // there is something to publish.
                    if (_hasSQLiteCells)
                    {
                        SQLiteConnectionPool.Instance.LockTableAndCloseConnections(commonCellsFileName);
                        hasLock = true;
                    }

                    // If the staging file is missing, the problem is logged and the loop ends
                    // without copying or throwing.
                    if (!File.Exists(uploadCellsFileName)) // Странно, такого быть не должно!
                    {
                        Log.Write(string.Format(LR.Get("Не найден файл для завершения импорта ячеек: {0}"), uploadCellsFileName), Log.LogType.Error);
                        break;
                    }

                    // Copies with overwrite and then deletes the staging file, so a successful
                    // attempt leaves only the common file.
                    System.IO.File.Copy(uploadCellsFileName, commonCellsFileName, true);
                    System.IO.File.Delete(uploadCellsFileName);
                    break;
                }
                catch
                {
                    tryCount++;
                    if (tryCount > 3) throw;

                    System.Threading.Thread.Sleep(300);
                    continue;
                }
                finally
                {
                    if (hasLock) SQLiteConnectionPool.Instance.ReleaseTableWrite(commonCellsFileName);
                }
            }
        }

        //=========================================================

        public void ResetVersionCache()
        {
            // A local copy of the field is tested and used, so the check and the use refer to the
            // same object.
            SQLiteFile sqlFile = _tableCells;
            if (sqlFile != null)
            {
                // During a session the cache is reset through the open cells table.
                if (_hasSQLiteCells)
                {
                    SQLiteTableCells sqlTable = sqlFile.Cells;
                    sqlTable.ResetVersionCache();
                }
            }
            else
            {
                // Without an open session the stored "Cells" table version is updated directly. In
                // both branches nothing happens unless cells were uploaded earlier on this
                // instance.
                if (_hasSQLiteCells)
                {
                    // Функция может вызываться без прямого вызова BeginUploadCells и выгрузки ячеек.
                    SQLiteTableCommon.UpdateSQLiteTableVersion("Cells", string.Empty);
                }
            }
        }


        /// <summary>
        /// Сбрасывает состояния обработки выгрузки ячеек.
        /// </summary>
        public void ResetUploadCells()
        {
            // Cleanup only: rows already committed to the staging file stay where they are.
            FinalizeUpload();
        }


		
	}
}
