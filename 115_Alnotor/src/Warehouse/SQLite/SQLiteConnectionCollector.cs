/*
 * Caches one SQLiteConnection per file name in a static dictionary shared by the whole process,
 * with every access under one lock. GetConnection creates and stores a connection the first time a
 * file is asked for and returns the same object after that. ReleaseConnection closes and removes
 * one entry, and ReleaseConnections disposes and removes all of them. Connections are built here
 * but not opened.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Хранит подключения к базам данных SQLite. Реализует кэширование.
    /// </summary>
    [ComVisible(false)]
    public class SQLiteConnectionCollector
    {
        /// <summary>
        /// Keys are compared ignoring case under the current culture, so "Data.db" and "data.db"
        /// share one connection.
        /// </summary>
        static Dictionary<string, SQLiteConnection> _files = new Dictionary<string, SQLiteConnection>(System.StringComparer.CurrentCultureIgnoreCase);
        static object _lockFiles = new object();

        static SQLiteConnection CreateConnection(string fileName)
        {
            // The file name is inserted into the connection string as given, and Version=3 selects
            // the SQLite 3 file format.
            var connectionString = string.Format("Data Source={0};Version=3;", fileName);
            var result = new SQLiteConnection(connectionString);
            return result;
        }

        /// <summary>
        /// Returns the cached connection for the specified file or creates and caches a new one.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public static SQLiteConnection GetConnection(string fileName)
        {
            lock (_lockFiles)
            {
                SQLiteConnection result = null;
                if (_files.TryGetValue(fileName, out result))
                    return result;

                result = CreateConnection(fileName);
                // The lookup and the Add happen under the same lock, so two threads cannot both
                // add the same key.
                _files.Add(fileName, result);
                return result;
            }
        }

        public static bool HasConnection(string filename)
        {
            lock (_lockFiles)
            {
                return _files.ContainsKey(filename);
            }
        }

        public static void ReleaseConnection(string filename)
        {
            lock (_lockFiles)
            {
                SQLiteConnection result = null;
                if (_files.TryGetValue(filename, out result))
                {
                    // The connection is closed before its entry is removed, so a later
                    // GetConnection for this file builds a new one.
                    result.Close();
                    _files.Remove(filename);
                }
            }
        }

        /// <summary>
        /// Закрывает все подключения к файлам
        /// </summary>
        public static void ReleaseConnections()
        {
            lock (_lockFiles)
            {
                foreach (var conn in _files.Values)
                {
                    conn.Dispose();
                }
                _files.Clear();
            }
        }

    }
}
