/*
 * Pairs a table field with a sort direction for ordering. The string constructor parses the
 * direction by enum name, ignoring case, and keeps ASC when the text is null, empty or matches no
 * member, so an invalid direction never throws.
 */
using System;

namespace Alnotor.Warehouse.SQLite
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SQLiteFieldIndex
    {
        public SQLiteFieldIndex(SQLiteField field, SQLiteOrderDirection direction)
        {
            Field = field;
            Direction = direction;
        }

        public SQLiteFieldIndex(SQLiteField field, string direction)
        {
            Field = field;
            SQLiteOrderDirection result = SQLiteOrderDirection.ASC;
            if (!string.IsNullOrEmpty(direction))
            {
                try
                {
                    result = (SQLiteOrderDirection)Enum.Parse(typeof(SQLiteOrderDirection), direction, true);
                }
                catch { }
            }

            Direction = result;
        }

        public SQLiteField Field { get; private set; }
        public SQLiteOrderDirection Direction { get; private set; }

    }
}
