using System;
using System.IO;
using Alnotor.Diagnostics;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite.Inventory.Tables;

namespace Alnotor.Warehouse.SQLite.Inventory
{
    /// <summary>
    /// Provides methods for work with database
    /// </summary>
    public static class SQLiteInventoryHelper
    {
        /// <summary>
        /// Remove products book
        /// </summary>
        public static void RemoveFilesProductsBookXML()
        {
            if (File.Exists(PathConfiguration.ProductsBookPath))
            {
                // The companion files are deleted only when the products book file itself exists;
                // leftovers without it are not touched.
                FileOps.TryDelete(PathConfiguration.ProductsBookPath);
                FileOps.TryDelete(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "products.trie"));
                FileOps.TryDelete(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "products.trie.1"));
                FileOps.TryDelete(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "products.trie.2"));
                FileOps.TryDelete(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "products.trie.3"));
                FileOps.TryDelete(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "products.ver"));
                FileOps.TryDelete(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "ProductsBook.zip"));
                FileOps.TryDelete(System.IO.Path.Combine(PathConfiguration.DocumentsPath, "productsIndex.txt"));
            }
        }

        /// <summary>
        /// Remove products book
        /// </summary>
        public static void RemoveProductsBookSQLite()
        {
            if (File.Exists(ProductTable.GetDatabasePath(false)))
            {
                FileOps.TryDelete(ProductTable.GetDatabasePath(false));
            }
        }

        #region String codes for Sqlite

        /// <summary>
        /// Get query String for count packings of product
        /// </summary>
        /// <param name="onlyBasePackings">if true - query only base packings</param>
        /// <param name="additionalAndToWhere">content which must be after -and- in where</param>
        /// <returns>code for sqlite</returns>
        public static string GetCommandPackingsCountOfProduct(bool onlyBasePackings, string additionalAndToWhere)
        {
            return GetCommandPackingsCountOfProduct(onlyBasePackings, additionalAndToWhere, true);
        }

        public static string GetCommandPackingsCountOfProduct(bool onlyBasePackings, string additionalAndToWhere, bool onlyMain)
        {
            string onlyBasePackingsCondition = onlyBasePackings ? " and ItemUnitsOfMeasure.UnitOfMeasureId = Inventory.UnitOfMeasureId" : "";
            // onlyMain (true in the two-argument overload) keeps only rows whose BarcodesView is
            // not null. The unqualified Id and Inventory columns come from the outer query this
            // text is embedded in.
            return string.Format("Select Count(*) from ItemUnitsOfMeasure Where ItemUnitsOfMeasure.InventoryItemId = Id {0} {1} " + (onlyMain ? "and ItemUnitsOfMeasure.BarcodesView not NULL " : ""), onlyBasePackingsCondition, additionalAndToWhere);
        }

        /// <summary>
        /// Returns the cached page-boundary index closest to index on either side, or -1 when the
        /// cache is empty. Example: boundaries at 0, 49 and 100 with index 60 give 49.
        /// </summary>
        public static int GetLowerPageBestIndex(int index, Cache<int, int> pageBoundaries)
        {
            int lowerPageBestIndex = -1;
            int minDifference = -1;
            foreach (var ppageBoundary in pageBoundaries)
            {
                int difference = Math.Abs(ppageBoundary.Key - index);
                // lowerPageBestIndex == -1 makes the first entry win even though minDifference
                // starts at -1.
                if (minDifference > difference || lowerPageBestIndex == -1)
                {
                    lowerPageBestIndex = ppageBoundary.Key;
                    minDifference = difference;
                }
            }

            return lowerPageBestIndex;
        }

        public static string GetProductIdCondition(string productId)
        {
            if (productId != null)
            {
                // Unlike the other conditions, this one has no leading "and", because it comes
                // straight after Where.
                return string.Format("InventoryItemId = '{0}' ", EscapeLiteral(productId));
            }

            return string.Empty;
        }

        public static string GetPackingIdCondition(string packingId)
        {
            if (packingId != null)
            {
                return string.Format("and UnitOfMeasureId = '{0}' ", EscapeLiteral(packingId));
            }

            return string.Empty;
        }

        public static string GetBarcodeCondition(string barcode)
        {
            if (barcode != null)
            {
                return string.Format("and Barcode = '{0}' ", EscapeLiteral(barcode));
            }

            return string.Empty;
        }

        private static string EscapeLiteral(string value)
        {
            // Doubling single quotes keeps a value inside its SQL string literal; for example
            // O'Neil becomes O''Neil.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// If we search packings for product and packing wasn't find then we add packing like fake packing with empty chars.
        /// If we search for packings then we must organize a fetching and not find this fake packings
        /// But if primary key isn't null like barcode into key then we must find fake packings
        /// </summary>
        public static string GetOnlyNotFakePackingsCondition()
        {
            // Fake packings have an empty UnitOfMeasureId or a null BarcodesView; this removes
            // both kinds.
            return string.Format("and UnitOfMeasureId <> '' and BarcodesView not NULL ");
        }

        public static string GetIndexCondition(int index)
        {
            if (index != -1)
            {
                // An index of -1 means no positioning; any other value selects one row at that
                // zero-based offset.
                return string.Format("Limit 1 Offset {0} ", index);
            }

            return string.Empty;
        }

        public static string GetLimitCondition(bool onlyFirst)
        {
            if (onlyFirst)
            {
                return "Limit 1 ";
            }

            return string.Empty;
        }
        #endregion
        public static void CheckAndSwitchJournalMode()
        {
            SQLiteFile.CheckAndSwitchJournalMode(ProductTable.GetDatabasePath(false));
        }
    }
}
