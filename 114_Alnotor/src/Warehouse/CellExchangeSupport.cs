/*
 * Receives the template cells collected during a cell upload and adds them to the in-memory
 * warehouse found by storage id, throwing if no warehouse matches. With overwrite, that
 * warehouse's cells are cleared first.
 */
using System.Runtime.InteropServices;
using System.Web;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public class CellExchangeSupport : ICellExchangerFileCoreSupport
	{
		private DataStorage _ds;
		public CellExchangeSupport(DataStorage ds)
		{
			this._ds = ds;
		}

		public void UploadTemplateCells(CellCollection cells, string warehouseStorageId, bool overwrite)
		{
			Warehouse warehouse = Environment.Instance.Warehouses.FindByStorageId(warehouseStorageId);
			if(warehouse == null)
				throw new System.Exception(string.Format("Склад с указанным storageId={0} не найден.", warehouseStorageId));
			// The environment is versioned and persisted only when something changed: either a
			// clear or at least one added cell.
			bool doPersist = false;
			if (overwrite)
			{
				warehouse.Cells.Clear();
				doPersist = true;
			}
			if (cells.Count > 0)
			{
				foreach (Cell cell in cells)
					warehouse.Cells.Add(cell);
				doPersist = true;
			}
			if (doPersist)
			{
				Environment.Instance.UpdateEnvironmentVersion(true);
				Environment.Instance.Persist();
			}
		}
	}
}
