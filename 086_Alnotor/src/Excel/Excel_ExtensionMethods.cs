/*
 * Attaches arbitrary key/value properties to IRangeColumn objects through a static side table
 * keyed by the column object itself, so a value is found only when that column, or one equal to
 * it, is passed back. Nothing in this class removes entries.
 */
using System.Collections.Generic;
using NativeExcel;

namespace Alnotor.Excel
{
    public static class Excel_ExtensionMethods
    {
        #region Column Properties

        private static Dictionary<IRangeColumn, Dictionary<object, object>> excelPropsTable
                           = new Dictionary<IRangeColumn, Dictionary<object, object>>();

        /// <summary>
        /// Creates the column's inner dictionary on first use and overwrites an existing value for
        /// the same key.
        /// </summary>
        public static void SetProperty(this IRangeColumn col, object prop, object value)
        {
            Dictionary<object, object> d;
            if (excelPropsTable.ContainsKey(col))
            {
                d = excelPropsTable[col];
                if (d.ContainsKey(prop))
                    d[prop] = value;
                else
                    d.Add(prop, value);
            }
            else
            {
                d = new Dictionary<object, object>();
                d.Add(prop, value);
                excelPropsTable.Add(col, d);
            }
        }

        /// <summary>
        /// Returns null for an unknown column or key, so a stored null cannot be told from a
        /// missing one.
        /// </summary>
        public static object GetProperty(this IRangeColumn col, object prop)
        {
            if (excelPropsTable.ContainsKey(col))
            {
                Dictionary<object, object> d = excelPropsTable[col];
                if (d.ContainsKey(prop))
                    return d[prop];
                else
                    return null;
            }
            else
                return null;
        }
        #endregion
    }
}
