/*
 * Runs one cell upload session against a local SQLite cells file. Incoming cells are split by
 * barcode: cells with plain barcodes are written to the file, and template cells are collected and
 * handed to the support object at the end. Callers must call BeginUploadCells, then UploadCells
 * any number of times, then EndUploadCells. A non-null _tableCells marks an open session.
 * FinalizeUpload closes the file and clears the collected templates when a session ends normally,
 * fails during UploadCells, or is reset. GetCells opens the file on its own and does not need a
 * session.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.IO;
using Alnotor.Warehouse.SQLite;
namespace Alnotor.Warehouse
{
	/// <summary>
	/// Общая логика работы с выгрузкой ячеек. Опорный класс для работы с выгрузкой единым образом.
	/// </summary>
	[ComVisible(false)]
	public class CellExchangeFileCore
	{
		/// <summary>
		/// Поддержка для вариантов обменов
		/// </summary>
		ICellExchangerFileCoreSupport _support;
		/// <summary>
		/// Path of the SQLite cells file; it is opened per GetCells call and for the length of an
		/// upload session.
		/// </summary>
		String _fileName;
		/// <summary>
		/// Overwrite flag from BeginUploadCells, kept so EndUploadCells can pass it on with the
		/// template cells.
		/// </summary>
		Boolean _uploadOverwrite;
		public static String CELL_UPLOAD_STARTED = MultiLang.TR.Translate("AZA6Iw-72", "Cell unloading has already started. Finished the previous session of the discharge.");
		public static String CELL_UPLOAD_NOTSTARTED = MultiLang.TR.Translate("AZA6JQ-73", "Cell unloading did not start or was aborted with an error. To start the discharge you should call BeginUploadCells.");
		/// <summary>
		/// Set once any UploadCells batch holds cells. Neither BeginUploadCells nor FinalizeUpload
		/// resets it, so it stays true for later sessions on the same instance.
		/// </summary>
		Boolean _hasSQLiteCells = false;
		/// <summary>
		/// Open file for the current session; null means no session is open.
		/// </summary>
		SQLiteFile _tableCells = null;
		private String _cellsWarehouseStorageId = null;
		/// <summary>
		/// Строки шаблонов для загрузки
		/// </summary>
		CellCollection _templateCells = new CellCollection();

		public CellExchangeFileCore(String filename, ICellExchangerFileCoreSupport support)
		{
			_support = support;
			_fileName = filename;
		}

		public Boolean HasSQLiteCells
		{
			get
			{
				return _hasSQLiteCells;
			}
		}

		/// <summary>
		/// Разнести ячейки по шаблонам и по обычным.
		/// </summary>
		/// <param name="inputCells">входящий поток</param>
		/// <param name="templateCells">ячейки с распознанными шаблонами</param>
		/// <param name="fixedCells">ячейки - обычные номера</param>
		public static void SeparateCells(CellCollection inputCells, CellCollection templateCells, CellCollection fixedCells)
		{

			// A cell counts as a template when TemplateParser returns a description for its
			// barcode. Each input cell goes to exactly one output collection, and both outputs are
			// appended to without being cleared.
			foreach (Cell cell in inputCells)
			{
				TemplateDescription tmpl = TemplateParser.ProcessTemplate(cell.Barcode);
				if (tmpl == null)
					fixedCells.Add(cell);
				else
					templateCells.Add(cell);
			}

		}

		void FinalizeUpload()
		{
			if (_tableCells != null)
			{
				// Disposing and nulling together closes the session, so a later BeginUploadCells
				// can open the file again.
				_tableCells.Dispose();
				_tableCells = null;
			}
			_templateCells.Clear();
		}

		/// <summary>
		/// Метод получения всех ячеек со стороны мобильной базы
		/// </summary>
		/// <param name="strWarehouseId">Идентификатор склада</param>
		public CellCollection GetCells(String strWarehouseId)
		{
			// Opens its own connection and disposes it on return, independent of any upload
			// session.
			using (SQLiteFile sqlf = SQLiteFile.GetCellsFileByFileName(_fileName, SQLiteFile.OpenType.ReadWrite))
			{
				return sqlf.Cells.GetCellsByWarehouse(strWarehouseId);
			}
		}

		public void BeginUploadCells(String warehouseStorageId, Boolean overwrite)
		{
			// Only one session may be open at a time per instance.
			if (_tableCells != null)
				throw new Exception(CELL_UPLOAD_STARTED);

			// Настоящая выгрузка когда-то начнётся, не обязательно сейчас.
			_uploadOverwrite = overwrite;
			_cellsWarehouseStorageId = warehouseStorageId;
			_templateCells.Clear();
			// The file stays open until FinalizeUpload; an overwrite then clears this warehouse's
			// cells in a separate, already committed transaction before any cell arrives.
			_tableCells = SQLiteFile.GetCellsFileByFileName(_fileName, SQLiteFile.OpenType.ReadWrite);
			if (_uploadOverwrite)
			{
				SQLiteTableCells cells = _tableCells.Cells;
				cells.BeginTrans();
				cells.RemoveCellsByWarehouseStorageId(_cellsWarehouseStorageId);
				cells.CommitTrans();
			}
		}

		/// <summary>
		/// Проверить - требуется ли переименовать ячейку?
		/// </summary>
		/// <param name="tableCells"></param>
		/// <param name="rows"></param>
		void CheckRenameBarcode(SQLiteTableCells tableCells, CellCollection rows)
		{
			// Collects each differing OldBarcode. For example, a cell with OldBarcode "A-01" and
			// Barcode "A-02" makes "A-01" removed, and the new row is added afterwards under
			// "A-02".
			StringCollection removeBarcodes = new StringCollection();
			foreach (Cell cell in rows)
			{
				FieldValue fvField = cell.Fields.FindByFieldName("OldBarcode");
				if (fvField == null)
					continue;
				String oldBarcode = fvField.Value as String;
				if (oldBarcode != null && oldBarcode != cell.Barcode)
					removeBarcodes.Add(oldBarcode);
			}

			if (removeBarcodes.Count > 0)
				tableCells.RemoveCellsByBarcodes(_cellsWarehouseStorageId, removeBarcodes);
		}

		public void UploadCells(CellCollection rows)
		{
			if (_tableCells == null)
				throw new Exception(CELL_UPLOAD_NOTSTARTED);
			try
			{
				// Нарезка ячеек на файл и на шаблоны
				CellCollection fixedCells = new CellCollection();
				// Template cells accumulate in _templateCells across every UploadCells call of the
				// session; only fixedCells is local to this batch.
				SeparateCells(rows, _templateCells, fixedCells);
				if (fixedCells.Count > 0 || _templateCells.Count > 0)
				{
					_hasSQLiteCells = true;
					SQLiteTableCells tableCells = _tableCells.Cells;
					if (fixedCells.Count > 0)
					{
						tableCells.BeginTrans();
						// The rename check runs inside the same transaction as the inserts and
						// looks at all rows of the batch, template cells included.
						CheckRenameBarcode(tableCells, rows);
						// Only the fixed cells are written to the file; template cells are
						// passed on at EndUploadCells.
						foreach (Cell cell in fixedCells)
							tableCells.AddCell(_cellsWarehouseStorageId, cell);
						tableCells.CommitTrans();
					}
				}
			}
			catch
			{
				// A failure ends the session and discards collected templates, so the caller must
				// start again with BeginUploadCells.
				FinalizeUpload();
				throw;
			}
		}

		public void RemoveCellsByIds(StringCollection Ids)
		{
			if (Ids == null || Ids.Count == 0)
				return;
			// Works on the file opened by BeginUploadCells, inside its own transaction.
			SQLiteTableCells tableCells = _tableCells.Cells;
			tableCells.BeginTrans();
			tableCells.RemoveCellsByIds(Ids);
			tableCells.CommitTrans();
		}

		public void RemoveCellsByBarcodes(StringCollection barcodes)
		{
			if (barcodes == null || barcodes.Count == 0)
				return;
			SQLiteTableCells tableCells = _tableCells.Cells;
			tableCells.BeginTrans();
			tableCells.RemoveCellsByBarcodes(_cellsWarehouseStorageId, barcodes);
			tableCells.CommitTrans();
		}

		private void EndUpdateFile()
		{
		}

		public void EndUploadCells()
		{
			if (_tableCells == null)
				throw new Exception(CELL_UPLOAD_NOTSTARTED);
			try
			{
				if (_hasSQLiteCells)
				{
					SQLiteTableCells tableCells = _tableCells.Cells;
					// A new version is marked only when some batch carried cells.
					tableCells.NewVersion();
				}
				if (_support != null)
					_support.UploadTemplateCells(_templateCells, _cellsWarehouseStorageId, _uploadOverwrite);
			}
			finally
			{
				// The file is closed and templates cleared even if NewVersion or the support call
				// throws.
				FinalizeUpload();
			}
		}

		public void ResetVersionCache()
		{
			if (_tableCells != null)
			{
				// Does nothing outside a session or when no cells were uploaded.
				if (_hasSQLiteCells)
				{
					SQLiteTableCells tableCells = _tableCells.Cells;
					tableCells.ResetVersionCache();
				}
			}
		}
		public void ResetUploadCells()
		{
			FinalizeUpload();
		}

	}
}
