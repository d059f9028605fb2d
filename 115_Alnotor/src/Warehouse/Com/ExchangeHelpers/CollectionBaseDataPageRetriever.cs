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

        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            IList items = null;
            try
            {
                string serialized = dataStorage.GetCollectionItems(guidCollection, lowerPageBoundary, rowsPerPage);
                if (!string.IsNullOrEmpty(serialized))
                    items = storageConnector.LoadObjectFromString(serialized) as IList;
            }
            catch (Exception ex)
            {
                Log.Write(string.Format("CollectionBaseDataPageRetriever::SupplyPageOfData({0}, {1}) failed", lowerPageBoundary, rowsPerPage), ex);
            }
            var page = new object[items == null ? 0 : items.Count];
            if (items != null) items.CopyTo(page, 0);
            return page;
        }

        /// <summary>
        /// The count is asked once and kept; a failed request counts as an empty collection.
        /// </summary>
        public int GetCount()
        {
            try
            {
                if (count < 0) count = dataStorage.GetCollectionCount(guidCollection);
            }
            catch
            {
                return 0;
            }
            return count;
        }

        public void Dispose() { }
    }
}
