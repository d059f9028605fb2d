/*
 * Loads a collection of template cells into one warehouse of the shared environment. It can clear
 * that warehouse's existing cells first. When anything changed, it bumps the environment version
 * and persists it.
 */
using System;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CellExchangeSupport : Alnotor.Warehouse.ICellExchangerFileCoreSupport
    {
        public void UploadTemplateCells(CellCollection cells, string warehouseStorageId, bool overwrite)
        {
            // The lookup tries the storage id first and then the plain id. Failing both, it takes
            // the only warehouse when exactly one exists; otherwise the exception reports the
            // requested id.
            var wh = Environment.Instance.Warehouses.FindByStorageId(warehouseStorageId);
            if (wh == null)
            {
                wh = Environment.Instance.Warehouses.FindById(warehouseStorageId);
            }
            if (wh == null && Environment.Instance.Warehouses.Count == 1)
            {
                wh = Environment.Instance.Warehouses[0];
            }
            if (wh == null)
            {
                throw new Exception(String.Format("Склад с указанным storageId={0} не найден.", warehouseStorageId));
            }
            var hasChanges = false;
            // Clearing counts as a change on its own, so overwrite with an empty cells collection
            // still saves an emptied warehouse.
            if (overwrite)
            {
                wh.Cells.Clear();
                hasChanges = true;
            }
            if (cells.Count > 0)
            {
                foreach (Cell cell in cells)
                {
                    wh.Cells.Add(cell);
                }
                hasChanges = true;
            }
            if (hasChanges)
            {
                Alnotor.Warehouse.Environment.Instance.UpdateEnvironmentVersion(true, true);
                Alnotor.Warehouse.Environment.Instance.Persist(false);
            }
        }
    }
}
