using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.Com.ExchangeHelpers
{
    /// <summary>
    /// Serves pages of a remote proxy collection (one the server keeps and sends only its GuidCollection of)
    /// from the server through DataStorage. The server exchangers attach it with Init.
    /// </summary>
    [ComVisible(false)]
    public class CollectionBaseDataPageRetriever : IDataPageRetriever
    {
        private string guidCollection;
        private int count = -1;
        private DataStorage dataStorage;
        private StorageConnector storageConnector;

        public CollectionBaseDataPageRetriever(IList collection, DataStorage dataStorage, StorageConnector storageConnector)
        {
            if (collection == null) throw new ArgumentNullException("collection");
            if (dataStorage == null) throw new ArgumentNullException("dataStorage");
            if (storageConnector == null) throw new ArgumentNullException("storageConnector");
            this.guidCollection = ((Alnotor.Collections.IGuidCollection)collection).GuidCollection;
            this.dataStorage = dataStorage;
            this.storageConnector = storageConnector;
        }

        #region IDataPageRetriever Members

        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            try
            {
                string serialized = dataStorage.GetCollectionItems(guidCollection, lowerPageBoundary, rowsPerPage);
                if (string.IsNullOrEmpty(serialized))
                    return new object[0];
                var items = storageConnector.LoadObjectFromString(serialized) as IList;
                if (items == null)
                    return new object[0];
                var page = new object[items.Count];
                items.CopyTo(page, 0);
                return page;
            }
            catch (Exception ex)
            {
                string message = string.Format("CollectionBaseDataPageRetriever::SupplyPageOfData({0}, {1}) failed", lowerPageBoundary, rowsPerPage);
                Log.Write(message, ex);
                return new object[0];
            }
        }

        /// <summary>
        /// The count is asked once and kept.
        /// </summary>
        public int GetCount()
        {
            try
            {
                if (count < 0)
                    count = dataStorage.GetCollectionCount(guidCollection);
                return count;
            }
            catch
            {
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
