using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Alnotor.Warehouse.SQLite
{
	/// <summary>
	/// The interface for Sorting fields and their directions.
	/// </summary>
	[ComVisible(false)]
	public class SQLiteFieldIndex
	{
		/// <summary>
		/// Expects the actual SQLiteField object and sort direction ("ASC" or "DESC")
		/// </summary>
		public SQLiteFieldIndex(SQLiteField field, SQLiteOrderDirection direction)
		{
			Field = field;
			Direction = direction;
		}

		/// <summary>
        /// Expects the actual SQLiteField object and sort direction ("ASC" or "DESC")
		/// </summary>
		public SQLiteFieldIndex(SQLiteField field, string direction)
		{
			Field = field;
		    SQLiteOrderDirection d = SQLiteOrderDirection.ASC;
            // Null or empty text falls back to ASC.
            if (!String.IsNullOrEmpty(direction))
            {
                try
                {
                    // Matching ignores case, so "desc" and "DESC" both parse.
                    d = (SQLiteOrderDirection) Enum.Parse(typeof (SQLiteOrderDirection), direction, true);
                }
                catch
                {
                }
            }
			// Text that does not parse is swallowed and leaves ASC.
			Direction = d;
		}

		public SQLiteField Field { get; private set; }

		public SQLiteOrderDirection Direction { get; private set; }
	}
}
