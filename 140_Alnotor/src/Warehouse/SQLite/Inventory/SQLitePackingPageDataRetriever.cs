/*
 * Loads pages of packing rows from the ItemUnitsOfMeasure table. The rows are filtered by the
 * product id, packing id and barcode held in one PackingKey, and they come back in RowId order.
 * FindPacking answers single-index requests through a DataCache that is built over this retriever.
 * SupplyPageOfData records the RowId found at both ends of each page it loads in pageBoundaries,
 * which maps a collection index to a RowId. Later pages that touch or lie near a known index are
 * then found by RowId ranges instead of a large OFFSET scan. GetCount runs the same filter as a
 * count.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Alnotor.Diagnostics;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite.Inventory.Tables;

namespace Alnotor.Warehouse.SQLite.Inventory
{
    /// <summary>
    /// Represent sqlite provider data of packings
    /// </summary>
    public class SQLitePackingPageDataRetriever : IDataPageRetriever, IDisposable
    {
        /// <summary>
        /// Represent sqlite provider data of packings
        /// </summary>
        /// <param name="packingKey">key for searching packing</param>
        public SQLitePackingPageDataRetriever(PackingKey packingKey)
        {
            // The key is kept for the retriever's lifetime; every query below is built from it.
            this.packingKey = packingKey;
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (packingByIndexCache != null)
            {
                packingByIndexCache.Dispose();
            }
            // Only the index cache is dropped here. pageBoundaries survives, and a later
            // FindPacking builds a new DataCache.
            packingByIndexCache = null;
        }
        #endregion

        #region IDataPageRetriever Members

        public int GetCount()
        {
            // Each call opens and disposes its own read-only table over the product database file.
            using (var packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                int count = packingTable.Invoke<int>(() =>
                    {
                        SQLiteCommand command = packingTable.Connection.CreateCommand();
                        // When the key has no barcode, fake packings (empty packing id or null
                        // BarcodesView) are left out. A barcode search keeps them, so a fake
                        // packing whose barcode matches can still be found.
                        command.CommandText = string.Format("Select Count(*) from ItemUnitsOfMeasure Where {0} {1} {2} {3}",
                            SQLiteInventoryHelper.GetProductIdCondition(packingKey.ProductId),
                            SQLiteInventoryHelper.GetPackingIdCondition(packingKey.PackingId),
                            SQLiteInventoryHelper.GetBarcodeCondition(packingKey.Barcode),
                            packingKey.Barcode == null ? SQLiteInventoryHelper.GetOnlyNotFakePackingsCondition() : "");

                        // SQLite returns COUNT(*) as a boxed Int64, so it must be unboxed to long
                        // before it can be narrowed to int.
                        return (Int32)(long)command.ExecuteScalar();
                    }, false);

                return count;
            }
        }

        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            using (var packingTable = PackingTable.CreateTable(SQLiteFile.OpenType.ReadOnly, false))
            {
                object[] objects = packingTable.Invoke<object[]>(() =>
                {
                    var command = packingTable.Connection.CreateCommand();
                    bool reverse = false;
                    string rowIdCommand = string.Format("Select RowId, * from ItemUnitsOfMeasure Where {0} {1} {2} {3} ",
                    SQLiteInventoryHelper.GetProductIdCondition(packingKey.ProductId),
                    SQLiteInventoryHelper.GetPackingIdCondition(packingKey.PackingId),
                    SQLiteInventoryHelper.GetBarcodeCondition(packingKey.Barcode),
                    packingKey.Barcode == null ? SQLiteInventoryHelper.GetOnlyNotFakePackingsCondition() : "");

                    // if it is first page
                    if (lowerPageBoundary == 0)
                    {
                        // The first page needs no boundary; it is simply the first rowsPerPage
                        // matching rows.
                        command.CommandText = string.Format(rowIdCommand + "Order by RowId Limit {0} ", rowsPerPage);
                    }
                    // primity optimization - the page is over but we have before this page. searching from end in up direction
                    else if (pageBoundaries.ContainsKey(lowerPageBoundary + rowsPerPage))
                    {
                        reverse = true;
                        // The known RowId here is the first row of the following page. Reading
                        // rowsPerPage rows below it in descending order gives this page backwards,
                        // and the reversal below restores the order. For example, with 20 rows per
                        // page and index 40 known, the page starting at index 20 ends just below
                        // that RowId.
                        int end = pageBoundaries[lowerPageBoundary + rowsPerPage];
                        command.CommandText = string.Format(rowIdCommand + "and RowId < {0} Order by RowId desc Limit {1} ",
                            end, rowsPerPage);
                    }
                    // primity optimization - the page is over but we have after this page. searching from begin in down direction
                    else if (pageBoundaries.ContainsKey(lowerPageBoundary - 1))
                    {
                        // The known RowId is the last row of the previous page, so the page is the
                        // next rowsPerPage rows above it.
                        int start = pageBoundaries[lowerPageBoundary - 1];
                        command.CommandText = string.Format(rowIdCommand + "and RowId > {0} Order by RowId Limit {1} ",
                            start, rowsPerPage);
                    }
                    else
                    {
                        // With no adjacent boundary, the nearest recorded index is used as the
                        // starting point; it is -1 only while nothing has been recorded yet.
                        int lowerPageBestIndex = SQLiteInventoryHelper.GetLowerPageBestIndex(lowerPageBoundary, pageBoundaries);
                        if (lowerPageBestIndex == -1)
                        {
                            // very long select. because realted with offset
                            command.CommandText = string.Format(rowIdCommand + "Order by RowId Limit {0} Offset {1} ", rowsPerPage, lowerPageBoundary);
                        }
                        else
                        {
                            int lowerBoundRowId = pageBoundaries[lowerPageBestIndex];
                            // The row-locating query repeats the same filter, so its OFFSET counts
                            // only rows that belong to this collection.
                            string rowIdFindQuery = string.Format("Select RowId from ItemUnitsOfMeasure Where {0} {1} {2} {3}",
                      SQLiteInventoryHelper.GetProductIdCondition(packingKey.ProductId),
                      SQLiteInventoryHelper.GetPackingIdCondition(packingKey.PackingId),
                      SQLiteInventoryHelper.GetBarcodeCondition(packingKey.Barcode),
                      packingKey.Barcode == null ? SQLiteInventoryHelper.GetOnlyNotFakePackingsCondition() : "");
                            if (lowerPageBestIndex < lowerPageBoundary)
                            {
                                // Counting forward from the known row: if index 100 is known and
                                // index 150 is wanted, OFFSET 50 from that RowId lands on the row
                                // at index 150.
                                command.CommandText = string.Format(rowIdFindQuery + "and RowId >= {0} Order by RowId Limit 1 Offset {1} ",
                                    lowerBoundRowId, lowerPageBoundary - lowerPageBestIndex);
                            }
                            else
                            {
                                // Counting backward: if index 200 is known and 150 is wanted,
                                // descending from that RowId with OFFSET 50 lands on index 150.
                                command.CommandText = string.Format(rowIdFindQuery + "and RowId <= {0} Order by RowId desc Limit 1 Offset {1} ",
                                    lowerBoundRowId, lowerPageBestIndex - lowerPageBoundary);
                            }

                            int rowId = (Int32)(long)command.ExecuteScalar();
                            // Once the page's first RowId is known, the page is read with a plain
                            // range, with no offset.
                            command.CommandText = string.Format(rowIdCommand + "and RowId >= {0} Order by RowId Limit {1} ",
                                    rowId, rowsPerPage);
                        }
                    }
                    List<object> packings = new List<object>(20);
                    int firstRowId = -1;
                    int lastRowId = -1;
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int i = 0;
                            // Column 0 is the RowId. The packing columns start at 1, which
                            // CreatePacking expects as its starting position.
                            lastRowId = (int)reader.GetInt64(i++);
                            Packing packing = packingTable.CreatePacking(reader, i);
                            packings.Add(packing);
                            if (firstRowId == -1)
                            {
                                firstRowId = lastRowId;
                            }
                        }
                    }

                    if (reverse)
                    {
                        packings.Reverse();
                        int temp = firstRowId;
                        firstRowId = lastRowId;
                        lastRowId = temp;
                    }

                    // Both ends of every page are recorded, so neighbouring pages can be found by
                    // RowId instead of by a slow offset. An empty page records nothing.
                    if (packings.Count > 0)
                    {
                        pageBoundaries[lowerPageBoundary] = firstRowId;
                        // The last boundary is keyed by the number of rows actually read. A short
                        // final page therefore records its real last index, not lowerPageBoundary
                        // + rowsPerPage - 1.
                        pageBoundaries[lowerPageBoundary + packings.Count - 1] = lastRowId;
                    }

                    return packings.ToArray();
                }, false);
                return objects;
            }
        }

        #endregion

        public Packing FindPacking(int index)
        {
            if (packingByIndexCache == null)
            {
                packingByIndexCache = new DataCache(this, 50);
            }
            // A null result covers both a missing element and one that is not a Packing.
            Packing packing = packingByIndexCache.RetrieveElement(index) as Packing;
            return packing;
        }

        private DataCache packingByIndexCache;
        private readonly PackingKey packingKey;
        /// <summary>
        /// Maps a collection index to the RowId recorded at that index for this key.
        /// </summary>
        private readonly Cache<int, int> pageBoundaries = new Cache<int, int>(100, 50);
    }
}
