using System.Collections.Generic;
using System.Data.SQLite;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Connection storage for a single SQLite database file. It can manages all concurrent connections to it.
    /// </summary>
    internal class SQLiteConnectionPoolFileNode
	{
		private string _fileName;
        /// <summary>
        /// A file that this collection of connections represent
        /// </summary>
		public string FileName {
			get { return _fileName; }
		}
        /// <summary>
        /// A total count of connections that this node contains
        /// </summary>
		public int ConnectionCount { get { return _connectionList.Count; } }
        /// <summary>
        /// A total count of connections that this node has issued to requesting users. 
        /// (Some of the connections that were issued are still not returned yet)
        /// </summary>
		public int ActiveConnectionCount { 
			// Counts under no lock, so the result can be stale as soon as it is returned.
			get { 
			    int res = 0; 
                foreach (SQLitePoolConnection c in _connectionList)
                {
                    if (c.InUse)
                        res++;
                }
				return res;
			} 
		}
		
		private List<SQLitePoolConnection> _connectionList = new List<SQLitePoolConnection>();

		/// <summary>
		/// Create the connection pool for the file
		/// </summary>
        public SQLiteConnectionPoolFileNode(string fileName)
		{
			_fileName = fileName;
		}

        /// <summary>
        /// Retrieve an existing free connection or create a new one (that will also be a free one, but a part of a pool)
        /// </summary>
		public SQLitePoolConnection GetConnection(string connectionString, bool parseViaFramework, bool isReadOnly, bool isCloseOnDispose)
		{
            return GetConnection(connectionString, parseViaFramework, isReadOnly, isCloseOnDispose, false);
		}

        /// <summary>
        /// Retrieve an existing free connection or create a new one (that will also be a free one, but a part of a pool)
        /// </summary>
        public SQLitePoolConnection GetConnection(string connectionString, bool parseViaFramework, bool isReadOnly, bool isCloseOnDispose, bool inTransaction)
        {
            // Checking for a free connection and marking it InUse happen under the same lock, so
            // two callers can never both receive one free connection.
            lock (this)
            {
                SQLitePoolConnection result = GetFreeConnection(connectionString, parseViaFramework, isReadOnly, isCloseOnDispose, inTransaction);
                result.InUse = true;
                return result;
            }
        }

        /// <summary>
        /// This function will "force close" all the connections that are still in use and clear the collection.
        /// IMPORTANT: This function expects all the other pool users are behaving and will not use the connection after that.
        /// </summary>
		public void Clear()
		{
            // this barrier will prevent us from clearing it twice and also from requesting new connestions while clearning connections
			lock (this)
			{
				foreach (SQLitePoolConnection c in _connectionList)
				{
					// Each connection is closed and flagged not in use before the list is emptied,
					// so a caller still holding one is left with a closed connection.
					c.ForceClose();
				}
				_connectionList.Clear();
			}
		}

		/// <summary>
		/// Holds no lock of its own; it must only be called while holding the node's lock.
		/// </summary>
		private SQLitePoolConnection GetFreeConnection(string connectionString, bool parseViaFramework, bool isReadOnly, bool isCloseOnDispose)
		{
            return GetFreeConnection(connectionString, parseViaFramework, isReadOnly, isCloseOnDispose, false);
		}

        private SQLitePoolConnection GetFreeConnection(string connectionString, bool parseViaFramework, bool isReadOnly, bool isCloseOnDispose, bool inTransaction)
        {
            // retreive a free connection
            foreach (SQLitePoolConnection p in _connectionList)
            {
                // When inTransaction is set, a connection that holds a transaction is returned
                // even while InUse, so callers in one transaction share it; only the read-only and
                // close-on-dispose flags must match.
                if (inTransaction && p.Transaction != null)
                {
                    if (p.IsReadOnly == isReadOnly && p.IsCloseOnDispose == isCloseOnDispose)
                        return p;
                }
                else
                {
                    // Without a transaction, only a connection not in use whose flags match is
                    // reused; a pooled connection's connection string is never compared.
                    if (!p.InUse && p.IsReadOnly == isReadOnly && p.IsCloseOnDispose == isCloseOnDispose)
                        return p;
                }
            }

            // no free connection avaialble, add a new one
            SQLitePoolConnection conn = new SQLitePoolConnection(connectionString, parseViaFramework, isReadOnly, isCloseOnDispose);
            // The list only grows here; entries leave only through Clear, so ConnectionCount stays
            // at the highest number ever needed at one time.
            _connectionList.Add(conn);
            return conn;
        }
	}
}
