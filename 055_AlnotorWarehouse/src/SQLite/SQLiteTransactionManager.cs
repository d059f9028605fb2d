using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Transactions over table files, one connection per file and thread. A workflow run registers
    /// its thread (RegisterTransactionContext); tables written during it join one transaction per file
    /// (RequestActionsApplicationTransaction), and UnregisterTransactionContext commits or rolls them
    /// all back. Outside a run, a table file opened with beginTrans, or a server operation, starts a
    /// transaction that CommitTrans or RollbackTrans ends. Every table file of a thread in a
    /// transaction uses that transaction's connection (GetInTransactionConnection).
    /// </summary>
    public class SQLiteTransactionManager
    {
        private class TransactionContext
        {
            public bool ActionsApplication;
            public string TransactionId;
            public readonly Dictionary<string, SQLitePoolConnection> Connections = new Dictionary<string, SQLitePoolConnection>();
        }

        private static readonly SQLiteTransactionManager instance = new SQLiteTransactionManager();
        private readonly Dictionary<int, TransactionContext> _contexts = new Dictionary<int, TransactionContext>();

        public static SQLiteTransactionManager Instance
        {
            get { return instance; }
        }

        public void RegisterTransactionContext(int threadId, bool actionsApplication)
        {
            lock (_contexts)
            {
                TransactionContext context = GetContext(threadId, true);
                context.ActionsApplication = actionsApplication;
            }
        }

        /// <summary>
        /// Names the workflow transaction of the current thread's context.
        /// </summary>
        public void BeginActionsApplicationTransaction(string transactionId)
        {
            lock (_contexts)
                GetContext(Thread.CurrentThread.ManagedThreadId, true).TransactionId = transactionId;
        }

        /// <summary>
        /// Ends every transaction of the thread: rolled back when rollback is set, else committed.
        /// </summary>
        public void UnregisterTransactionContext(int threadId, bool actionsApplication, bool rollback)
        {
            TransactionContext context;
            lock (_contexts)
            {
                if (!_contexts.TryGetValue(threadId, out context))
                    return;
                _contexts.Remove(threadId);
            }
            foreach (SQLitePoolConnection connection in context.Connections.Values)
                EndTransaction(connection, !rollback);
        }

        /// <summary>
        /// Joins the file to the current thread's transaction: always for a server operation, else
        /// only while a workflow run is registered on the thread. True when the file is in one.
        /// </summary>
        public bool RequestActionsApplicationTransaction(string fileName, DocumentTableInfo tableInfo, bool serverOperation = false)
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            lock (_contexts)
            {
                TransactionContext context = GetContext(threadId, serverOperation);
                if (context == null || !(serverOperation || context.ActionsApplication))
                    return false;
                BeginFileTransaction(context, fileName);
                return true;
            }
        }

        /// <summary>
        /// The connection of the current thread's transaction on the file, or null.
        /// </summary>
        public SQLiteCustomConnection GetInTransactionConnection(string fileName)
        {
            lock (_contexts)
            {
                TransactionContext context = GetContext(Thread.CurrentThread.ManagedThreadId, false);
                SQLitePoolConnection connection;
                if (context == null || !context.Connections.TryGetValue(SQLiteConnectionPool.GetKey(fileName), out connection))
                    return null;
                return connection;
            }
        }

        /// <summary>
        /// A table file of the table; with beginTrans the file joins a transaction of the current
        /// thread first.
        /// </summary>
        public SQLiteTableFile GetSQLiteTableFile(string fileName, DocumentTableInfo tableInfo, SQLiteFile.OpenType openType, bool beginTrans)
        {
            if (beginTrans)
            {
                lock (_contexts)
                    BeginFileTransaction(GetContext(Thread.CurrentThread.ManagedThreadId, true), fileName);
            }
            return new SQLiteTableFile(fileName, openType, tableInfo);
        }

        /// <summary>
        /// Commits the current thread's transaction on the file; false when there is none.
        /// </summary>
        public bool CommitTrans(string fileName)
        {
            return EndFileTransaction(fileName, true);
        }

        /// <summary>
        /// Rolls back the current thread's transaction on the file; false when there is none.
        /// </summary>
        public bool RollbackTrans(string fileName)
        {
            return EndFileTransaction(fileName, false);
        }

        private bool EndFileTransaction(string fileName, bool commit)
        {
            SQLitePoolConnection connection;
            lock (_contexts)
            {
                TransactionContext context = GetContext(Thread.CurrentThread.ManagedThreadId, false);
                string key = SQLiteConnectionPool.GetKey(fileName);
                if (context == null || !context.Connections.TryGetValue(key, out connection))
                    return false;
                context.Connections.Remove(key);
            }
            EndTransaction(connection, commit);
            return true;
        }

        private static void EndTransaction(SQLitePoolConnection connection, bool commit)
        {
            try
            {
                if (commit)
                    connection.CommitTransaction();
                else
                    connection.RollbackTransaction();
            }
            finally
            {
                connection.ForceClose();
            }
        }

        private static void BeginFileTransaction(TransactionContext context, string fileName)
        {
            string key = SQLiteConnectionPool.GetKey(fileName);
            if (context.Connections.ContainsKey(key))
                return;
            // Not closed when a table disposes it: the transaction ends only by commit or rollback.
            var connection = new SQLitePoolConnection("Data Source=" + fileName + ";Version=3;", true, false, false);
            connection.Open();
            connection.BeginTransaction();
            context.Connections[key] = connection;
        }

        private TransactionContext GetContext(int threadId, bool create)
        {
            TransactionContext context;
            if (!_contexts.TryGetValue(threadId, out context) && create)
                _contexts[threadId] = context = new TransactionContext();
            return context;
        }
    }
}
