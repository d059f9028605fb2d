/*
 * Extension methods that find a field on an Expandable by name, ignoring case, and return the
 * first match's value as a string or a caller-chosen type. A missing field or an empty or null
 * field list gives null or the type's default.
 */
using Alnotor.Warehouse;

namespace SmartsExchange
{
    /// <exclude/>
    public static class ExpandableExtension
    {
        /// <exclude/>
        internal static string GetStringField(this Expandable str, string FieldName)
        {
            var fields = str.Fields;
            if (fields == null || fields.Count == 0) return null;
            foreach (var fld in fields)
                if (string.Equals(fld.FieldName, FieldName, System.StringComparison.OrdinalIgnoreCase)) return (string)fld.Value;
            return null;
        }

        /// <exclude/>
        internal static T GetFieldValue<T>(this Expandable str, string FieldName)
        {
            var fields = str.Fields;
            if (fields == null || fields.Count == 0) return default(T);
            foreach (var fld in fields)
                if (string.Equals(fld.FieldName, FieldName, System.StringComparison.OrdinalIgnoreCase)) return (T)fld.Value;
            return default(T);
        }
    }
}
