/*
 * A bare exception type with no message, identified only by its type.
 */
using System;

namespace Alnotor.Warehouse.SQLite
{
    public class SQLiteUnsupportedComplexQuery : Exception
    {
        public SQLiteUnsupportedComplexQuery()
            : base()
        {
        }
    }
}
