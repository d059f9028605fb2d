/*
 * Describes the ItemUnitsOfMeasure packing table and reads packings from it. GetTableInfo builds
 * the table's column description once and shares it; CreateTable opens the table in the same
 * SQLite file as the products. The row methods either build Packing objects from a reader
 * positioned on this table's columns, or look up a single row by product id, packing id and
 * barcode. The field order given in GetTableInfo and the column offsets in CreatePacking have to
 * agree.
 */
using System;
using System.Data;
using Alnotor.Barcoding;
using Alnotor.Diagnostics;
using Alnotor.Warehouse.Compact;
using System.Data.SQLite;

namespace Alnotor.Warehouse.SQLite.Inventory.Tables
{
    public sealed class PackingTable : Table<PackingTable>
    {
        #region constants for fields
        public const string TABLE_NAME = "ItemUnitsOfMeasure";
        public const string PRODUCT_ID = "InventoryItemId";
        public const string PACKING_ID = "UnitOfMeasureId";
        public const string BARCODE = "Barcode";
        public const string ALL_BARCODES = "BarcodesView";
        public const string NAME = "Name";
        public const string MARKING = "PartNumber";
        /// <summary>
        /// A separate lowercase copy of the marking is kept as its own column, so that searches can
        /// use it.
        /// </summary>
        public const string LOWERCASE_MARKING = "lowercase__PartNumber__"; //Some sqlite don't work with lower, upper in where
        public const string UNITS_QUANTITY = "UnitsQuantity";
        public const string IS_TEMPLATE = "IsTemplate";
        public const string BARCODE_TYPE = "BarcodeType";
        public const string TEMPLATE_PREFIX = "TemplatePrefix";
        public const string IS_MAIN = "IsMain";
        public const string CHECK_SUM = "CheckSum";
        #endregion

        private static DocumentTableInfo tableInfo;
        private static TableFieldsCache tableFieldsCache;
        private static readonly object locker = new object();

        public PackingTable(SQLiteFile file)
            : base(file)
        { }

        public PackingTable(SQLiteFile file, TableFieldsCache tableFieldsCache)
            : base(file, tableFieldsCache)
        { }

        public static PackingTable CreateTable(SQLiteFile.OpenType openType, bool isTemporary)
        {
            // Packings are stored in the product database file, so the path comes from
            // ProductTable. The table info is passed in so the file knows this table's layout.
            var file = new SQLiteTableFile(ProductTable.GetDatabasePath(isTemporary), openType, GetTableInfo());
            var table = new PackingTable(file);
            table.CreateOrExistConnection(false);

            return table;
        }

        public static DocumentTableInfo GetTableInfo()
        {
            // Double-checked locking: the first check avoids the lock once the info exists, and
            // the second stops two threads from both building it.
            if (tableInfo != null) return tableInfo;

            lock (locker)
            {
                if (tableInfo != null) return tableInfo;

                var templateTableInfo = new DocumentTableInfo
                {
                    Name = TABLE_NAME,
                    IsSQLTable = true,
                };
                // Product id, packing id and barcode are the three fields flagged as key index;
                // the row lookups below match on exactly these three.
                templateTableInfo.Fields.Add(new FieldInfo(PRODUCT_ID, TypeCode.String) { IsSQLKeyIndex = true, IsSQLIndex = true });
                templateTableInfo.Fields.Add(new FieldInfo(PACKING_ID, TypeCode.String) { IsSQLKeyIndex = true, IsSQLIndex = true });
                templateTableInfo.Fields.Add(new FieldInfo(BARCODE, TypeCode.String) { IsSQLKeyIndex = true, IsSQLIndex = true });
                templateTableInfo.Fields.Add(new FieldInfo(ALL_BARCODES, TypeCode.String));
                templateTableInfo.Fields.Add(new FieldInfo(NAME, TypeCode.String));
                templateTableInfo.Fields.Add(new FieldInfo(MARKING, TypeCode.String) { IsSQLIndex = true, IsSQLSubstringIndex = true });
                templateTableInfo.Fields.Add(new FieldInfo(UNITS_QUANTITY, TypeCode.Decimal));

                templateTableInfo.Fields.Add(new FieldInfo(IS_TEMPLATE, TypeCode.Boolean) { IsSQLIndex = true });
                templateTableInfo.Fields.Add(new FieldInfo(BARCODE_TYPE, TypeCode.String));
                templateTableInfo.Fields.Add(new FieldInfo(TEMPLATE_PREFIX, TypeCode.String) { IsSQLIndex = true });
                templateTableInfo.Fields.Add(new FieldInfo(IS_MAIN, TypeCode.Boolean) { IsSQLIndex = true });
                templateTableInfo.Fields.Add(new FieldInfo(CHECK_SUM, TypeCode.Int64));

                // The general fields are appended after the fixed ones, and CreatePacking reads
                // them last through ReadFields.
                AddGeneralAdditionalFields(templateTableInfo);
                // The info is assigned only when complete, so a thread passing the unlocked check
                // never sees a half-filled field list.
                tableInfo = templateTableInfo;
                return tableInfo;
            }
        }

