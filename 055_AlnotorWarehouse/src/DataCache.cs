/*
 * Serves rows by absolute index from an IDataPageRetriever while keeping only a few pages of rows
 * in memory. Pages are aligned on multiples of the page size. The constructor or the first lookup
 * loads either pages 0 and 1 together or, for a negative page size, everything as one page. A miss
 * then replaces one of the first two cached pages with the page that holds the requested row. The
 * row count is cached for ten seconds and can be clamped lower once a row inside the count turns
 * out to be missing, while rows not found are reported through OnServerListNotFound and replaced
 * by a NoDataPageRowObject placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using Alnotor.Parsing;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.SQLite;
using MultiLang;

namespace Alnotor.Warehouse
{
    // naming convention:
    // 1. first level class: data & cache object
    // 2. second level: cache and page containers

    [ComVisible(false)]
    public class DataCache : IDisposable
    {
        /// <summary>
        /// Raised with each fetched page array; during the initial loads the array may be null or
        /// empty when the supplier returned nothing.
        /// </summary>
        public event OnRetriveList OnRetriveList;

        /// <summary>
        /// Raised only when a lookup misses; a handler may set the argument's Value to supply a
        /// substitute row, otherwise the placeholder object is returned.
        /// </summary>
        public event OnServerListNotFound OnServerListNotFound;

        const int UPDATE_LAST_COUNT_TIMEOUT = 10000; // 10 sec

        /// <summary>
        /// Page size; int.MaxValue marks the single-page mode chosen by a negative constructor
        /// argument, and the private RetrieveElement checks it to decide how to reload after
        /// ResetCache.
        /// </summary>
        int RowsPerPage;

        /// <summary>
        /// Null until the first load and again after ResetCache; otherwise it holds pages whose
        /// slots 0 and 1 are the ones GetIndexToUnusedPage chooses between.
        /// </summary>
        List<DataPage> cachePages;

        IDataPageRetriever dataSupply;

        /// <summary>
        /// Values below 2 make misses append pages instead of replacing slot 0 or 1.
        /// </summary>
        int maxCachePageCount = 2;

        /// <summary>
        /// Cached row count; -1 means unknown and forces a fresh count on the next GetLastCount.
        /// </summary>
        int _lastCount = -1;

        DateTime _lastUpdateLastCount = DateTime.Now;

        // last truncated inside row count (for common blocked access on DataSource level)
        int _truncatedRowCount = -1;

        /// <summary>
        /// Defaults to eagerly loading the first two pages.
        /// </summary>
        public DataCache(IDataPageRetriever dataSupplier, int rowsPerPage) : this(dataSupplier, rowsPerPage, true)
        {

        }

        /// <summary>
        /// Defaults to a two-page cache.
        /// </summary>
        public DataCache(IDataPageRetriever dataSupplier, int rowsPerPage, bool loadFirst2page) : this(dataSupplier, rowsPerPage, loadFirst2page, 2)
        {

        }

        public DataCache(IDataPageRetriever dataSupplier, int rowsPerPage, bool loadFirst2page, int maxPageCount)
        {
            maxCachePageCount = maxPageCount;

            dataSupply = dataSupplier;
            // A negative page size switches to single-page mode: the whole source is fetched at
            // once, and every index maps into page 0, whose upper bound becomes int.MaxValue - 1.
            if (rowsPerPage < 0)
            {
                // only row mode
                RowsPerPage = int.MaxValue;
                LoadAllAsOnePage();
            }
            else
            {
                RowsPerPage = rowsPerPage;
                // When false, nothing is fetched now; the first lookup loads the first two pages
                // because cachePages is still null.
                if (loadFirst2page)
                    LoadFirstTwoPages();
            }
        }

        /// <summary>
        /// Defines max pages count in cache
        /// </summary>
        public int MaxCachePageCount
        {
            get { return maxCachePageCount; }
            set { maxCachePageCount = value; }
        }

        public IDataPageRetriever DataPageRetriever
        {
            get
            {
                return dataSupply;
            }
        }

        /// <summary>
        /// The cache owns the supplier and disposes it.
        /// </summary>
        public void Dispose()
        {
            if (dataSupply != null)
                dataSupply.Dispose();
        }

        #region cache object methods

        public object RetrieveElement(int rowIndex)
        {
            bool isNewLoaded;

            return RetrieveElement(rowIndex, out isNewLoaded);
        }

        /// <summary>
        /// Drops cached pages and both count caches, so the next lookup counts again and reloads
        /// from the supplier; a SQLite query retriever also has its own row count cleared.
        /// </summary>
        public void ResetCache()
        {
            cachePages = null;

            _lastCount = -1; // reset last count
            _truncatedRowCount = -1;

            var sqliteR = dataSupply as SQLiteQueryDataPageRetriever;
            if (sqliteR != null)
            {
                sqliteR.ResetRowCount();
            }
        }

        /// <summary>
        /// Negative indexes get a placeholder without touching the supplier.
        /// </summary>
        public object RetrieveElement(int rowIndex, out bool isNewLoaded)
        {
            object result = null;
            isNewLoaded = false;

            if (rowIndex < 0)
            {
                return new NoDataPageRowObject();
            }

            // On a miss the count is clamped to at most rowIndex + 1, keeping the smallest value
            // over repeated misses: with 100 rows and a miss at row 57, GetCount then reports 58,
            // and once GetLastCount refreshes, rows 58 and up fail at the count check without a
            // fetch until ResetCache.
            if (!RetrieveElement(rowIndex, out isNewLoaded, out result))
            {
                // elements lower than rowIndex is empty

                if(_truncatedRowCount < 0)
                    _truncatedRowCount = Math.Min(rowIndex + 1, GetLastCount());
                else                
                    _truncatedRowCount = Math.Min(_truncatedRowCount, rowIndex +1);

                object elementResult = null;

                if (OnServerListNotFound != null)
                {
                    NotFoundArgs arg = new NotFoundArgs(rowIndex);
                    OnServerListNotFound(arg); // OnServerListNotFound will be executed only if something not found. not every GetCount.
                    elementResult = arg.Value;
                }
                if (elementResult == null)
                    elementResult = new NoDataPageRowObject();
                return elementResult;
            }

            return result;
        }

        /// <summary>
        /// Only ISQLiteDataPageRetriever suppliers support lookup by field; any other supplier
        /// yields null and leaves rowIndex unchanged.
        /// </summary>
        public List<SQLiteFieldValue> FindRowByFieldValue(string fieldName, object fieldValue, ref int rowIndex)
        {
            if (dataSupply as ISQLiteDataPageRetriever != null)
                return (dataSupply as ISQLiteDataPageRetriever).FindRowByFieldValue(fieldName, fieldValue, ref rowIndex);
            return null;
        }

        /// <summary>
        /// Null unless the supplier is an ISQLiteDataPageRetriever.
        /// </summary>
        public List<SQLiteField> GetFields()
        {
            if (dataSupply as ISQLiteDataPageRetriever != null)
                return (dataSupply as ISQLiteDataPageRetriever).GetFields();            
            return null;
        }

        // return count rows in table, without blocked filters (whole all table count)
        public int GetCount()
        {
            // Always asks again, bypassing the ten-second cache, but a clamped count set by a miss
            // takes precedence over the supplier; the result refreshes _lastCount without
            // restarting its timer.
            _lastCount = GetCountInt();
            return _lastCount;
        }

        /// <summary>
        /// Linear search through cached pages using Equals; returns the absolute row index of the
        /// first match, or -1, including when nothing is cached.
        /// </summary>
        public int GetGlobalIndexInCache(object obj)
        {
           if(cachePages != null)
            foreach (DataPage page in cachePages)
            {
                int globalIndex = page.GetGlobalIndexOf(obj);
                if (globalIndex >= 0)
                    return globalIndex;
            }
            return -1;
        }


        /// <summary>
        /// Returns the cached count while it is younger than UPDATE_LAST_COUNT_TIMEOUT: a count
        /// taken 4 s ago is reused, while one taken 12 s ago is recomputed and the timer restarts.
        /// </summary>
        public int GetLastCount()
        {
            if (_lastCount < 0)
            {
                _lastUpdateLastCount = DateTime.Now;
                return GetCount();
            }
            else
            {
                DateTime nowtime = DateTime.Now;
                TimeSpan span = nowtime - _lastUpdateLastCount;
                if (span.TotalMilliseconds >= UPDATE_LAST_COUNT_TIMEOUT)
                {
                    _lastUpdateLastCount = nowtime;
                    return GetCount();
                }
                else
                    return _lastCount;
            }
        }

        /// <summary>
        /// Lets a caller install a known count, which is then reused for the next ten seconds.
        /// </summary>
        public void SetLastCount(int lcnt)
        {
            _lastCount = lcnt;
            _lastUpdateLastCount = DateTime.Now;
        }

        #endregion
        #region internal functions (logic)

        private int GetCountInt()
        {
            if (_truncatedRowCount >= 0)
                return _truncatedRowCount;
            return dataSupply.GetCount();
        }

        /// <summary>
        /// Returns false without fetching when the index is at or past the count. A page whose
        /// range covers the row but whose array is null or too short also yields false, with no
        /// refetch; only rows outside every cached page trigger a load.
        /// </summary>
        private bool RetrieveElement(int rowIndex, out bool isNewLoaded, out object result)
        {
            result = null;
            isNewLoaded = false;
            if (rowIndex >= GetLastCount())
                return false;
            // Pages are null after ResetCache, so they are rebuilt in the same mode the
            // constructor chose.
            if (cachePages == null)
            {
                if (RowsPerPage == int.MaxValue)
                    LoadAllAsOnePage();
                else
                    LoadFirstTwoPages();
            }
            bool hasinTable = false;
            if (IfPageCached_ThenSetElement(rowIndex, ref result, ref hasinTable))
            {
                if (!hasinTable)
                    return false;
                return true;
            }
            else
            {
                isNewLoaded = true;
                return RetrieveData_CacheIt_ThenReturnElement(rowIndex, ref result);
            }
        }

        /// <summary>
        /// Pages start on multiples of RowsPerPage, so the offset inside a page is rowIndex %
        /// RowsPerPage: with 50 rows per page, row 123 lands in page 100..149 at offset 23. Returns
        /// true whenever a page's range covers the row, and hasinTable tells whether an element was
        /// actually there.
        /// </summary>
        private bool IfPageCached_ThenSetElement(int rowIndex, ref object element, ref bool hasinTable)
        {
            for (int pageNumber = 0; pageNumber < cachePages.Count; pageNumber++)
            {
                if (IsRowCachedInPage(pageNumber, rowIndex))
                {
                    if (cachePages[pageNumber].table == null)
                        hasinTable = false;
                    else
                    {
                        hasinTable = true;
                        int ind = rowIndex % RowsPerPage;
                        if (ind >= cachePages[pageNumber].table.Length)
                            hasinTable = false;
                        else
                        element = cachePages[pageNumber].table[ind];
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fetches 2 × RowsPerPage rows from offset 0 in one call and splits them. With 50 per page
        /// and 70 returned, page 0 gets 50 rows and page 1 gets 20; with 50 or fewer, page 0 keeps
        /// the returned array and page 1 gets an empty one. A null or empty result leaves both
        /// tables null, so rows 0..99 count as missing without another fetch.
        /// </summary>
        private void LoadFirstTwoPages()
        {
            object[] retrievedFirst2PagesData = dataSupply.SupplyPageOfData(DataPage.MapToLowerBoundary(0, RowsPerPage * 2), RowsPerPage * 2);

            object[] retrievedFirstPageData = null;
            object[] retrievedSecondPageData = null;

            if (retrievedFirst2PagesData != null && retrievedFirst2PagesData.Length > 0)
            {
                int numberOfRowsInFirstPage = (retrievedFirst2PagesData.Length >= RowsPerPage) ? RowsPerPage : retrievedFirst2PagesData.Length;
                int numberOfRowsInSecondPage = retrievedFirst2PagesData.Length - numberOfRowsInFirstPage;
                if (numberOfRowsInSecondPage == 0)
                {
                    retrievedFirstPageData = retrievedFirst2PagesData;
                    retrievedSecondPageData = new object[0];
                }
                else
                {
                    retrievedFirstPageData = new object[numberOfRowsInFirstPage];
                    retrievedSecondPageData = new object[numberOfRowsInSecondPage];
                    Array.Copy(retrievedFirst2PagesData, retrievedFirstPageData, numberOfRowsInFirstPage);
                    Array.Copy(retrievedFirst2PagesData, numberOfRowsInFirstPage, retrievedSecondPageData, 0, numberOfRowsInSecondPage);
                }
            }
            cachePages = new List<DataPage>()
            { 
                new DataPage(retrievedFirstPageData, 0, RowsPerPage),
                new DataPage(retrievedSecondPageData,RowsPerPage, RowsPerPage)
            };
            // Raised once per page, so handlers see two calls even when the second page is empty.
            if (OnRetriveList != null)
            {
                OnRetriveList(retrievedFirstPageData);
                OnRetriveList(retrievedSecondPageData);
            }
        }

        private void LoadAllAsOnePage()
        {
            // Passes -1 for both start and count and stores the result as one page starting at row
            // 0.
            object[] allData = dataSupply.SupplyPageOfData(-1, -1);
            cachePages = new List<DataPage>() { new DataPage(allData, 0, RowsPerPage) };
            if (OnRetriveList != null)
                OnRetriveList(allData);
        }

        /// <summary>
        /// Fetches the aligned page containing the row; a null result is a miss and nothing is
        /// cached. The new page goes into the slot chosen by GetIndexToUnusedPage or is appended.
        /// The private RetrieveElement then runs again and finds the row in that page.
        /// </summary>
        private bool RetrieveData_CacheIt_ThenReturnElement(int rowIndex, ref object result)
        {
            bool hasinTable = false;
            object[] retrievedPageData = dataSupply.SupplyPageOfData(DataPage.MapToLowerBoundary(rowIndex, RowsPerPage), RowsPerPage);
            if (retrievedPageData == null)
                return false;
            int index = GetIndexToUnusedPage(rowIndex);

            if (cachePages.Count > index)
                cachePages[GetIndexToUnusedPage(rowIndex)] = new DataPage(retrievedPageData, rowIndex, RowsPerPage);
            else
                cachePages.Add(new DataPage(retrievedPageData, rowIndex, RowsPerPage));

            if (OnRetriveList != null)
                OnRetriveList(retrievedPageData);

            return RetrieveElement(rowIndex, out hasinTable, out result);
        }

        /// <summary>
        /// With two or more slots allowed, only slots 0 and 1 are replaced, and the page farther
        /// from the row is evicted. For pages 0..49 and 50..99 and row 230, the distances are 181
        /// and 131, so slot 0 is replaced. Below a page, distances are measured from each lowest
        /// index: pages 100..149 and 200..249 with row 30 give 70 and 170, so slot 1 goes.
        /// Otherwise the page count is returned and the caller appends.
        /// </summary>
        private int GetIndexToUnusedPage(int rowIndex)
        {
            if (MaxCachePageCount >= 2)
            {
                if ((rowIndex > cachePages[0].HighestIndex) && (rowIndex > cachePages[1].HighestIndex))
                {
                    int distanceToFirstCachePage = rowIndex - cachePages[0].HighestIndex;
                    int distanceToSecondCachePage = rowIndex - cachePages[1].HighestIndex;
                    if (distanceToFirstCachePage < distanceToSecondCachePage)
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    int distanceToFirstCachePage = cachePages[0].LowestIndex - rowIndex;
                    int distanceToSecondCachePage = cachePages[1].LowestIndex - rowIndex;
                    if (distanceToFirstCachePage < distanceToSecondCachePage)
                        return 1;
                    else
                        return 0;
                }
            }
            return cachePages.Count;
        }

        private bool IsRowCachedInPage(int pageNumber, int rowIndex)
        {
            return ((rowIndex <= cachePages[pageNumber].HighestIndex) && (rowIndex >= cachePages[pageNumber].LowestIndex));
        }


        #endregion
        #region structures

        /// <summary>
        /// A value type, so cachePages entries are replaced whole rather than changed in place;
        /// table may be null or shorter than the page range.
        /// </summary>
        public struct DataPage
        {
            #region fields

            public object[] table;
            int lowestIndexValue;
            int highestIndexValue;
            #endregion

            #region constructors
            public DataPage(object[] table, int rowIndex, int RowsPerPage)
            {
                this.table = table;
                this.lowestIndexValue = MapToLowerBoundary(rowIndex, RowsPerPage);
                this.highestIndexValue = MapToUpperBoundary(rowIndex, RowsPerPage);
            }

            #endregion

            #region properties
            public int LowestIndex
            {
                get { return lowestIndexValue; }
            }
            public int HighestIndex
            {
                get { return highestIndexValue; }
            }
            #endregion


            /// <summary>
            /// Walks the page's absolute range, skipping offsets outside table, and returns the
            /// absolute index of the first element equal to obj, or -1 for a null obj or no match.
            /// </summary>
            public int GetGlobalIndexOf(object obj)
            {
                if (obj == null) return -1;
                for (int i = LowestIndex; i <= HighestIndex; i++)
                {
                    int k = i - LowestIndex;
                    if (table != null && k >= 0 && k < table.Length)
                    {
                        object o = table[k];                        
                        if(o != null && o.Equals(obj))
                            return i;
                    }
                }
                return -1;
            }

            #region inner static functions

            /// <summary>
            /// Integer division rounds a non-negative row down to its page start: row 123 with 50
            /// per page gives 100.
            /// </summary>
            public static int MapToLowerBoundary(int rowIndex, int RowsPerPage)
            {
                return (rowIndex / RowsPerPage) * RowsPerPage;
            }

            /// <summary>
            /// Last index of the page, 149 in that example.
            /// </summary>
            private static int MapToUpperBoundary(int rowIndex, int RowsPerPage)
            {
                return MapToLowerBoundary(rowIndex, RowsPerPage) + RowsPerPage - 1;
            }

            #endregion

        }

        #endregion

    }

    /// <summary>
    /// Placeholder for a missing row: the first field name requested, and later requests for that
    /// same name, get the translated "No data" text. Any other field gets null, and writes are
    /// ignored.
    /// </summary>
    [ComVisible(false)]
    public class NoDataPageRowObject : Expandable
    {
        string _firstRequestedFieldName;

        public override object GetField(string fieldName)
        {
            if (string.IsNullOrEmpty(_firstRequestedFieldName) || _firstRequestedFieldName == fieldName)
            {
                _firstRequestedFieldName = fieldName;
                return TR.Translate("AZA6LA-74", "No data");
            }

            return null;
        }

        public override void SetField(string fieldName, object value)
        {
        }
    }
}
