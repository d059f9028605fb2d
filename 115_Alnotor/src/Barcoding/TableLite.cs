/*
 * Gives read-only SQL access to a SQLite database shipped as an embedded resource. The first query
 * calls CreateConnection, which copies the resource to a file under the temp folder and opens it
 * read-only. The connection is kept in a static field and, while reuseConnection is true, is never
 * closed, so later queries reuse it. Select returns one row as a column-to-value map; SelectAll
 * returns a map built from two columns of every row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;

using System.IO;
using System.Reflection;

namespace Alnotor.Barcoding
{
    public static class TableLite
    {
        private static SQLiteConnection sqlite_conn;

        /// <summary>
        /// Every call copies the database to the temp file again and replaces the stored
        /// connection. An Open failure is only logged, and the unopened connection is still stored
        /// and returned.
        /// </summary>
        public static SQLiteConnection CreateConnection()
        {
            object dataSource = getDatafile();

            sqlite_conn = new SQLiteConnection(String.Format("Data Source={0}; Version = 3; Read Only = True", dataSource));
            try
            {
                sqlite_conn.Open();
            }
            catch (Exception ex)
            {
                Log.Write(String.Format("aiStorage = '{0}'", dataSource), ex);
            }
            return sqlite_conn;
        }

        /// <summary>
        /// If a file with the fixed name exists it is deleted. When deletion throws, for instance
        /// because the file is still in use, numbered names are tried in turn ("aiStorage.db1",
        /// "aiStorage.db2", ...), each suffix added to the original name.
        /// </summary>
        static object getDatafile()
        {
            string tempName = System.IO.Path.Combine(Path.GetTempPath(), "COMAI", "aiStorage.db");
            bool success = false;
            string testName = tempName;
            int i = 1;

            while (!success)
            {
                try
                {
                    if (File.Exists(testName)) { File.Delete(testName); }
                    tempName = testName;
                    success = true;
                }
                catch (Exception) { testName = tempName + (i++).ToString(); }
            }

            try
            {
                var asmb = Assembly.GetExecutingAssembly();
                // Copies the resource in 16 KB blocks after creating the folder. Any failure, a
                // missing resource included, is logged and the path is still returned, so the
                // connection may then open a missing or partial file.
                using (Stream stm = asmb.GetManifestResourceStream("Alnotor.Warehouse.Com.Barcoding.aiStorage.db"))
                {
                    FileInfo finfo = new FileInfo(tempName);
                    if (finfo != null)
                    {
                        if (!finfo.Directory.Exists)
                        {
                            finfo.Directory.Create();
                        }
                    }
                    using (FileStream fs = new FileStream(tempName, FileMode.Create))
                    {
                        byte[] buf = new byte[16 * 1024];
                        int len;
                        while ((len = stm.Read(buf, 0, buf.Length)) > 0)
                        {
                            fs.Write(buf, 0, len);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(String.Format(MultiLang.TR.Translate("AmwrZQ-402", "Error writing to '{0}'"), tempName), ex);
            }

            return tempName;
        }

        internal static void ExecSQL(string SQL)
        {
            try
            {
                // The connection is set up inside the try, so EndPprocessConnection runs even when
                // that step throws; the row count ExecuteNonQuery returns is discarded.
                BeginProcessConnection();
                var command = sqlite_conn.CreateCommand();
                command.CommandText = SQL;
                var reader = command.ExecuteNonQuery();
            }
            finally
            {
                EndPprocessConnection();
            }
        }

        /// <summary>
        /// Both columns are read with GetString, so both must hold text. A repeated first-column
        /// value makes Dictionary.Add throw, and no rows give an empty map.
        /// </summary>
        public static Dictionary<string, string> SelectAll(string SQL)
        {
            var dict = new Dictionary<string, string>();

            BeginProcessConnection();
            try
            {
                SQLiteDataReader reader;
                var command = sqlite_conn.CreateCommand();
                command.CommandText = SQL;

                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    dict.Add(reader.GetString(0), reader.GetString(reader.FieldCount - 2));
                }
                return dict;
            }
            finally
            {
                EndPprocessConnection();
            }
        }

        public static Dictionary<string, object> Select(string SQL)
        {
            return Select(SQL, null);
        }

        /// <summary>
        /// Binds parameters by name, then copies every column of every row into the map by column
        /// name. Each row overwrites the one before, so with several matches the last row's values
        /// remain. No match gives an empty map, which SqliteProvider tests with Count.
        /// </summary>
        public static Dictionary<string, object> Select(string SQL, IDictionary<string, object> parameters)
        {
            var dict = new Dictionary<string, object>();

            BeginProcessConnection();
            try
            {
                SQLiteDataReader reader;
                var command = sqlite_conn.CreateCommand();
                command.CommandText = SQL;
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                }

                reader = command.ExecuteReader();

                var fieldCount = reader.FieldCount;

                while (reader.Read())
                {
                    for (int i = 0; i < fieldCount; i++)
                    {
                        dict[reader.GetName(i)] = reader.GetValue(i);
                    }
                }
                return dict;
            }
            finally
            {
                EndPprocessConnection();
            }
        }



        /// <summary>
        /// With this true, EndPprocessConnection never closes anything and the first connection
        /// serves every query. If it were false, each query would close the connection, and the
        /// next one would copy the database and reconnect.
        /// </summary>
        static bool reuseConnection = true;
        private static void BeginProcessConnection()
        {
            BeginProcessConnection(false);
        }

        /// <summary>
        /// forceReopen closes, disposes and clears the stored connection so a fresh one is made.
        /// Without it, a connection is created only when none is stored.
        /// </summary>
        private static void BeginProcessConnection(bool forceReopen)
        {
            if (forceReopen && sqlite_conn != null)
            {
                sqlite_conn.Close();
                sqlite_conn.Dispose();
                sqlite_conn = null;
            }
            if (sqlite_conn == null) CreateConnection();
        }

        private static void EndPprocessConnection()
        {
            if (!reuseConnection)
            {
                sqlite_conn.Close();
                sqlite_conn = null;
            }
        }
    }
}
