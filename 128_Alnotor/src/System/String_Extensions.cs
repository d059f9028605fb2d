/*
 * Extension methods for string lists and strings: a case-insensitive list lookup, substring tests,
 * case-insensitive equality and invariant lowercasing.
 */
using System;
using System.Collections.Generic;

namespace System
{
    public static class String_Extensions
    {
        public static bool ContainsCaseInsensitive(this IList<string> list, string item)
        {
            var count = list.Count;
            // A null item matches only a null entry in the list.
            if (item == null)
            {
                for (var i = 0; i < count; i++)
                {
                    if (list[i] == null)
                        return true;
                }
                return false;
            }

            // The ordinal comparison ignores case without culture rules, so "FILE" matches "file".
            var comparer = StringComparer.OrdinalIgnoreCase;
            for (var i = 0; i < count; i++)
            {
                if (comparer.Equals(list[i], item))
                    return true;
            }
            return false;
        }

        public static bool Contains(this string str, string substr)
        {
            // This IndexOf overload compares using the current culture; an empty substr is found
            // at 0, so the result is true.
            return str.IndexOf(substr, 0) >= 0;
        }

        public static bool Contains(this string str, string substr, StringComparison comparisonType)
        {
            return str.IndexOf(substr, comparisonType) >= 0;
        }

        public static bool EqualsIgnoreCase(this string str, string other)
        {
            return string.Equals(str, other, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Where string already has an instance ToLowerInvariant, the compiler calls that method
        /// instead of this extension.
        /// </summary>
        public static string ToLowerInvariant(this string str)
        {
            return str.ToLower(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
