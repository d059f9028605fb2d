/*
 * Serves pages of a DocumentTable that is read from an exchange folder on first use instead of
 * being passed in. SupplyPageOfData and GetCount each load and cache it on demand, so either may
 * be called first. Paging matches the in-memory retriever, leaving trailing slots null when a page
 * runs past the last row.
 */
using System;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FolderTableDataPageRetriever : IDataPageRetriever, IDisposable
    {
        private readonly string tableName;
        private readonly FolderExchangerBase exchanger;

        private DocumentTable table;

        public FolderTableDataPageRetriever(string tableName, FolderExchangerBase exchanger)
        {
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");
            if (exchanger == null)
                throw new ArgumentNullException("exchanger");
            this.tableName = tableName;
            this.exchanger = exchanger;
        }

        #region IDataPageRetriever Members

        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            if (table == null) { table = GetTable(); }
            // A file that is missing or not a DocumentTable leaves table null, giving an empty
            // page here and a count of 0 in GetCount, and the load is retried on the next call.
            if (table == null || lowerPageBoundary >= table.Rows.Count || rowsPerPage == 0)
                return new object[0];
            int upperPageBoundary = lowerPageBoundary + rowsPerPage - 1;
            upperPageBoundary = (upperPageBoundary >= table.Rows.Count) ? table.Rows.Count - 1 : upperPageBoundary;
            Row[] result = new Row[rowsPerPage];
            for (int i = lowerPageBoundary; i <= upperPageBoundary; i++)
            {
                result[i - lowerPageBoundary] = table.Rows[i];
            }

            return result;
        }

        public int GetCount()
        {
            if (table == null) { table = GetTable(); }
            if (table == null)
                return 0;
            return table.Rows.Count;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Dropping the cached table makes the next call reload it from the folder.
            table = null;
        }

        private DocumentTable GetTable()
        {
            return exchanger.GetObjectFromFileFromExchangeFolder(tableName + ".xml") as DocumentTable;
        }

        #endregion
    }
}
