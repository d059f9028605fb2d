using System.Data;
using System.Data.SQLite;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// The class represents a database connection with some extended funcionality.
    /// The software code in SQLite_X uses pool connections to support multithreaded access.
    /// </summary>
    public class SQLitePoolConnection : SQLiteCustomConnection
	{
	    private bool _inUse;
		private bool _isReadOnly = true;
		private bool _closeOnDispose = true;

		/// <summary>
		/// Constructor for a new connection (must provide a separate SetConnection call to assign an actual connection)
		/// </summary>
        public SQLitePoolConnection(bool isReadOnly, bool closeOnDispose)
		{
			_isReadOnly = isReadOnly;
			_closeOnDispose = closeOnDispose;
		}

		/// <summary>
		/// Constructor that accepts an Sqlite connection string
		/// </summary>
        public SQLitePoolConnection(string connectionString, bool isReadOnly, bool closeOnDispose):base(connectionString)
		{
			_isReadOnly = isReadOnly;
			_closeOnDispose = closeOnDispose;
		}

        /// <summary>
        /// Constructor from an existing SQLite connection.
        /// </summary>
        public SQLitePoolConnection(SQLiteConnection connection, bool isReadOnly, bool closeOnDispose):base(connection)
		{
			_isReadOnly = isReadOnly;
			_closeOnDispose = closeOnDispose;
		}

        /// <summary>
        /// Constructor that accepts an Sqlite connection string
        /// </summary>
        public SQLitePoolConnection(string connectionString, bool parseViaFramework, bool isReadOnly, bool closeOnDispose)
            : base(connectionString, parseViaFramework)
        {
            _isReadOnly = isReadOnly;
            _closeOnDispose = closeOnDispose;
        }

        /// <summary>
        /// A custom implementation for Dispose() method. Will only close the connection if it's allowed to
        /// </summary>
		public override void Dispose()
		{
            // When close-on-dispose is off, the connection stays open for the next user; either
            // way it goes back to the pool as free.
            if (_closeOnDispose && _c.State != ConnectionState.Closed)
                _c.Close();
            _inUse = false;
		}

        /// <summary>
        /// Reassign the SQLiteConnection object (REPLACING previous opened connection without closing it!)
        /// </summary>
		public void SetConnection(SQLiteConnection connection, bool isReadonly)
		{
			// The old connection is not closed here; the close-on-dispose flag stays unchanged.
			_c = connection;
			_isReadOnly = isReadonly;
		}

        /// <summary>
        /// Get if the current connection is defined as readonly
        /// </summary>
		public bool IsReadOnly
		{
			get { return _isReadOnly;}
		}

        /// <summary>
        /// Check the status of the connection (in use or not)
        /// </summary>
        public bool InUse
	    {
            get { return _inUse; }
            set { _inUse = value; }
	    }

        /// <summary>
        /// Check if the connection is closed when it is disposed.
        /// </summary>
        public bool IsCloseOnDispose    { get { return _closeOnDispose;} }

        /// <summary>
        /// Can be used for closing the connection outside of connection pool. Marks it as not in use
        /// </summary>
        public void ForceClose()
        {
            InUse = false;
            // Closes even if close-on-dispose is off, and skips a connection that is already
            // closed.
            if (_c.State != ConnectionState.Closed)
                _c.Close();
        }
	}
}
