/*
 * Stores warehouse cells in a SQLite table named Cells, one row per cell scoped by
 * WarehouseStorageId, and maps rows to Cell objects and back. Writes go through GetCellValues,
 * which flattens a Cell into SQLiteFieldValue lists for the base table's Insert and Update; reads
 * go through Select and CreateCellByValues. Identity lookup tries barcode, then Id, then
 * upper-cased name. A table lacking an Id column counts as the old structure, which turns off Id
 * lookup and switches name lookup to Name, and a static last-file-name field limits the warning
 * about it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Collections.Specialized;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.SQLite
{
    [ComVisible(false)]
    public class SQLiteTableCells : SQLiteTable
    {
        public const string TABLE_CELLS_NAME = "Cells";

        /// <summary>
        /// Overload that discards the storage id read from the row; columns it does not recognise
        /// still end up in Cell.Fields.
        /// </summary>
        public static Cell CreateCellByValues(List<SQLiteFieldValue> values)
        {
            string warehouseStorageId;
            return CreateCellByValues(values, out warehouseStorageId);
        }

        /// <summary>
        /// Removes only the first entry whose name matches exactly (== is a case-sensitive ordinal
        /// comparison); later duplicates stay, and a missing name leaves the list unchanged.
        /// </summary>
        public static void RemoveField(List<SQLiteFieldValue> cellFields, string fieldName)
        {
            for (int i = 0; i < cellFields.Count; i++)
            {
                if (cellFields[i].FieldName == fieldName)
                {
                    cellFields.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Shared by all instances: the file name of the last table constructed, so the old-format
        /// warning repeats only when the file changes, e.g. files A, A, B, A log for A, B and A.
        /// </summary>
        private static string _lastFileName;

        public SQLiteTableCells(SQLiteFile file)
            : base(file, SQLiteTableCells.TABLE_CELLS_NAME, new SQLiteField[] 
			{ new SQLiteField("WarehouseStorageId", typeof(string), true, true, false),	
			  new SQLiteField("Id", typeof(string), false, true, true),
			  new SQLiteField("Name", typeof(string), false, false, true),  
			  new SQLiteField("NameUC", typeof(string), false, true, true), 
			  new SQLiteField("Description", typeof(string), false, false, false),
			  new SQLiteField("Barcode", typeof(string), true, true, true) 			  
			}, null)
        {
            // IsOldStruct is evaluated after the base constructor, against the Fields the base
            // table exposes; the name is recorded afterwards in every case, so a new-format file
            // also resets the repeat check.
            if (IsOldStruct && _lastFileName != file.FileName)
                Alnotor.Log.Write(MultiLang.TR.Translate("AZ6wWA-288", "The cell data structure has the old format. Some cell functions may not work correctly."), Alnotor.Log.LogType.Default);

            _lastFileName = file.FileName;
        }

        /// <summary>
        /// Deletes every row of the given storage; a SQLiteException with error code 19 is ignored
        /// and the call returns normally, while any other code is wrapped in a translated
        /// exception.
        /// </summary>
        public void RemoveCellsByWarehouseStorageId(string warehouseStorageId)
        {
            List<SQLiteFieldValue> whereValues = new List<SQLiteFieldValue>();
            whereValues.Add(new SQLiteFieldValue("WarehouseStorageId", warehouseStorageId));
            try
            {
                this.Remove(whereValues);
            }
            catch (SQLiteException ex)
            {
                if (ex.ErrorCode != 19)
                    throw new Exception(MultiLang.TR.Translate("AZ6wUg-287", "Error deleting cells."), ex);
            }
        }

        /// <summary>
        /// Reuses one where-list and rewrites its single Id value per iteration, issuing one delete
        /// per id; the match is by Id alone, across every storage, and an error code 19 on one id
        /// moves on to the next.
        /// </summary>
        public void RemoveCellsByIds(StringCollection Ids)
        {
            List<SQLiteFieldValue> whereValues = new List<SQLiteFieldValue>();
            whereValues.Add(new SQLiteFieldValue("Id", ""));
            foreach (object id in Ids)
            {
                whereValues[0].FieldValue = id;
                try
                {
                    this.Remove(whereValues);
                }
                catch (SQLiteException ex)
                {
                    if (ex.ErrorCode != 19)
                        throw new Exception(MultiLang.TR.Translate("AZ6wUg-287", "Error deleting cells."), ex);
                }
            }
        }

        /// <summary>
        /// Deletes by the pair of storage id and barcode, changing the shared barcode entry on each
        /// iteration; an empty collection issues no delete, and error code 19 on one barcode is
        /// ignored.
        /// </summary>
        public void RemoveCellsByBarcodes(string warehouseStorageId, StringCollection barcodes)
        {
            List<SQLiteFieldValue> whereValues = new List<SQLiteFieldValue>();
            whereValues.Add(new SQLiteFieldValue("WarehouseStorageId", warehouseStorageId));
            SQLiteFieldValue barcodeFv = new SQLiteFieldValue("Barcode", "");
            whereValues.Add(barcodeFv);

            foreach (object barcode in barcodes)
            {
                barcodeFv.FieldValue = barcode;
                try
                {
                    this.Remove(whereValues);
                }
                catch (SQLiteException ex)
                {
                    if (ex.ErrorCode != 19)
                        throw new Exception(MultiLang.TR.Translate("AZ6wUg-287", "Error deleting cells."), ex);
                }
            }
        }

        /// <summary>
        /// Insert-or-update: tries an insert, and only on error code 19 updates the row matched by
        /// storage id and the cell's barcode with the same full value list. Other codes, or a
        /// failing update, are rethrown wrapped with the same translated message.
        /// </summary>
        public void AddCell(string warehouseStorageId, Cell cell)
        {
            List<SQLiteFieldValue> values = GetCellValues(warehouseStorageId, cell);
            try
            {
                this.Insert(values);
            }
            catch (SQLiteException ex)
            {
                if (ex.ErrorCode != 19)
                    throw new Exception(MultiLang.TR.Translate("AZ6wTg-286", "Error adding a cell."), ex);
                try
                {
                    List<SQLiteFieldValue> constrainValues = new List<SQLiteFieldValue>();
                    constrainValues.Add(new SQLiteFieldValue("WarehouseStorageId", warehouseStorageId));
                    constrainValues.Add(new SQLiteFieldValue("Barcode", cell.Barcode));
                    this.Update(constrainValues, values);
                }
                catch (Exception ex2)
                {
                    throw new Exception(MultiLang.TR.Translate("AZ6wTg-286", "Error adding a cell."), ex2);
                }
            }
        }

        /// <summary>
        /// Tries the identity string as barcode, then as Id, then as name, and returns the first
        /// hit; a string that is one cell's name and another cell's barcode resolves to the barcode
        /// match. Returns null when all three miss.
        /// </summary>
        public Cell FindCellByIdentity(string warehouseStorageId, string identity)
        {
            Log.Write(string.Format("FindCellByIdentity... warehouseStorageId = {0}, identity = {1}", warehouseStorageId, identity), Alnotor.Log.LogType.Debug);

            Cell result = FindCellByBarcode(warehouseStorageId, identity);
            if (result != null)
                return result;
            result = FindCellById(warehouseStorageId, identity);
            if (result != null)
                return result;
            result = FindCellByName(warehouseStorageId, identity);

            return result;
        }

        public Cell FindCellByBarcode(string warehouseStorageId, string barcode)
        {
            List<SQLiteFieldValue> constrainValues = new List<SQLiteFieldValue>();
            constrainValues.Add(new SQLiteFieldValue("WarehouseStorageId", warehouseStorageId));
            constrainValues.Add(new SQLiteFieldValue("Barcode", barcode));
            // If several rows share storage and barcode, only the first is turned into a Cell.
            List<List<SQLiteFieldValue>> records = this.Select(constrainValues);
            if (records.Count <= 0)
                return null;
            return SQLiteTableCells.CreateCellByValues(records[0]);
        }

        /// <summary>
        /// Old-format tables have no Id column, so this returns null without querying. The query
        /// filters by Id only; the storage filter is applied in memory by comparing each row's
        /// WarehouseStorageId with ordinal string equality, and the first match wins.
        /// </summary>
        public Cell FindCellById(string warehouseStorageId, string id)
        {
            if (IsOldStruct)
                return null;

            List<SQLiteFieldValue> constrainValues = new List<SQLiteFieldValue>();
            constrainValues.Add(new SQLiteFieldValue("Id", id));
            List<List<SQLiteFieldValue>> records = this.Select(constrainValues);
            if (records.Count <= 0)
                return null;
            foreach (List<SQLiteFieldValue> record in records)
            {
                string recordWarehouseStorageId;
                Cell cell = SQLiteTableCells.CreateCellByValues(record, out recordWarehouseStorageId);
                if (recordWarehouseStorageId != warehouseStorageId)
                    continue;
                return cell;
            }

            return null;
        }

        /// <summary>
        /// Maps known columns onto Cell properties; NameUC is skipped because GetCellValues derives
        /// it from Name on write, and any other column goes into Cell.Fields. A non-string value in
        /// a named column becomes null through the as cast. The storage id comes back separately
        /// through the out parameter.
        /// </summary>
        private static Cell CreateCellByValues(List<SQLiteFieldValue> values, out string warehouseStorageId)
        {
            warehouseStorageId = null;
            Cell result = new Cell();
            foreach (SQLiteFieldValue val in values)
            {
                if (val.FieldName == "WarehouseStorageId")
                    warehouseStorageId = val.FieldValue as string;
                else if (val.FieldName == "Name")
                    result.Name = val.FieldValue as string;
                else if (val.FieldName == "Description")
                    result.Description = val.FieldValue as string;
                else if (val.FieldName == "Barcode")
                    result.Barcode = val.FieldValue as string;
                else if (val.FieldName == "Id")
                    result.Id = val.FieldValue as string;
                else if (val.FieldName == "NameUC")
                    continue;
                else
                    result.Fields.Add(val.FieldName, val.FieldValue);
            }
            return result;
        }

        /// <summary>
        /// New-format tables match NameUC against the upper-cased argument, so 'a-01' finds a cell
        /// named 'A-01'; old-format tables match Name with the argument as given. In the new format
        /// a null name throws on ToUpper.
        /// </summary>
        public Cell FindCellByName(string warehouseStorageId, string name)
        {
            List<SQLiteFieldValue> constrainValues = new List<SQLiteFieldValue>();
            if (IsOldStruct)
                constrainValues.Add(new SQLiteFieldValue("Name", name));
            else
                constrainValues.Add(new SQLiteFieldValue("NameUC", name.ToUpper()));
            List<List<SQLiteFieldValue>> records = this.Select(constrainValues);
            if (records.Count <= 0)
                return null;
            foreach (List<SQLiteFieldValue> record in records)
            {
                string recordWarehouseStorageId;
                Cell cell = SQLiteTableCells.CreateCellByValues(record, out recordWarehouseStorageId);
                if (recordWarehouseStorageId != warehouseStorageId)
                    continue;
                return cell;
            }

            return null;
        }

        /// <summary>
        /// Runs its own COUNT(*) on a connection taken from the file and disposed at the end,
        /// bypassing Select. A null storage id is bound as an empty string, so it counts rows
        /// stored with an empty id, never rows whose id is NULL. COUNT comes back as a boxed 64-bit
        /// integer, hence the long cast.
        /// </summary>
        public long CountByWarehouse(string warehouseStorageId)
        {
            using (SQLiteCustomConnection conn = this._file.GetConnection())
            {
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM " + this.TableName + " WHERE WarehouseStorageId = @warehouseStorageId";
                    command.Parameters.AddWithValue("@warehouseStorageId", warehouseStorageId ?? "");
                    object count = command.ExecuteScalar();
                    return (long)count;
                }
            }
        }

        /// <summary>
        /// Returns an empty collection, not null, when the storage has no rows.
        /// </summary>
        public CellCollection GetCellsByWarehouse(string strWarehouseStorageId)
        {
            CellCollection cells = new CellCollection();
            List<SQLiteFieldValue> whereValues = new List<SQLiteFieldValue>();
            whereValues.Add(new SQLiteFieldValue("WarehouseStorageId", strWarehouseStorageId));

            List<List<SQLiteFieldValue>> rows = this.Select(whereValues);

            if (rows.Count <= 0)
                return cells;
            foreach (List<SQLiteFieldValue> row in rows)
            {
                Cell cell = CreateCellByValues(row);
                if (cell != null)
                    cells.Add(cell);
            }
            return cells;
        }

        /// <summary>
        /// True when the table's actual columns lack Id; evaluated on every access, not cached.
        /// </summary>
        private bool IsOldStruct
        {
            get
            {
                return !this.Fields.ContainsKey("Id");
            }
        }

        /// <summary>
        /// Builds the write set: storage id, name, an upper-case copy of the name for
        /// case-insensitive lookup, description, barcode and Id, then every extra field of the cell
        /// except OldBarcode, OldId and IdForKey, which are never written. A null cell name throws
        /// on ToUpper.
        /// </summary>
        private List<SQLiteFieldValue> GetCellValues(string warehouseStorageId, Cell cell)
        {
            List<SQLiteFieldValue> values = new List<SQLiteFieldValue>();
            values.Add(new SQLiteFieldValue("WarehouseStorageId", warehouseStorageId));
            values.Add(new SQLiteFieldValue("Name", cell.Name));
            values.Add(new SQLiteFieldValue("NameUC", cell.Name.ToUpper()));
            values.Add(new SQLiteFieldValue("Description", cell.Description));
            values.Add(new SQLiteFieldValue("Barcode", cell.Barcode));
            values.Add(new SQLiteFieldValue("Id", cell.Id));    
			
            foreach (FieldValue fv in cell.Fields)
            {
                if ((fv.FieldName == "OldBarcode") || (fv.FieldName == "OldId") || (fv.FieldName == "IdForKey"))
                    continue;
                values.Add(new SQLiteFieldValue(fv.FieldName, fv.Value));
            }
            return values;
        }
    }
}
