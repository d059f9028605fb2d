/*
 * Sorts document lines in place by a list of field names, each optionally ending in " asc" or "
 * desc". Every line's sort values are read once up front and stored in a table keyed by line. A
 * value comes from a public or non-public property when the first line's type has one, and
 * otherwise through the active session template or IExpandable. The comparator then reads those
 * arrays and applies one ascending or descending comparer per field, the first difference
 * deciding.
 */
using Alnotor.DataCollection;
using System;
using System.Collections;
using System.Reflection;

namespace Alnotor.Warehouse.Compact
{
    internal static class DocumentLinesSorter
    {
        private const string ASCENDING_SUFFIX = " asc";
        private const string DESCENDING_SUFFIX = " desc";

        public static void Sort(ArrayList lines, StringCollection sortyBy)
        {
            Sort(lines, sortyBy, 0, lines.Count);
        }

        public static void Sort(ArrayList lines, StringCollection sortyBy, int from, int count)
        {
            var comparers = PrepareComparers(sortyBy);
            var fieldNames = PrepareFieldNames(sortyBy);
            // Field names and comparers come from the same sortBy list, so index i in a line's
            // value array always pairs with comparer i.
            IComparer comparer = new PrecalculatedValueComparator(PrepareValues(lines, fieldNames), comparers);
            // Values are precomputed for every line, so any range given by from and count can be
            // sorted.
            lines.Sort(from, count, comparer);
        }

        /// <summary>
        /// Разбирает набор имен полей, приводит в один вариант написания и без указаний "asc"/"desc"
        /// </summary>
        private static string[] PrepareFieldNames(StringCollection sortBy)
        {
            if (sortBy == null || sortBy.Count == 0)
            {
                return new String[0];
            }

            var fieldNames = new string[sortBy.Count];
            for (int i = 0; i < sortBy.Count; i++)
            {
                // Example: " Price DESC " trims to "Price DESC" and becomes "Price". The suffix
                // must follow a space, and its case does not matter.
                var fieldName = sortBy[i].Trim();
                if (fieldName.EndsWith(ASCENDING_SUFFIX, StringComparison.OrdinalIgnoreCase))
                {
                    fieldName = fieldName.Substring(0, fieldName.Length - ASCENDING_SUFFIX.Length).Trim();
                }
                else if (fieldName.EndsWith(DESCENDING_SUFFIX, StringComparison.OrdinalIgnoreCase))
                {
                    fieldName = fieldName.Substring(0, fieldName.Length - DESCENDING_SUFFIX.Length).Trim();
                }
                fieldNames[i] = fieldName;
            }

            return fieldNames;
        }

        private static Hashtable PrepareValues(ArrayList lines, string[] fieldNames)
        {
            if (lines == null || lines.Count == 0)
            {
                return new Hashtable();
            }

            // Properties are looked up on the first line's type, so every line is expected to be
            // of that type.
            Type type = lines[0].GetType();
            if (type == null)
            {
                type = typeof(DocumentItem);
            }

            var bindingFlags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public
                                     | BindingFlags.NonPublic | BindingFlags.IgnoreCase;

            Hashtable values = new Hashtable();
            foreach (var line in lines)
            {
                object[] docLineValues = new object[fieldNames.Length];
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    var field = type.GetProperty(fieldNames[i], bindingFlags);
                    if (field != null)
                    {
                        docLineValues[i] = field.GetValue(line, null);
                    }
                    else
                    {
                        docLineValues[i] = GetSessionFieldValue(line, fieldNames[i]);
                    }
                }
                // Lines that are equal by Equals share one table entry, so the last one's values
                // are used for all of them.
                values[line] = docLineValues;
            }
            return values;
        }

        private static object GetSessionFieldValue(object line, string fieldName)
        {
            if (ActionSession.ActiveSession != null)
            {
                // The line is stored in the session under "TempComVal" and the field is read as
                // the template "{TempComVal.<field>}"; the entry is left in the session
                // afterwards.
                ActionSession.ActiveSession["TempComVal"] = line;
                return ActionSession.ActiveSession.FindTemplateValue(@"{TempComVal." + fieldName + @"}", true);
            }

            // Without an active session the line must implement IExpandable, otherwise the cast
            // throws.
            return ((IExpandable)line).GetField(fieldName);
        }

        #region Nested classes

        private class PrecalculatedValueComparator : IComparer
        {
            private readonly Hashtable _precalculatedValues;
            private readonly IComparer[] _comparers;

            public PrecalculatedValueComparator(Hashtable precalculatedValues, IComparer[] comparers)
            {
                if (precalculatedValues == null)
                {
                    throw new ArgumentNullException("precalculatedValues");
                }

                _precalculatedValues = precalculatedValues;

                if (comparers == null)
                {
                    throw new ArgumentNullException("comparers");
                }

                _comparers = comparers;
            }

            public int Compare(object docLine1, object docLine2)
            {
                // Both lines must have been passed through PrepareValues; with no sort fields the
                // loop does not run and every pair compares equal.
                var values1 = _precalculatedValues[docLine1] as object[];
                var values2 = _precalculatedValues[docLine2] as object[];
                int result = 0;
                for (int i = 0; i < values1.Length; i++)
                {
                    var value1 = values1[i] ?? null;
                    var value2 = values2[i] ?? null;

                    result = _comparers[i].Compare(value1, value2);
                    if (result != 0)
                    {
                        break;
                    }
                }
                return result;
            }
        }

        #endregion


        private static IComparer[] PrepareComparers(StringCollection sortBy)
        {
            if (sortBy == null || sortBy.Count == 0)
            {
                return new IComparer[0];
            }

            var comparers = new IComparer[sortBy.Count];
            for (int i = 0; i < sortBy.Count; i++)
            {
                Ordering order = Ordering.Ascending;
                // Only a " desc" suffix switches to descending; no suffix or " asc" keeps
                // ascending.
                if (sortBy[i].Trim().EndsWith(DESCENDING_SUFFIX, StringComparison.OrdinalIgnoreCase))
                {
                    order = Ordering.Descending;
                }
                comparers[i] = new FieldValueComparer(order);
            }

            return comparers;
        }

        private enum Ordering
        {
            /// <summary>
            /// The enum values are used as multipliers for the comparison result.
            /// </summary>
            Ascending = 1,

            Descending = -1
        }

        private class FieldValueComparer : IComparer
        {
            private readonly int _ascendingFactor;

            public FieldValueComparer(Ordering order)
            {
                _ascendingFactor = (int)order;
            }

            public int Compare(object value1, object value2)
            {
                // Example: DocumentQuery.Compare returning 1 becomes -1 for a descending field,
                // reversing its order.
                return DocumentQuery.Compare(value1, value2) * _ascendingFactor;
            }
        }
    }
}
