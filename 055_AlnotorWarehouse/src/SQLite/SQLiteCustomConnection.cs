using System;
using System.Data;
using System.Data.SQLite;

namespace Alnotor.Warehouse.SQLite
{
    public delegate void SQLiteConnectionDisposingHandler(SQLiteCustomConnection connection);

    /// <summary>
    /// A database connection with the transaction it runs, handed out by SQLiteConnectionPool and
    /// SQLiteTransactionManager. ConnectionDisposing is raised before the connection is closed, so
    /// holders can drop commands prepared on it.
    /// </summary>
    public class SQLiteCustomConnection : IDisposable
    {
        protected SQLiteConnection _c;
        private SQLiteTransaction _transaction;

        public SQLiteCustomConnection()
        {
        }

        public SQLiteCustomConnection(string connectionString)
        {
            _c = new SQLiteConnection(connectionString);
        }

        public SQLiteCustomConnection(SQLiteConnection connection)
        {
            _c = connection;
        }

        public SQLiteCustomConnection(string connectionString, bool parseViaFramework)
        {
            _c = new SQLiteConnection(connectionString, parseViaFramework);
        }

        public event SQLiteConnectionDisposingHandler ConnectionDisposing;

        public SQLiteConnection Connection
        {
            get { return _c; }
        }

        public string ConnectionString
        {
            get { return _c.ConnectionString; }
        }

        /// <summary>
        /// The transaction begun by BeginTransaction, null when none runs.
        /// </summary>
        public SQLiteTransaction Transaction
        {
            get { return _transaction; }
        }

        /// <summary>
        /// Needs a build of SQLite with encryption; the package's build has none and throws.
        /// </summary>
        public void SetPassword(string password)
        {
            _c.SetPassword(password);
        }

        /// <summary>
        /// Opens the connection unless it is open already.
        /// </summary>
        public void Open()
        {
            if (_c.State != ConnectionState.Open)
                _c.Open();
        }

        public void Close()
        {
            _c.Close();
        }

        public SQLiteCommand CreateCommand()
        {
            SQLiteCommand cmd = _c.CreateCommand();
            cmd.Transaction = _transaction;
            return cmd;
        }

        public void BeginTransaction()
        {
            _transaction = _c.BeginTransaction();
        }

        public void CommitTransaction()
        {
            if (_transaction == null)
                return;
            _transaction.Commit();
            _transaction.Dispose();
            _transaction = null;
        }

        public void RollbackTransaction()
        {
            if (_transaction == null)
                return;
            _transaction.Rollback();
            _transaction.Dispose();
            _transaction = null;
        }

        /// <summary>
        /// Rolls back a transaction still open, tells the holders, and closes the connection.
        /// </summary>
        public virtual void Dispose()
        {
            if (ConnectionDisposing != null)
                ConnectionDisposing(this);
            RollbackTransaction();
            if (_c != null)
                _c.Dispose();
        }
    }
}
