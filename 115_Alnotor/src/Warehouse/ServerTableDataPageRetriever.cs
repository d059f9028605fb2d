/*
 * Fetches pages of a server-side table through DataStorage, which returns them serialized, and
 * deserializes them with StorageConnector into a RowCollection. Rows that come back without a Uid
 * get a fresh GUID before they are returned. Failures in either method end up as an empty page or
 * a count of zero.
 */
using System;
using System.Runtime.InteropServices;
namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class ServerTableDataPageRetriever : IDataPageRetriever, IDisposable
	{
		private string tableName;
		private DataStorage dataStorage;
		private StorageConnector storageConnector;
		public ServerTableDataPageRetriever(string tableName, DataStorage dataStorage, StorageConnector storageConnector)
		{
			// An empty name is rejected too, also with ArgumentNullException.
			if (String.IsNullOrEmpty(tableName)) throw new ArgumentNullException("tableName");
			if (dataStorage == null) throw new ArgumentNullException("dataStorage");
			if (storageConnector == null) throw new ArgumentNullException("storageConnector");
			this.tableName = tableName;
			this.dataStorage = dataStorage;
			this.storageConnector = storageConnector;
		}

	    #region IDataPageRetriever Members

		
		public object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage)
		{
            try
            {
                string serialized = dataStorage.SupplyTableRowsData(tableName, lowerPageBoundary, rowsPerPage);
                // A null or empty response means no rows, not an error.
                if (String.IsNullOrEmpty(serialized))
                    return new object[0];
                var o = storageConnector.LoadObjectFromString(serialized) as RowCollection;
                Row[] returnObject = new Row[o.Count];
                for (int i = 0; i < o.Count; i++)
                {
                    returnObject[i] = o[i];
                    // Uids are made on each fetch, so a row without one gets a different Uid each
                    // time its page is fetched again.
                    if (!String.IsNullOrEmpty(returnObject[i].Uid))
                        continue;
                    string newUid = Guid.NewGuid().ToString();
                    returnObject[i].InternalSetUid(newUid);
                }
                return returnObject;
            }
            catch (Exception ex)
            {
                string message = string.Format("ServerTableDataPageRetriever::SupplyPageOfData({0}, {1}) failed", lowerPageBoundary, rowsPerPage);
                Log.Write(message, ex);
                return new object[0];
            }
		}


		public int GetCount()
		{
			try
			{
				return dataStorage.GetTableRowsCount(tableName);
			}
			catch
			{
				return 0;
			}
		}

		#endregion

		#region IDisposable Members
		
		public void Dispose()
		{}

		#endregion
	}
}
