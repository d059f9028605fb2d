// The SQLiteFieldType extensions, moved here from SQLiteFieldDict.cs: the model (Alnotor.Warehouse.Com)
// compiles them with 055's SQLiteFieldDict (SQLiteFieldDict.cs keeps 140's copy of that).
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.SQLite
{
    /// <summary>
    /// Mapping keys to type names and types is in Enum extension class for convenience.
    /// </summary>
    [ComVisible(false)]
    public static class Extensions
    {
        /// <summary>
        /// Return a field type name by it's enum value
        /// </summary>
        public static string TypeName(this SQLiteFieldType fType)
        {
            switch(fType)
            {
                case SQLiteFieldType.TEXT: return "TEXT";
                case SQLiteFieldType.INTEGER: return "INTEGER";
                case SQLiteFieldType.REAL: return "REAL";
                case SQLiteFieldType.BLOB: return "BLOB";
                // DECIMAL is declared with fixed precision 10 and scale 5 for every field.
                case SQLiteFieldType.DECIMAL: return "DECIMAL(10, 5)";
            }
            // Any enum value not listed gives "UNKNOWN", which goes into the SQL text unchanged.
            return "UNKNOWN";
        }

        /// <summary>
        /// Return a System.Data.DbType by value in enum
        /// </summary>
        public static DbType DBType(this SQLiteFieldType fType)
        {
            switch (fType)
            {
                case SQLiteFieldType.TEXT: return DbType.String;
                case SQLiteFieldType.INTEGER: return DbType.Int64;
                case SQLiteFieldType.REAL: return DbType.Double;
                case SQLiteFieldType.BLOB: return DbType.Binary;
                case SQLiteFieldType.DECIMAL: return DbType.Decimal;
            }
            // probably an error
            return DbType.Binary;
        }
    }
}
