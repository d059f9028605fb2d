/*
 * A field dictionary whose name lookups ignore letter case, so "Price" and "PRICE" find the same
 * field.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.SQLite
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SQLiteFieldDict : Dictionary<string, SQLiteField>
    {
        public SQLiteFieldDict()
            : base(StringComparer.InvariantCultureIgnoreCase)
        {
        }
    }
}
