/*
 * Loads pages of products from the Inventory table in RowId order. Each product row is joined to
 * its fake packing (the one with an empty packing id) to pick up that packing's barcode. Every
 * product gets a packing collection: in lazy mode a SQLiteLazyPackingCollection seeded with a
 * counted number of packings, otherwise all its packings loaded at once through the products
 * manager. Page ends are recorded in pageBoundaries, as RowIds keyed by product index, so that
 * nearby pages can be located by RowId instead of by offset. FindProduct serves single indices
 * through a DataCache built over this retriever, under a lock shared by every instance, and
 * ClearCache drops both caches.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Alnotor.Diagnostics;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite.Inventory.Tables;

namespace Alnotor.Warehouse.SQLite.Inventory
{
    public class SQLiteProductPageDataRetriever : IDataPageRetriever, IDisposable
    {
        /// <summary>
        /// Represent Sqlite data base provider for access to products
        /// </summary>
        /// <param name="isLazyPackings">true if packings of products are loaded lazily</param>
        public SQLiteProductPageDataRetriever(bool isLazyPackings)
        {
            // This flag decides both the shape of the select and how each product's packings are
            // filled in.
            this.isLazyPackings = isLazyPackings;
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (productsByIndexCache != null)
            {
                productsByIndexCache.Dispose();
            }
            // pageBoundaries is kept here; only ClearCache empties it.
            productsByIndexCache = null;
        }

        #endregion

        #region IDataPageRetriever Members

        public int GetCount()
        {
            // The count comes from the products manager, not from a query in this class.
            return SQLiteBaseProductsManager.Instance.ProductCount;
        }

        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            using (var productTable = ProductTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                object[] objects = productTable.Invoke<object[]>(() =>
                    {
                        var command = productTable.Connection.CreateCommand();
                        bool reverse = false;
                        string rowIdCommand = string.Empty;
                        if (isLazyPackings)
                        {
                            // The subquery counts the product's packings through the helper with
                            // onlyBasePackings false and onlyMain left true. Only packings with a
                            // non-null BarcodesView are counted, and the unqualified Id refers to
                            // the outer Inventory row.
                            rowIdCommand = string.Format("Select Inventory.RowId, ({0}), ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory Left Join ItemUnitsOfMeasure on ItemUnitsOfMeasure.InventoryItemId = Inventory.Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' ",
                                SQLiteInventoryHelper.GetCommandPackingsCountOfProduct(false, string.Empty));
                        }
                        else
                        {
                            // Even if fake packing also as packing with (id = '' and UnitsQuantity = 1 and Barcode = product.Barcode) we must assing barcode with join in all case
                            // cause we can update packings in webservice and he can give us packings with product barcode.
                            rowIdCommand = string.Format("Select Inventory.RowId, ItemUnitsOfMeasure.Barcode, Inventory.* from Inventory Left Join ItemUnitsOfMeasure on ItemUnitsOfMeasure.InventoryItemId = Inventory.Id and ItemUnitsOfMeasure.UnitOfMeasureId = '' ");
                        }

                        // if it is first page
                        if (lowerPageBoundary == 0)
                        {
                            // This query has no WHERE clause of its own, so the range clauses
                            // below start with "Where" rather than "and".
                            command.CommandText = string.Format(rowIdCommand + "Order by Inventory.RowId Limit {0} ",
                                rowsPerPage);
                        }
                        // primity optimization - the page is over but we have before this page. searching from end in up direction
                        else if (pageBoundaries.ContainsKey(lowerPageBoundary + rowsPerPage))
                        {
                            reverse = true;
                            // This is the RowId of the first product of the following page.
                            // Reading downward from it and reversing afterwards gives this page in
                            // ascending order.
                            int end = pageBoundaries[lowerPageBoundary + rowsPerPage];
                            command.CommandText = string.Format(rowIdCommand + "Where Inventory.RowId < {0} Order by Inventory.RowId desc Limit {1} ",
                                end, rowsPerPage);
                        }
                        // primity optimization - the page is over but we have after this page. searching from begin in down direction
                        else if (pageBoundaries.ContainsKey(lowerPageBoundary - 1))
                        {
                            // This is the RowId of the last product of the previous page, so this
                            // page continues right after it.
                            int start = pageBoundaries[lowerPageBoundary - 1];
                            command.CommandText = string.Format(rowIdCommand + "Where Inventory.RowId > {0} Order by Inventory.RowId Limit {1} ",
                                start, rowsPerPage);
                        }
                        else
                        {
                            // The nearest recorded index is found by absolute distance; -1 means
                            // no boundary has been recorded yet.
                            int lowerPageBestIndex = SQLiteInventoryHelper.GetLowerPageBestIndex(lowerPageBoundary, pageBoundaries);
                            if (lowerPageBestIndex == -1)
                            {
                                // very long select. because realted with offset
                                command.CommandText = string.Format(rowIdCommand + "Order by Inventory.RowId Limit {0} Offset {1} ", rowsPerPage, lowerPageBoundary);
                            }
                            else
                            {
                                int lowerBoundRowId = pageBoundaries[lowerPageBestIndex];
                                if (lowerPageBestIndex < lowerPageBoundary)
                                {
                                    // The locating query reads Inventory alone, without the join,
                                    // since only product RowIds are counted. For example, with
                                    // index 100 known and 130 wanted, OFFSET 30 from the known
                                    // RowId reaches index 130.
                                    command.CommandText = string.Format("Select Inventory.RowId from Inventory Where Inventory.RowId >= {0} Order by Inventory.RowId Limit 1 Offset {1} ",
                                        lowerBoundRowId, lowerPageBoundary - lowerPageBestIndex);
                                }
                                else
                                {
                                    // Backward case: with index 200 known and 170 wanted, a
                                    // descending scan from the known RowId with OFFSET 30 reaches
                                    // index 170.
                                    command.CommandText = string.Format("Select Inventory.RowId from Inventory Where Inventory.RowId <= {0} Order by Inventory.RowId desc Limit 1 Offset {1} ",
                                        lowerBoundRowId, lowerPageBestIndex - lowerPageBoundary);
                                }

                                // The scalar comes back as a boxed Int64 and is unboxed to long
                                // before narrowing to int.
                                int rowId = (Int32)(long)command.ExecuteScalar();
                                command.CommandText = string.Format(rowIdCommand + "Where Inventory.RowId >= {0} Order by Inventory.RowId Limit {1} ",
                                        rowId, rowsPerPage);
                            }
                        }

                        List<object> products = new List<object>(20);
                        int firstRowId = -1;
                        int lastRowId = -1;
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                int i = 0;
                                // Column 0 is Inventory.RowId. In lazy mode column 1 holds the
                                // packing count, and CreateProduct then reads from the next column
                                // on, advancing i itself.
                                lastRowId = (int)reader.GetInt64(i++);
                                if (isLazyPackings)
                                {
                                    int countPackings = reader.GetInt32(i++);
                                    Product product = productTable.CreateProduct(reader, ref i);
                                    products.Add(product);
                                    // The count passed in is not negative, so the lazy collection
                                    // uses it and does not run its own count query on first use of
                                    // Count.
                                    SQLiteLazyPackingCollection packings = new SQLiteLazyPackingCollection(product, countPackings, false, SQLiteBaseProductsManager.Instance);
                                    product.Packings = packings;
                                }
                                else
                                {
                                    Product product = productTable.CreateProduct(reader, ref i);
                                    products.Add(product);
                                    // In eager mode every product row issues its own packings
                                    // lookup, so a page costs one extra query per product.
                                    PackingCollection packings = SQLiteBaseProductsManager.Instance.FindPackings(product.Id, null, null, -1);
                                    foreach (Packing packing in packings)
                                    {
                                        // Each packing is linked back to the product object built
                                        // from this row.
                                        packing.InternalSetProduct(product);
                                    }
                                    product.Packings = packings;
                                }
                                if (firstRowId == -1)
                                {
                                    firstRowId = lastRowId;
                                }
                            }
                        }

                        if (reverse)
                        {
                            products.Reverse();
                            int temp = firstRowId;
                            firstRowId = lastRowId;
                            lastRowId = temp;
                        }

                        // Records both ends of the page; an empty page records nothing.
                        if (products.Count > 0)
                        {
                            pageBoundaries[lowerPageBoundary] = firstRowId;
                            // The last boundary is keyed by the number of rows read, so a short
                            // final page records its real last index.
                            pageBoundaries[lowerPageBoundary + products.Count - 1] = lastRowId;
                        }

                        return products.ToArray();
                    }, false);
                return objects;
            }
        }

        #endregion

        public Product FindProduct(int index)
        {
            if (productsByIndexCache == null)
            {
                productsByIndexCache = new DataCache(this, 50);
            }

            // locker is static, so RetrieveElement calls are serialised across every retriever
            // instance, not just this one.
            lock (locker)
            {
                Product product = productsByIndexCache.RetrieveElement(index) as Product;
                return product;
            }
        }

        public void ClearCache()
        {
            if (productsByIndexCache != null)
            {
                productsByIndexCache.ResetCache();
            }

            // Clearing the boundaries as well means the next page lookups start again from index 0
            // or by offset, rather than from RowIds recorded before the reset.
            pageBoundaries.Clear();
        }

        private static readonly object locker = new object();
        private DataCache productsByIndexCache;
        private readonly bool isLazyPackings;
        /// <summary>
        /// Maps a product index to the RowId recorded at that index.
        /// </summary>
        private readonly Cache<int, int> pageBoundaries = new Cache<int, int>(100, 50);
    }
}
