/*
 * Runs a staged upload of warehouse cells into a SQLite cells file. BeginUploadCells opens the
 * file for writing, and with overwrite it first deletes the cells stored for that warehouse
 * storage id. Each UploadCells batch is split by barcode: plain cells are written straight to
 * SQLite, and template cells are kept in memory. EndUploadCells bumps the SQLite cells version
 * when HasSQLiteCells is set, then passes the kept template cells to the support object. A
 * non-null _tableCells marks an open session, and FinalizeUpload closes it at the end, on reset
 * and after a failed batch.
 */
using System.Runtime.InteropServices;
using System.Web;
using Alnotor.Collections;
using Alnotor.Hosting;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class CellExchangeFileCore
	{
		public const string CELL_UPLOAD_STARTED = "Выгрузка ячеек уже начата. Закончите предыдущую сессию выгрузки.";
		public const string CELL_UPLOAD_NOTSTARTED = "Выгрузка ячеек не начата или прервана с ошибкой. Для начала выгрузки следует вызвать BeginUploadCells.";

		public CellExchangeFileCore(string filename, ICellExchangerFileCoreSupport support)
		{
			this._support = support;
			this._fileName = filename;
		}

		private string _fileName;
		private ICellExchangerFileCoreSupport _support;
		private bool _hasSQLiteCells = false;

		public bool HasSQLiteCells { get { return this._hasSQLiteCells; } }

		private SQLiteFile _tableCells = null;
		private string _cellsWarehouseStorageId;
		private bool _uploadOverwrite;
		/// <summary>
		/// Template cells gathered across every UploadCells batch of the current session. They are
		/// handed on only at EndUploadCells and are emptied by FinalizeUpload.
		/// </summary>
		private CellCollection _templateCells = new CellCollection();

		/// <summary>
		/// Routes each cell by whether TemplateParser.ProcessTemplate recognises its barcode: a
		/// null result sends it to fixedCells, and anything else sends it to templateCells. Both
		/// targets are appended to and never cleared here.
		/// </summary>
		public static void SeparateCells(CellCollection inputCells, CellCollection templateCells, CellCollection fixedCells)
		{
			foreach (Cell cell in inputCells)
			{
				TemplateDescription tp = TemplateParser.ProcessTemplate(cell.Barcode);
				if (tp == null) //Если шаблон не определился
					fixedCells.Add(cell);
				else
					templateCells.Add(cell);
			}
		}

		private void FinalizeUpload()
		{
			if (_tableCells != null)
			{
				_tableCells.Dispose();
				_tableCells = null;
			}
			_templateCells.Clear();
		}

		public CellCollection GetCells(string strWarehouseId)
		{
			using (SQLiteFile file = SQLiteFile.GetCellsFileByFileName(this._fileName, SQLiteFile.OpenType.ReadOnly))
			{
				return file.Cells.GetCellsByWarehouse(strWarehouseId);
			}
		}

		public void BeginUploadCells(string warehouseStorageId, bool overwrite)
		{
			if (_tableCells != null)
				throw new System.Exception(CELL_UPLOAD_STARTED);

			_uploadOverwrite = overwrite;
			_cellsWarehouseStorageId = warehouseStorageId;

			_templateCells.Clear();

			_tableCells = SQLiteFile.GetCellsFileByFileName(_fileName, SQLiteFile.OpenType.ReadWrite);
			// With overwrite, the warehouse's existing SQLite cells are deleted and committed at
			// once, before any batch arrives.
			if (_uploadOverwrite)
			{
				SQLiteTableCells cells = _tableCells.Cells;
				cells.BeginTrans();
				cells.RemoveCellsByWarehouseStorageId(_cellsWarehouseStorageId);
				cells.CommitTrans();
			}
		}

		public void UploadCells(CellCollection rows)
		{
			if (_tableCells == null)
				throw new System.Exception(CELL_UPLOAD_NOTSTARTED);

			try
			{
				CellCollection fixedCells = new CellCollection();
				SeparateCells(rows, _templateCells, fixedCells);

				if (fixedCells.Count > 0 || _templateCells.Count > 0)
				{
					this._hasSQLiteCells = true;
					SQLiteTableCells cells = _tableCells.Cells;
					if (fixedCells.Count > 0)
					{
						cells.BeginTrans();
						foreach (var cell in fixedCells)
							cells.AddCell(_cellsWarehouseStorageId, cell);
						cells.CommitTrans();
					}
				}
			}
			catch
			{
				// Any failure closes the session, so the next call needs BeginUploadCells again.
				FinalizeUpload();
				throw;
			}
		}

		public void EndUploadCells()
		{
			if (_tableCells == null)
				throw new System.Exception(CELL_UPLOAD_NOTSTARTED);

			try
			{
				if (_hasSQLiteCells)
					_tableCells.Cells.NewVersion();

				if (_support != null)
					_support.UploadTemplateCells(_templateCells, _cellsWarehouseStorageId, _uploadOverwrite);
			}
			finally
			{
				FinalizeUpload();
			}
		}

		public void ResetUploadCells()
		{
			FinalizeUpload();
		}
	}
}
