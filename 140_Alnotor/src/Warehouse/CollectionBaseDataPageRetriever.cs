/*
 * Supplies pages, a count and index lookups for a CollectionBase by querying
 * MainApp.DataStorageService with the collection's GuidCollection. The count is cached. It is
 * taken from RemoteProxyCountValue when that value is non-negative at construction, and otherwise
 * fetched on the first GetCount.
 */
using System;
using System.Collections;
using Alnotor.DataCollection;
using Alnotor.Warehouse.Compact;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class CollectionBaseDataPageRetriever : IDataPageRetriever, IDisposable
    {
        private CollectionBase _collection;
        /// <summary>
        /// -1 means the count is not known yet. A negative count returned by storage is fetched
        /// again on the next call.
        /// </summary>
        private int _count = -1;

        public void Dispose()
        {
        }

        public CollectionBaseDataPageRetriever(CollectionBase collection)
        {
            _collection = collection;
            if (collection.RemoteProxyCountValue >= 0)
            {
                _count = collection.RemoteProxyCountValue;
            }
        }

        /// <summary>
        /// Hook for subclasses. It is called with each non-null page before that page is returned.
        /// </summary>
        protected virtual void OnDataRetrieved(object[] data)
        {
            
        }

        public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
        {
            ArrayList ret = MainApp.DataStorageService.GetCollectionItems(
                _collection.GuidCollection, lowerPageBoundary, rowsPerPage);
            // A null result from storage is passed on as null, and the hook is not called.
            if (ret == null)
                return null;
            var retArray = ret.ToArray();
            OnDataRetrieved(retArray);
            return retArray;
        }

        public int GetCount()
        {
            if (_count < 0)
                _count = MainApp.DataStorageService.GetCollectionCount(_collection.GuidCollection);
            return _count;
        }

        public int IndexOf(object obj)
        {
            return MainApp.DataStorageService.GetCollectionIndexOf(_collection.GuidCollection, obj);
        }
    }
}