        public static void UpdatedTable()
        {
            // Setting the static field cache to null affects every PackingTable in the process.
            tableFieldsCache = null;
        }

        #region Construct objects from sqlite table
        public Packing CreateProductPacking(Product product)
        {
            var packing = new Packing();
            packing.InternalSetProduct(product);
            // This packing is built in memory only. Its empty id and the product's own barcode,
            // with quantity 1, match the fake packing rows that the queries elsewhere filter by an
            // empty UnitOfMeasureId.
            packing.Id = string.Empty;
            packing.Barcode = product.Barcode;
            packing.UnitsQuantity = 1;
            return packing;
        }

        #endregion

        public long GetCheckSum(string productId, string packingId, string barcode)
        {
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = string.Format("SELECT {0} from {1} Where {2} = @productId and {3} = @packingId and {4} = @barcode", CHECK_SUM, TABLE_NAME, PRODUCT_ID, PACKING_ID, BARCODE);
                // A null argument is sent as an empty string, so a null packing id matches the
                // fake packing stored with ''.
                command.Parameters.AddWithValue("@productId", productId ?? string.Empty);
                command.Parameters.AddWithValue("@packingId", packingId ?? string.Empty);
                command.Parameters.AddWithValue("@barcode", barcode ?? string.Empty);
                object returnValue = command.ExecuteScalar();
                // When no row matches, ExecuteScalar returns null and the method returns 0.
                return returnValue != null ? (Int64)returnValue : 0;
            }
        }

        public bool CheckExistencePacking(string productId, string packingId, string barcode)
        {
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = string.Format("SELECT 1 from {0} Where {1} = @productId and {2} = @packingId and {3} = @barcode", TABLE_NAME, PRODUCT_ID, PACKING_ID, BARCODE);
                command.Parameters.AddWithValue("@productId", productId ?? string.Empty);
                command.Parameters.AddWithValue("@packingId", packingId ?? string.Empty);
                command.Parameters.AddWithValue("@barcode", barcode ?? string.Empty);
                // SELECT 1 yields a value only when at least one row matches, so a non-null result
                // means the packing exists.
                return command.ExecuteScalar() != null;
            }
        }

        public Packing CreatePacking(IDataReader reader, int i)
        {
            var packing = new Packing();
            // i must point at the first column of the table row. The page retriever passes 1,
            // since column 0 there is the RowId.
            i++; //skip product id
            packing.Id = reader.GetValue<string>(i++);
            packing.Barcode = reader.GetValue<string>(i++);
            i++; //Skip barcode view string
            packing.Name = reader.GetValue<string>(i++);
            packing.Marking = reader.GetValue<string>(i++);
            i++;// integer - skip
            // The integer column skipped just before this is not among the fields that
            // GetTableInfo lists, so the offsets here follow the physical columns rather than that
            // list.
            packing.UnitsQuantity = reader.GetValue<decimal>(i++);
            i++;//boolean - skip
            i++;//string - skip
            i++;//string - skip
            i++;//boolean - skip
            // The five skipped columns match the listed IsTemplate, BarcodeType, TemplatePrefix,
            // IsMain and CheckSum in order.
            i++;//integer - skip

            // ReadFields advances i through the remaining general fields, whose values are added
            // to packing.Fields.
            packing.Fields.AddRange(ReadFields(reader, ref i));
            return packing;
        }
    }
}
