using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.SQLite
{




    /// <summary>
    /// A dictionary of all fields of a table. SQLiteField objects contain field name mapped to enumerated data types and other info.
    /// </summary>
    [ComVisible(false)]
	public class SQLiteFieldDict : Dictionary<string, SQLiteField>
	{
		/// <summary>
		/// A constructor that creates a field name invariably case insensitive dictionary
		/// </summary>
        public SQLiteFieldDict() : base(System.StringComparer.InvariantCultureIgnoreCase)
		{
		}
	}
}
