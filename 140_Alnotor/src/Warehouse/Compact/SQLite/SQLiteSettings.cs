using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse.Compact.SQLite
{
    public static class SQLiteSettings
    {
        public static void TurnOffJournalMode(SQLiteCustomConnection connection)
        {
            using var sqlCommand = connection.CreateCommand();
            // With the journal off, SQLite keeps no rollback journal, so an interrupted write
            // cannot be rolled back.
            sqlCommand.CommandText = "PRAGMA journal_mode=OFF;";
            sqlCommand.ExecuteNonQuery();
        }

        public static void SetThreadingModeFullySafe(SQLiteCustomConnection connection)
        {
            using var sqlCommand = connection.CreateCommand();
            sqlCommand.CommandText = $"PRAGMA threading_mode = serialized;";
            sqlCommand.ExecuteNonQuery();
        }

        public static void TurnOffSynchronousWritingOnDisk(SQLiteCustomConnection connection)
        {
            using var sqlCommand = connection.CreateCommand();
            // SQLite then hands writes to the OS without waiting for them to reach disk, so recent
            // writes can be lost on power failure.
            sqlCommand.CommandText = "PRAGMA synchronous = OFF;";
            sqlCommand.ExecuteNonQuery();
        }
    }
}
