/*
 * Serves rows of an in-memory DocumentTable in pages: SupplyPageOfData copies a contiguous slice
 * of Rows, and GetCount reports the total, both reading the table given to the constructor.
 */
using System;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DefaultTableDataPageRetriever : IDataPageRetriever, IDisposable
    {
        private DocumentTable table;

        public DefaultTableDataPageRetriever(DocumentTable table)
        {
            if (table == null)
                throw new ArgumentNullException("table");
            this.table = table;
        }

        #region IDataPageRetriever Members

        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            if (lowerPageBoundary >= table.Rows.Count || rowsPerPage == 0)
                return new object[0];
            int upperPageBoundary = lowerPageBoundary + rowsPerPage - 1;
            upperPageBoundary = (upperPageBoundary >= table.Rows.Count) ? table.Rows.Count - 1 : upperPageBoundary;
            // The array always has rowsPerPage slots; with 10 rows, start 8 and 5 per page, the
            // end clips from 12 to 9, so slots 0–1 hold rows 8–9 and slots 2–4 stay null.
            Row[] result = new Row[rowsPerPage];
            for (int i = lowerPageBoundary; i <= upperPageBoundary; i++)
            {
                result[i - lowerPageBoundary] = table.Rows[i];
            }

            return result;
        }

        public int GetCount()
        {
            return table.Rows.Count;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            table = null;
        }

        #endregion
    }
}
