using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class NotFoundArgs
	{
		public NotFoundArgs(int index)
		{
			Index = index;
		}

		public int Index { get; set; }
		public object Value { get; set; }
	}

    /// <summary>
    /// Keeps pages of rows from the supplier and answers reads by global row index. Rows past the
    /// end come back as a placeholder and shrink the reported count.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
	public class DataCache : IDisposable
	{
		public event OnRetriveList OnRetriveList;

	    public event OnServerListNotFound OnServerListNotFound;

		public DataCache(IDataPageRetriever dataSupplier, int rowsPerPage)
			: this(dataSupplier, rowsPerPage, true, 2)
		{
		}

		public DataCache(IDataPageRetriever dataSupplier, int rowsPerPage, bool loadFirst2page)
			: this(dataSupplier, rowsPerPage, loadFirst2page, 2)
		{
		}

		int maxCachePageCount = (int) 2;

		public DataCache(IDataPageRetriever dataSupplier, int rowsPerPage, bool loadFirst2page, int maxPageCount)
		{
			maxCachePageCount = maxPageCount;
			dataSupply = dataSupplier;

			// If rowsPerPage is less than 0, we'll attempt to cache all the rows
			// in one block. Historcally we had one block and paging was added
			// afterwards

			if (rowsPerPage < 0)
			{
				// One page then spans 0 to int.MaxValue - 1 without overflow. rowsPerPage must not
				// be 0, since MapToLowerBoundary divides by it.
				this.RowsPerPage = int.MaxValue;
				LoadAllAsOnePage();
			}
			else
			{
				this.RowsPerPage = rowsPerPage;
				if (loadFirst2page)
				{
					LoadFirstTwoPages();
				}
			}
		}

		public int MaxCachePageCount
		{
			get { return maxCachePageCount; }
			set { maxCachePageCount = value; }
		}

		public IDataPageRetriever DataPageRetriever
		{
			get { return dataSupply; }
		}

		/// <summary>
		/// The cache owns the supplier and disposes it.
		/// </summary>
		public void Dispose()
		{
			if (dataSupply != null)
			{
				dataSupply.Dispose();
			}
		}

		public object RetrieveElement(int rowIndex)
		{
			bool isNewLoaded;
			return RetrieveElement(rowIndex, out isNewLoaded);
		}

		/// <summary>
		/// The next read reloads the first two pages and queries the count again, a count shortened
		/// by a miss included.
		/// </summary>
		public void ResetCache()
		{
		    cachePages = null;
		    _lastCount = -1;
		    _truncatedRowCount = -1;
		    var dpr = dataSupply as SQLiteQueryDataPageRetriever;
		    if (dpr != null)
		    {
		        dpr.ResetRowCount();
            }
		}

		public object RetrieveElement(int rowIndex, out bool isNewLoaded)
		{
			object result = null;
			isNewLoaded = false;

			// Negative indexes get the placeholder without touching the cache or the count.
			if (rowIndex < 0)
			{
				return new NoDataPageRowObject();
			}

			// On a miss the count is cut to include the missing row, e.g. a miss at row 120 gives
			// 121, so that row shows the placeholder. It only ever decreases.
			if (!RetrieveElement(rowIndex, out isNewLoaded, out result))
			{
				// notify dyman/dbgrd that we have reached the end of internal table

				// shorten row count:
				if (_truncatedRowCount < 0)
				{
					_truncatedRowCount = Math.Min(rowIndex + 1, GetLastCount());
				}
				else
				{
					_truncatedRowCount = Math.Min(_truncatedRowCount, rowIndex + 1);
				}

				object notFoundResult = null;
				// A handler may set NotFoundArgs.Value to a substitute row; null falls back to the
				// placeholder.
				if (OnServerListNotFound != null)
				{
					NotFoundArgs notFoundArgs = new NotFoundArgs(rowIndex);
					OnServerListNotFound(notFoundArgs);
					notFoundResult = notFoundArgs.Value;
				}

				if (notFoundResult == null)
				{
					// return dummy object value instead:
					notFoundResult = new NoDataPageRowObject();
				}

				return notFoundResult;
			}

			return result;
		}

		/// <summary>
		/// Returns null unless the supplier is an ISQLiteDataPageRetriever.
		/// </summary>
		public List<SQLiteFieldValue> FindRowByFieldValue(string fieldName, object fieldValue, ref int rowIndex)
		{
			if (dataSupply is ISQLiteDataPageRetriever)
			{
				return (dataSupply as ISQLiteDataPageRetriever).FindRowByFieldValue(fieldName, fieldValue, ref rowIndex);
			}

			return null;
		}

		public List<SQLiteField> GetFields()
		{
			if (dataSupply is ISQLiteDataPageRetriever)
			{
				return (dataSupply as ISQLiteDataPageRetriever).GetFields();
			}

			return null;
		}

		public int GetCount()
		{
			_lastCount = GetCountInt();
			return _lastCount;
		}

		public int GetGlobalIndexInCache(object obj)
		{
			if (cachePages != null)
			{
				foreach (var page in cachePages)
				{
					int idxInCacheOfTarget = page.GetGlobalIndexOf(obj);
					if (idxInCacheOfTarget >= 0)
					{
						return idxInCacheOfTarget;
					}
				}
			}

			return -1;
		}

		int _lastCount = -1;
		int _truncatedRowCount = -1;

		const int UPDATE_LAST_COUNT_TIMEOUT = 10000;
		DateTime _lastUpdateLastCount;
		/// <summary>
		/// The count is cached for 10 seconds and refreshed on the first read after that;
		/// SetLastCount restarts the window.
		/// </summary>
		public int GetLastCount()
		{
			if (_lastCount < 0)
			{
				_lastUpdateLastCount = DateTime.Now;
				return GetCount();
			}

			var now = DateTime.Now;
			if ((now - _lastUpdateLastCount).TotalMilliseconds >= UPDATE_LAST_COUNT_TIMEOUT)
			{
				_lastUpdateLastCount = now;
				return GetCount();
			}

			return _lastCount;			
		}

		public void SetLastCount(int lcnt)
		{
			_lastCount = lcnt;
			_lastUpdateLastCount = DateTime.Now;
		}

		/// <summary>
		/// Once a miss has shortened the count, it replaces the supplier's count.
		/// </summary>
		private int GetCountInt()
		{
			// short-circuit
			if (_truncatedRowCount >= 0)
			{
				return _truncatedRowCount;
			}

			return dataSupply.GetCount();
		}

		/// <summary>
		///   <para>
		/// Returns an object from the local cache otherwise retrieves it from the datasupplier and returns it
		/// </para>
		/// </summary>
		/// <param name="rowIndex">Index of row need to be retrieved from the dataSupplier</param>
		/// <param name="isNewLoaded">defaults to true if it could not be retrieved from the local cache and next page was retrived from the data supplier</param>
		/// <param name="result">Object at given index is retired from the cache</param>
		/// <returns>True if element was successfully retrived otherwise false</returns>
		/// <exception cref="Alnotor.Warehouse.SQLite.SQLiteException">Trows any SQLite error</exception>
		bool RetrieveElement(int rowIndex, out bool isNewLoaded, out object result)
		{
			result = null;
			isNewLoaded = false;
			// Rows at or past the count are reported missing without querying the supplier.
			if (rowIndex >= GetLastCount())
			{
				// filter array index errors from Dyman lookups
				return false;
			}

			if (cachePages == null)
			{
				if (RowsPerPage == int.MaxValue)
					LoadAllAsOnePage();
				else
					LoadFirstTwoPages();
			}

			bool hasinTable = false;

			// True with hasinTable false means the row's page is loaded but has no row there, so
			// it is reported missing rather than fetched again.
			if (IfPageCached_ThenSetElement(rowIndex, ref result, ref hasinTable))
			{
				if (!hasinTable)
				{
					return false;
				}
			}
			else
			{
				isNewLoaded = true;
				return RetrieveData_CacheIt_ThenReturnElement(rowIndex, ref result);
			}
			return true;
		}


		/// <summary>
        /// Checks if the requested row is already present in cache If present then sets the target object and returns true otherwise false
		/// </summary>
		/// <param name="rowIndex">Index of requested object to locate in the cacche</param>
		/// <param name="element">Cached object found at give rowIndex</param>
        /// <returns>True if requested object is found in the cache</returns>
		bool IfPageCached_ThenSetElement(int rowIndex, ref object element, ref bool hasinTable)
		{
			for (int i = 0; i < cachePages.Count; i++)
			{
				if (IsRowCachedInPage(i, rowIndex))
				{
					if (cachePages[i].table == null)
					{
						hasinTable = false;
					}
					else
					{
						hasinTable = true;
						// Pages start at multiples of RowsPerPage, so e.g. row 137 with 50 rows
						// per page is offset 37 of page 100..149.
						int subIndex = rowIndex % RowsPerPage;
						if (subIndex >= cachePages[i].table.Length)
						{
							hasinTable = false;
						}
						else
						{
							element = cachePages[i].table[subIndex];
						}
					}


					return true;
				}
			}

			return false;
		}
		int RowsPerPage;
		List<DataPage> cachePages;
		IDataPageRetriever dataSupply;

		/// <summary>
		/// Fetches 2 × RowsPerPage rows from row 0 and splits them, e.g. 70 rows at 50 per page
		/// give pages of 50 and 20. If nothing comes back both tables stay null and every row reads
		/// as missing.
		/// </summary>
		private void LoadFirstTwoPages()
		{
			// load 2 pages at start:
			var pagedata = dataSupply.SupplyPageOfData(DataPage.MapToLowerBoundary(0, RowsPerPage * 2), RowsPerPage * 2);
			object[] page0 = null;
			object[] page1 = null;
			if (pagedata != null && pagedata.Length != 0)
			{
				int page0Length = pagedata.Length >= RowsPerPage ? RowsPerPage : pagedata.Length;
				int page1Length = pagedata.Length - page0Length;

				if (page1Length == 0)
				{
					page0 = pagedata;
					page1 = new object[0];
				}
				else
				{
					page0 = new object[page0Length];
					page1 = new object[page1Length];
					Array.Copy(pagedata, page0, page0Length);
					Array.Copy(pagedata, page0Length, page1, 0, page1Length);
				}
			}
			cachePages = new List<DataPage>
			             	{
			             		new DataPage(page0, 0, RowsPerPage),
			             		new DataPage(page1, RowsPerPage, RowsPerPage)
			             	};

			if (OnRetriveList != null)
			{
				OnRetriveList(page0);
				OnRetriveList(page1);
			}
		}

		private void LoadAllAsOnePage()
		{
			// Load everything in one request
			var pagedata = dataSupply.SupplyPageOfData(-1, -1);

			cachePages = new List<DataPage>
			             	{
			             		new DataPage(pagedata, 0, RowsPerPage)
			             	};

			if (OnRetriveList != null)
			{
				OnRetriveList(pagedata);
			}
		}

		/// <summary>
		/// Retrives the page of data from the data supplier with the give rowIndex
		/// </summary>
		/// <param name="rowIndex">Index of requested object to locate in the cacche</param>
		/// <param name="result">Object at given index is retired from the cache</param>
		/// <returns>True if element was successfully retrived otherwise false</returns>
		/// <exception cref="Alnotor.Warehouse.SQLite.SQLiteException">Trows any SQLite error</exception>
		private bool RetrieveData_CacheIt_ThenReturnElement(int rowIndex, ref object result)
		{
			bool isNewLoaded = false;

			var pageData = dataSupply.SupplyPageOfData(DataPage.MapToLowerBoundary(rowIndex, RowsPerPage), RowsPerPage);
			if (pageData == null)
			{
				return false;
			}
			int toReplace = GetIndexToUnusedPage(rowIndex);

			if (cachePages.Count > toReplace)
			{
				cachePages[GetIndexToUnusedPage(rowIndex)] = new DataPage(pageData, rowIndex, RowsPerPage);
			}
			else
			{
				cachePages.Add(new DataPage(pageData, rowIndex, RowsPerPage));
			}

			if (OnRetriveList != null)
			{
				OnRetriveList(pageData);
			}

			// The new page covers rowIndex, so this lookup is answered from the cache.
			return RetrieveElement(rowIndex, out isNewLoaded, out result);
		}


		/// <summary>
		/// Above both pages, the one whose upper edge is farther is replaced: pages 0..49 and
		/// 50..99 with row 230 give 181 and 131, so slot 0. Otherwise LowestIndex - rowIndex is
		/// compared: pages 200..249 and 300..349 with row 10 give 190 and 290, so slot 1. Below 2,
		/// pages are appended and none is replaced.
		/// </summary>
		private int GetIndexToUnusedPage(int rowIndex)
		{

			if (MaxCachePageCount >= 2)
			{
				if (rowIndex > cachePages[0].HighestIndex)
				{
					if (rowIndex > cachePages[1].HighestIndex)
					{
						// When the requested row index is higher than the boundaries of the
						// pages already loaded, then we need to replace one of the
						// pages we have loaded.
						// The page to replace is the one that is furthest away
						// from the requested row index

						// We'll work out the distnaces and return the index of the page to replace

						int target = rowIndex - cachePages[0].HighestIndex;
						int target1 = rowIndex - cachePages[1].HighestIndex;

						if (target < target1)
						{
							return 1;
						}
						return 0;
					}
				}
				int target3 = cachePages[0].LowestIndex - rowIndex;
				int target4 = cachePages[1].LowestIndex - rowIndex;

				if (target3 < target4)
				{
					return 1;
				}
				return 0;

			}
			else
			{
				// Caches are added in sequence
				// No replacement required, so we return the page index for a new page
				return cachePages.Count;
			}
		}

		private bool IsRowCachedInPage(int pageNumber, int rowIndex)
		{
			// if the row is in the range of the first page in the cache then
			// return true
			if (rowIndex <= cachePages[pageNumber].HighestIndex)
			{
				return rowIndex >= cachePages[pageNumber].LowestIndex;
			}
			return false;
		}

		/// <summary>
		/// Bounds come from any row in the page, e.g. row 137 at 50 per page gives 100..149. table
		/// may be null or shorter than that range.
		/// </summary>
		public struct DataPage
		{
			public object[] table;
			private int lowestIndexValue;
			private int highestIndexValue;

			public DataPage(object[] table, int rowIndex, int RowsPerPage)
			{
				this.table = table;
				lowestIndexValue = MapToLowerBoundary(rowIndex, RowsPerPage);
				highestIndexValue = MapToUpperBoundary(rowIndex, RowsPerPage);
			}

			public int LowestIndex
			{
				get { return lowestIndexValue; }
			}

			public int HighestIndex
			{
				get { return highestIndexValue; }
			}

			public int GetGlobalIndexOf(object obj)
			{
				if (obj == null || table == null)
				{
					// we never cache nulls
					return -1;
				}

				// NOTE: this path is only rarely called, because mostly getter/setter calls only index.

				for (int idx = LowestIndex; idx <= HighestIndex; idx++)
				{
					int subidx = idx - LowestIndex;
					if (table != null && subidx >= 0 && subidx < table.Length)
					{
						object objCandidate = table[subidx];
						if (objCandidate != null)
						{
							if (objCandidate.Equals(obj))
							{
								return idx;
							}
						}
					}
				}

				return -1;
			}


			public static int MapToLowerBoundary(int rowIndex, int RowsPerPage)
			{
				return (rowIndex / RowsPerPage) * RowsPerPage;
			}

			private static int MapToUpperBoundary(int rowIndex, int RowsPerPage)
			{
				return MapToLowerBoundary(rowIndex, RowsPerPage) + RowsPerPage - 1;
			}
		}
	}
}
