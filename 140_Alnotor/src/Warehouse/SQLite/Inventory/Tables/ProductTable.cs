/*
 * Defines the product table stored in the "Inventory" SQLite file: its fixed column names, its
 * file paths and how one product row is read. GetTableInfo builds the schema once and keeps it in
 * a static field. CreateTable opens a SQLiteTableFile at the normal or temporary path with that
 * schema and ensures a connection. GetCheckSum and CreateProduct then read through that
 * connection, and CreateProduct depends on the fixed position of each column within the row.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
namespace Alnotor.Warehouse.SQLite.Inventory.Tables
{
    /// <summary>
    /// Product table. Inherits generalized table.
    /// </summary>
    public sealed class ProductTable : Table<ProductTable>
    {
        /// <summary>
        /// Guards the one-time creation of tableInfo in GetTableInfo.
        /// </summary>
        private static readonly object locker = new object();
        private static DocumentTableInfo tableInfo;
        private static TableFieldsCache tableFieldsCache;

        public const string DATABASE_NAME = "Inventory";
        public const string FULL_DATABASE_NAME = DATABASE_NAME + DATABASE_EXT;
        public const string TABLE_NAME = "Inventory";
        public const string DATABASE_EXT = ".cpv";
        /// <summary>
        /// Paths come from GetDatabasePath and GetDatabasePdiffPath. A temporary database gets
        /// "_temp" before the extension, as in "Inventory_temp.cpv".
        /// </summary>
        public const string DATABASE_DIFF_EXT = ".cpv-pdiff";

        #region −олбцы 
        public const string ID = "Id";
        public const string NAME = "Name";
        public const string LOWERCASE_NAME = "lowercase__Name__";
        public const string IS_GROUP = "IsGroup";
        public const string PARENT_ID = "ParentId";
        public const string SKU = "SKU";
        public const string LOWERCASE_SKU = "lowercase__SKU__";
        public const string MARKING = "PartNumber";
        public const string LOWERCASE_MARKING = "lowercase__PartNumber__";
        public const string BASE_PACKING_ID = "UnitOfMeasureId";
        public const string CHECK_SUM = "CheckSum";
        #endregion

        public ProductTable(SQLiteFile file)
            : base(file)
        { }

        public ProductTable(SQLiteFile file, TableFieldsCache tableFieldsCache)
            : base(file, tableFieldsCache)
        { }

        public static ProductTable CreateTable(SQLiteFile.OpenType openType, bool isTemporary)
        {
            // The schema from GetTableInfo is what Table's constructor walks to set up the
            // columns, so it must be ready before the table is constructed.
            ProductTable productTable = new ProductTable(new SQLiteTableFile(GetDatabasePath(isTemporary), openType, GetTableInfo()));
            productTable.CreateOrExistConnection(false);
            return productTable;
        }

        /// <summary>
        /// Returns the product table structure.
        /// </summary>
        /// <returns>product table structure.</returns>
        public static DocumentTableInfo GetTableInfo()
        {
            // Double-checked lock: the first test skips locking once the schema exists, and the
            // second stops two racing threads from both building it.
            if (tableInfo != null) return tableInfo;

            lock (locker)
            {
                if (tableInfo != null) return tableInfo;

                DocumentTableInfo dti = new DocumentTableInfo();
                dti.Name = TABLE_NAME;
                dti.IsSQLTable = true;

                // Fields are listed in the order InitByTableInfo walks them to build columns; the
                // offsets in CreateProduct assume this order.
                dti.Fields.Add(new FieldInfo(ID, TypeCode.String) { IsSQLKeyIndex = true, IsSQLIndex = true });
                dti.Fields.Add(new FieldInfo(NAME, TypeCode.String) { IsSQLIndex = true, IsSQLSubstringIndex = true });

                dti.Fields.Add(new FieldInfo(IS_GROUP, TypeCode.Boolean));
                dti.Fields.Add(new FieldInfo(PARENT_ID, TypeCode.String) { IsSQLIndex = true });
                dti.Fields.Add(new FieldInfo(SKU, TypeCode.String) { IsSQLIndex = true, IsSQLSubstringIndex = true });
                dti.Fields.Add(new FieldInfo(MARKING, TypeCode.String) { IsSQLIndex = true, IsSQLSubstringIndex = true });

                dti.Fields.Add(new FieldInfo(BASE_PACKING_ID, TypeCode.String));
                dti.Fields.Add(new FieldInfo(CHECK_SUM, TypeCode.Int64));

                // Non-read-only product schema fields are appended after the fixed columns, and
                // ReadFields reads them at the end of CreateProduct.
                Table<ProductTable>.AddGeneralAdditionalFields(dti);

                return tableInfo = dti;
            }
        }

        public static void UpdatedTable()
        {
            // Only the fields cache is reset here; the cached tableInfo is kept.
            tableFieldsCache = null;
        }

        /// <summary>
        /// Returns product schema to use with SQLiteTableFile
        /// </summary>
        /// <returns></returns>
        public static DocumentTableInfo GetProductSchemaAsDocumentTableInfo()
        {
            // A new object is built on every call and never cached; it takes only the three side
            // settings from the environment's product schema and adds no fields.
            DocumentTableInfo dti = new DocumentTableInfo();
            dti.Name = TABLE_NAME;
            dti.IsSQLTable = true;

            dti.ServerSide = Alnotor.Warehouse.Environment.ProductSchema.ServerSide;
            dti.ErpSide = Alnotor.Warehouse.Environment.ProductSchema.ErpSide;
            dti.DeviceSide = Alnotor.Warehouse.Environment.ProductSchema.DeviceSide;

            return dti;
        }

        /// <summary>
        /// Returns the contrl sum for the product of its Id.
        /// </summary>
        /// <param name="id">Product Id.</param>
        /// <returns>value ControlSum.</returns>
        public long GetCheckSum(string id)
        {
            using (SQLiteCommand selection = Connection.CreateCommand())
            {
                selection.CommandText = String.Format("SELECT {0} from {1} Where {2} = @id", CHECK_SUM, TABLE_NAME, ID);
                // A null id is sent as an empty string.
                selection.Parameters.AddWithValue("@id", id ?? string.Empty);
                object controlSum = selection.ExecuteScalar();
                // When no row matches, ExecuteScalar returns null and the method returns 0.
                return (controlSum != null ? (long)controlSum : 0);
            }
        }

        /// <summary>
        /// Reads a record from the database and gets the product.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <param name="i">Initial position of the reader.</param>
        /// <returns>Product.</returns>
        public Product CreateProduct(IDataReader reader, ref int i)
        {
            // Reads columns from position i on and advances i by ref. Starting at i = 0: Barcode
            // 0, Id 1, Name 2, positions 3–5 skipped, SKU 6, 7 skipped, PartNumber 8, 9 skipped,
            // UnitOfMeasureId 10, CheckSum 11 skipped, and ReadFields starts at 12.
            Product product = new Product();
            product.Barcode = reader.GetValue<string>(i++);

            product.Id = reader.GetValue<String>(i++);
            product.Name = reader.GetValue<String>(i++);
            i += 3;

            product.SKU = reader.GetValue<String>(i++);
            ++i;

            product.Marking = reader.GetValue<String>(i++);
            ++i;

            product.BasePackingId = reader.GetValue<String>(i++);

            i++; //Skip Control Sum, we use it only on server side
            product.Fields.AddRange(ReadFields(reader, ref i));

            return product;
        }


        /// <summary>
        /// Returns the path to database.
        /// </summary>
        /// <returns>Path to database.</returns>
        public static String GetDatabasePath(bool isTemporary)
        {
            // Joins the documents folder with the file name, for example "Inventory.cpv", or
            // "Inventory_temp.cpv" when isTemporary is true.
            return Path.Combine(Alnotor.Warehouse.PathConfiguration.DocumentsPath, DATABASE_NAME + (isTemporary ? "_temp" : "") + DATABASE_EXT);
        }

        public static String GetDatabasePdiffPath(bool isTemporary)
        {
            return Path.Combine(Alnotor.Warehouse.PathConfiguration.DocumentsPath, DATABASE_NAME + (isTemporary ? "_temp" : "") + DATABASE_DIFF_EXT);
        }
    }
}
