/*
 * Registers two scalar functions on a single SQLite connection so SQL run on it can call
 * CreateAlnotorGUID and ToSQLiteLowerCase. Registration is per connection, so it must run on each
 * new connection before such SQL executes.
 */
using Alnotor.Warehouse.SQLite;
using Microsoft.Data.Sqlite;
using System;

namespace Alnotor.Warehouse.Compact.SQLite
{
    public static class SQLiteFunctions
    {
        public static void RegisterCustomFunctions(SqliteConnection connection)
        {
            // Non-deterministic because every call returns a new random GUID string, so SQLite
            // must not reuse a result.
            connection.CreateFunction("CreateAlnotorGUID", (Func<string>)CreateAlnotorGuidMethod,
                isDeterministic: false);

            connection.CreateFunction("ToSQLiteLowerCase", (Func<string, object>)NetValueToSqLiteLowerCase,
                isDeterministic: false);
        }

        private static string CreateAlnotorGuidMethod()
        {
            return Guid.NewGuid().ToString();
        }

        private static object NetValueToSqLiteLowerCase(string input)
        {
            return SQLiteField.NetValueToSQLiteLowerCase(input);
        }
    }
}
