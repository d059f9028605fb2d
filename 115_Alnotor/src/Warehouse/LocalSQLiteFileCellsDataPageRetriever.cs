/*
 * Serves warehouse cells from a local SQLite cells file as a page retriever. Each SupplyPageOfData
 * or GetCount call opens the file read-only and closes it when done. The query runs over the Cells
 * table, limited to this warehouse and the optional filter, and ordered by ROWID. Pages become
 * Cell objects stamped with their absolute OriginalIndex, and any error is logged and turned into
 * an empty page or a zero count.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Класс читает данные из файла SQLite
    /// </summary>
    [ComVisible(false)]
    public class LocalSQLiteFileCellsDataPageRetriever : BaseCellsDataPageRetriever, IDataPageRetriever
    {
        #region IDataPageRetriever Members
        private const string tableName = "Cells";
        /// <summary>
        /// Directory holding the cells file, passed to SQLiteFile.GetCellsFile on every call.
        /// </summary>
        private string folder;

        /// <summary>
        /// Конструктор загрузчика с указанием идентификатора Склада и необз-го запроса WHERE 
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="warehouseId"></param>
        /// <param name="whereQuery"></param>
        public LocalSQLiteFileCellsDataPageRetriever(string folder, string warehouseId, string whereQuery = null)
            : base(warehouseId, whereQuery)
        {
            this.warehouseId = warehouseId;
            this.folder = folder;
        }

        private List<SQLiteField> GetFields(SQLiteFile cellsFile)
        {
            return cellsFile.Cells.GetStdSelectFieldList();
        }

        private SQLiteQueryDataPageRetriever GetQueryRetriever(SQLiteFile cellsFile)
        {
            // Single quotes in the id are doubled inside the literal; for example, a'b becomes
            // WarehouseStorageId='a''b'. The optional whereQuery is appended unchanged after And.
            string tableWhereQuery = string.Format("WarehouseStorageId='{0}'", (warehouseId ?? string.Empty).Replace("'", "''"));
            if (!string.IsNullOrEmpty(whereQuery)) tableWhereQuery += " And " + whereQuery;
            // ROWID serves as both the key and the sort column, so pages follow ROWID order and an
            // index maps to the same row between calls while the table is unchanged.
            var retriver = new SQLiteQueryDataPageRetriever(cellsFile, GetFields(cellsFile),
                tableName, "ROWID", "ROWID", tableName, false, tableWhereQuery, null, new List<DocumentQueryInternalParameter>());
            return retriver;
        }

        /// <summary>
        /// Создание объекта Cell из полученных значений
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static Cell CreateCellByValues(List<SQLiteFieldValue> values)
        {
            // Name, Description, Barcode and Id are set as properties, and a non-string value
            // becomes null through the as cast; every other column is kept as an extra field.
            var cell = new Cell();
            foreach (var field in values)
            {
                if (field.FieldName == "Name")
                    cell.Name = field.FieldValue as string;
                else if (field.FieldName == "Description")
                    cell.Description = field.FieldValue as string;
                else if (field.FieldName == "Barcode")
                    cell.Barcode = field.FieldValue as string;
                else if (field.FieldName == "Id")
                    cell.Id = field.FieldValue as string;
                else
                    cell.Fields.Add(field.FieldName, field.FieldValue);
            }
            return cell;
        }

        /// <summary>
        /// Получение объектов из файловой таблицы
        /// </summary>
        /// <param name="lowerPageBoundary"></param>
        /// <param name="rowsPerPage"></param>
        /// <returns></returns>
        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            try
            {
                using (var cellsFile = SQLiteFile.GetCellsFile(folder, SQLiteFile.OpenType.ReadOnly))
                {
                    // The query retriever returns one list of column values for each row.
                    var values = GetQueryRetriever(cellsFile).SupplyPageOfData(lowerPageBoundary, rowsPerPage) as List<SQLiteFieldValue>[];
                    var cells = new Cell[values.Length];
                    // OriginalIndex is the absolute position: with lowerPageBoundary 200, three
                    // rows get 200, 201 and 202, which CellsAccessor later uses to order and look
                    // up rows.
                    int i = lowerPageBoundary;
                    for (var k = 0; k < cells.Length; k++)
                    {
                        var valList = values[k];
                        // ROWID is dropped, so it does not become an extra field; conversion uses
                        // SQLiteTableCells.CreateCellByValues, not the static method above.
                        SQLiteTableCells.RemoveField(valList, "ROWID");
                        var cell = SQLiteTableCells.CreateCellByValues(valList);
                        cell.SetField("OriginalIndex", i++);
                        cells[k] = cell;
                    }
                    return cells;
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged and turned into an empty page, so callers see missing rows
                // rather than an exception.
                Log.Write("LocalSQLiteFileCellsDataPageRetriever.SupplyPageOfData error", ex);
                return new object[0];
            }
        }

        /// <summary>
        /// Получение количества строк в файловой таблице
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            try
            {
                using (var cellsFile = SQLiteFile.GetCellsFile(folder, SQLiteFile.OpenType.ReadOnly))
                {
                    return GetQueryRetriever(cellsFile).GetCount();
                }
            }
            catch (System.Exception ex)
            {
                // A failure reports zero rows, which makes the list look empty to CellsAccessor.
                Log.Write("LocalSQLiteFileCellsDataPageRetriever.GetCount error", ex);
                return 0;
            }
        }

        public void Dispose()
        {
        }
        #endregion
    }

}
