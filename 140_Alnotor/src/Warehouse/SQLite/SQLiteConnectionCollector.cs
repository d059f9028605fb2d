using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Макет доступа к коллекции открытых файлов баз данных SQLite
    /// </summary>
    [ComVisible(false)]
    public class SQLiteConnectionCollector
    {
        private const string READONLY_CONNECTION_PARAM_STR = "Read Only=True;";

        private static SqliteConnection CreateConnection(string fileName, SQLiteFile.OpenType openType)
        {
            // A path with one leading backslash gets a second one, so "\data\a.db" becomes
            // "\\data\a.db". Paths that already start with "\\", and all other paths, pass through
            // unchanged.
            if (fileName.StartsWith(@"\"))
            {
                if (!fileName.StartsWith(@"\\"))
                {
                    fileName = @"\" + fileName;
                }
            }

            // A read-only example result is "Data Source=a.db;Version=3;Read Only=True;".
            string connStr = string.Format("Data Source={0};Version=3;", fileName);
            if(openType==SQLiteFile.OpenType.Open_Readonly)
            {
                connStr += READONLY_CONNECTION_PARAM_STR;
            }

            return new SqliteConnection(connStr);
        }

        /// <summary>
        /// Проверка, открыта ли база только для чтения.
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public static bool IsReadOnlyConnection(SqliteConnection conn)
        {
            // This is a plain substring match on the exact text that CreateConnection appends, so
            // any other spelling of the read-only option is not recognized.
            return conn.ConnectionString.IndexOf(READONLY_CONNECTION_PARAM_STR) >= 0;
        }

        /// <summary>
        /// Открыть соединение к файлу БД SQLite по пути fileName
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static SqliteConnection GetConnection(string fileName, SQLiteFile.OpenType openType)
        {
            // Opens with a null password.
            return GetConnection(fileName, openType, null);
        }

        /// <summary>
        /// Открыть соединение к файлу БД SQLite по пути fileName
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static SqliteConnection GetConnection(string fileName, SQLiteFile.OpenType openType, string strPassword)
        {
            SqliteConnection conn = CreateConnection(fileName, openType);

            conn.Open();
            return conn;
        }

        // Информация о том, какие файлы БД сейчас открыты

        class ConnectionNode
        {
            private SqliteConnection _connection;
            private int _refCount;
            
            public SqliteConnection Connection
            {
                get { return _connection; }
                set { _connection = value; }
            }

            public int RefCount
            {
                get { return _refCount; }
                set { _refCount = value; }
            }
        }

        /// <summary>
        /// Keys compare case-insensitively under the current culture, so "A.db" and "a.db" share
        /// one node. Every access to this map goes through _lockFiles.
        /// </summary>
        static Dictionary<string, ConnectionNode> _files = new Dictionary<string, ConnectionNode>(StringComparer.CurrentCultureIgnoreCase);
        static object _lockFiles = new object();

        /// <summary>
        /// Освободить соединение к файлу
        /// </summary>
        /// <param name="filename"></param>
        public static void ReleaseConnection(string filename)
        {
            lock (_lockFiles)
            {
                ConnectionNode node = null;
                // A file name that is not in the collection is ignored.
                if (_files.TryGetValue(filename, out node))
                {
                    node.RefCount--;

                    // The connection is closed only when the count drops to exactly zero, and the
                    // node is removed right after.
                    if (node.RefCount == 0)
                    {
                        // Соединение освобождается последний раз (база может остаться открытой еще в других компонентах).
                        // Нужно закрыть соединение и выкинуть файл из коллекции.
                        node.Connection.Close();
                        _files.Remove(filename);
                    }
                }
            }
        }

        /// <summary>
        /// Освободить все соединения к всем базам (при закрытии программы)
        /// </summary>
        public static void ReleaseConnections()
        {
            lock (_lockFiles)
            {
                foreach (ConnectionNode node in _files.Values)
                    node.Connection.Close();

                // The map is cleared after the loop rather than inside it, so the enumeration of
                // Values stays valid. Every connection is closed whatever its RefCount.
                _files.Clear();
            }
        }
    }
}
