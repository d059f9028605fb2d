// Stand-in for Android.Database.Sqlite and ContentValues of Mono.Android (Xamarin/.NET for Android): an app's
// SQLite database, here a file under the program folder's `databases` (Context.GetDatabasePath) opened with Mono's
// Mono.Data.Sqlite; the cursor holds the rows the query read.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;

namespace Android.Content
{
    public class ContentValues : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void Put(string key, string value) { Values[key] = value; }
        public void Put(string key, int value) { Values[key] = value; }
        public void Put(string key, long value) { Values[key] = value; }
    }
}

namespace Android.Database.Sqlite
{
    public interface ISQLiteDatabaseCursorFactory : Android.Runtime.IJavaObject
    {
    }

    public class SQLiteDatabase : Java.Lang.Object
    {
        readonly SqliteConnection connection;

        internal SQLiteDatabase(string path)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
        }

        public bool IsOpen => connection.State == ConnectionState.Open;

        public void Close() => connection.Close();

        public void ExecSQL(string sql) => Command(sql, null).ExecuteNonQuery();

        public long InsertOrThrow(string table, string nullColumnHack, Android.Content.ContentValues values)
        {
            var keys = values.Values.Keys.ToList();
            Command($"insert into {table} ({string.Join(",", keys)}) values ({string.Join(",", keys.Select((k, i) => "@v" + i))})", keys.Select(k => values.Values[k])).ExecuteNonQuery();
            return (long)Command("select last_insert_rowid()", null).ExecuteScalar();
        }

        public int Update(string table, Android.Content.ContentValues values, string whereClause, string[] whereArgs)
        {
            var keys = values.Values.Keys.ToList();
            var sql = $"update {table} set {string.Join(",", keys.Select((k, i) => k + "=@v" + i))}" + (whereClause == null ? "" : " where " + Numbered(whereClause, keys.Count));
            return Command(sql, keys.Select(k => values.Values[k]).Concat(whereArgs ?? new string[0])).ExecuteNonQuery();
        }

        public ICursor Query(bool distinct, string table, string[] columns, string selection, string[] selectionArgs, string groupBy, string having, string orderBy, string limit)
        {
            var sql = $"select {(distinct ? "distinct " : "")}{(columns == null ? "*" : string.Join(",", columns))} from {table}" +
                (selection == null ? "" : " where " + Numbered(selection, 0)) + (groupBy == null ? "" : " group by " + groupBy) +
                (having == null ? "" : " having " + having) + (orderBy == null ? "" : " order by " + orderBy) + (limit == null ? "" : " limit " + limit);
            var rows = new DataTable();
            using (var reader = Command(sql, selectionArgs).ExecuteReader())
                rows.Load(reader);
            return new Cursor(rows);
        }

        // "?" placeholders become @v<n>, numbered after the values set before them.
        static string Numbered(string clause, int first)
        {
            var parts = clause.Split('?');
            return string.Concat(parts.Select((p, i) => i == 0 ? p : "@v" + (first + i - 1) + p));
        }

        SqliteCommand Command(string sql, IEnumerable<object> args)
        {
            var command = new SqliteCommand(sql, connection);
            int n = 0;
            foreach (var arg in args ?? Enumerable.Empty<object>())
                command.Parameters.AddWithValue("@v" + n++, arg);
            return command;
        }

        sealed class Cursor : Java.Lang.Object, ICursor
        {
            readonly DataTable rows;
            int position = -1;

            public Cursor(DataTable rows) { this.rows = rows; }

            public bool MoveToFirst() => (position = 0) < rows.Rows.Count;
            public int GetColumnIndex(string columnName) => rows.Columns.IndexOf(columnName);
            public string GetString(int columnIndex) => rows.Rows[position][columnIndex] is DBNull ? null : Convert.ToString(rows.Rows[position][columnIndex]);
            public int GetInt(int columnIndex) => Convert.ToInt32(rows.Rows[position][columnIndex]);
        }
    }
}
