using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Pooled connections per database file (SQLiteConnectionPoolFileNode). A file can be locked for
    /// writing: LockTableAndCloseConnections closes its connections and holds the lock until
    /// ReleaseTableWrite, so the file can be replaced meanwhile.
    /// </summary>
    public class SQLiteConnectionPool
    {
        private static readonly SQLiteConnectionPool instance = new SQLiteConnectionPool();

        private readonly Dictionary<string, SQLiteConnectionPoolFileNode> _nodes = new Dictionary<string, SQLiteConnectionPoolFileNode>();
        private readonly Dictionary<string, SemaphoreSlim> _writeLocks = new Dictionary<string, SemaphoreSlim>();

        public static SQLiteConnectionPool Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// A free connection of the pool of the file the connection string names, or a new one.
        /// </summary>
        public SQLiteCustomConnection GetConnection(string connectionString, bool parseViaFramework, bool isReadOnly, bool inTransaction)
        {
            return GetNode(GetKey(FileNameOf(connectionString))).GetConnection(connectionString, parseViaFramework, isReadOnly, true, inTransaction);
        }

        /// <summary>
        /// Closes every pooled connection of the file.
        /// </summary>
        public void CloseConnections(string fileName)
        {
            SQLiteConnectionPoolFileNode node;
            lock (_nodes)
            {
                if (!_nodes.TryGetValue(GetKey(fileName), out node))
                    return;
            }
            node.Clear();
        }

        /// <summary>
        /// Whether the pool holds a connection to the file.
        /// </summary>
        public bool CheckConnectionExist(string fileName)
        {
            SQLiteConnectionPoolFileNode node;
            lock (_nodes)
            {
                return _nodes.TryGetValue(GetKey(fileName), out node) && node.ConnectionCount > 0;
            }
        }

        /// <summary>
        /// Waits until no other caller holds the file's write lock, takes it and closes the
        /// file's connections.
        /// </summary>
        public void LockTableAndCloseConnections(string fileName)
        {
            GetWriteLock(GetKey(fileName)).Wait();
            CloseConnections(fileName);
        }

        public void ReleaseTableWrite(string fileName)
        {
            SemaphoreSlim writeLock = GetWriteLock(GetKey(fileName));
            if (writeLock.CurrentCount == 0)
                writeLock.Release();
        }

        private SemaphoreSlim GetWriteLock(string key)
        {
            lock (_writeLocks)
            {
                SemaphoreSlim writeLock;
                if (!_writeLocks.TryGetValue(key, out writeLock))
                    _writeLocks[key] = writeLock = new SemaphoreSlim(1, 1);
                return writeLock;
            }
        }

        private SQLiteConnectionPoolFileNode GetNode(string key)
        {
            lock (_nodes)
            {
                SQLiteConnectionPoolFileNode node;
                if (!_nodes.TryGetValue(key, out node))
                    _nodes[key] = node = new SQLiteConnectionPoolFileNode(key);
                return node;
            }
        }

        /// <summary>
        /// The database file of "Data Source=file;..." or of "FullUri="file:///file?vfs=...";...".
        /// </summary>
        internal static string FileNameOf(string connectionString)
        {
            Match m = Regex.Match(connectionString, "FullUri=\"?file:///([^?\";]+)", RegexOptions.IgnoreCase);
            if (m.Success)
                return m.Groups[1].Value;
            m = Regex.Match(connectionString, "Data Source=([^;]+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : connectionString;
        }

        internal static string GetKey(string fileName)
        {
            try
            {
                return Path.GetFullPath(fileName).ToLowerInvariant();
            }
            catch (ArgumentException)
            {
                return fileName.ToLowerInvariant();
            }
        }
    }
}
