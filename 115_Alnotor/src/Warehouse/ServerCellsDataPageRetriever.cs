/*
 * Reads warehouse cells from the server data storage as a page retriever. The constructor checks
 * its inputs and obtains the data storage once. SupplyPageOfData asks the storage for a serialized
 * page and turns it into cells stamped with their absolute OriginalIndex, and GetCount asks for
 * the filtered total. Both report failure as an empty page or zero.
 */
using System;
using System.Runtime.InteropServices;
namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class ServerCellsDataPageRetriever : BaseCellsDataPageRetriever, IDataPageRetriever
    {
        private Alnotor.DataStorage dataStorage;
        private StorageConnector storageConnector;

        public ServerCellsDataPageRetriever(StorageConnector storageConnector, string warehouseId, string whereStr = null)
            : base(warehouseId, whereStr)
        {
            if (string.IsNullOrEmpty(warehouseId)) throw new ArgumentNullException("warehouseId");
            if (storageConnector == null) throw new ArgumentNullException("storageConnector");

            // The storage comes from the connector's current app at construction and is reused for
            // every later call.
            dataStorage = storageConnector.GetCurrentApp().GetDataStorage();
            if (dataStorage == null) throw new ArgumentNullException("dataStorage");

            this.storageConnector = storageConnector;
        }

        #region IDataPageRetriever Members
        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            try
            {
                string serString = dataStorage.SupplyCellsRowsData(warehouseId, lowerPageBoundary, rowsPerPage, whereQuery);
                if (string.IsNullOrEmpty(serString))
                    return new object[0];

                // The string is deserialized through the connector and is expected to yield a
                // CellCollection.
                var slist = storageConnector.LoadObjectFromString(serString) as CellCollection;
                var cells = new Cell[slist.Count];
                // Example: lowerPageBoundary 400 and two cells give OriginalIndex 400 and 401.
                int i = lowerPageBoundary;
                for (var k = 0; k < slist.Count; k++)
                {
                    var cell = slist[k];
                    cell.SetField("OriginalIndex", i++);
                    cells[k] = cell;
                }
                return cells;
            }
            catch (Exception ex)
            {
                string msg = string.Format("ServerCellsDataPageRetriever::SupplyPageOfData({0}, {1}) failed", lowerPageBoundary, rowsPerPage);
                Alnotor.Log.Write(msg, ex);
                return new object[0];
            }
        }

        public int GetCount()
        {
            try
            {
                return dataStorage.GetCellsRowsCount(warehouseId, whereQuery);
            }
            catch
            {
                // Unlike SupplyPageOfData, this swallows the failure without logging it.
                return 0;
            }
        }

        #endregion

        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion
    }
}
