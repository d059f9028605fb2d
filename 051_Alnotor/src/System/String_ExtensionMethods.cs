using System;
using System.Collections;
using System.Linq;
using System.Text;

namespace System
{
    /// <summary>
    ///     Provides extension methods that operate on <see cref="String">String</see>
    /// </summary>
    public static class String_ExtensionMethods
    {
        /// <summary>
        ///     Determines whether a specified string is empty or null
        /// </summary>
        /// <param name="value">A string to test</param>
        /// <returns><b>true</b> if the <i>value</i> parameter is empty or null; otherwise, <b>false</b></returns>
        public static bool IsEmptyOrNull(this String value)
        {
            // Whitespace counts as content here; only null or zero length returns true.
            if (value == null) return true; if (value.Length == 0) return true;

            return false;
        }

        /// <summary>
        ///     Throws an exception if a specified string is empty or null
        /// </summary>
        /// <param name="value">A string to test</param>
        /// <param name="parameterName">The name of parameter to include within a new exception thrown</param>
        public static void AssertEmptyOrNull(this String value, String parameterName)
        {
            if (value == null) throw new ArgumentNullException(parameterName);
            if (value.Length == 0) throw new ArgumentException("Value cannot be empty.", parameterName);
        }

        /// <summary>
        ///     Throws an exception if a specified string is empty or null
        /// </summary>
        /// <param name="value">A string to test</param>
        public static void AssertEmptyOrNull(this String value)
        {
            AssertEmptyOrNull(value, "value");
        }

        /// <summary>
        ///     Determines whether a specified string is empty, null, or whitespace
        /// </summary>
        /// <param name="value">A string to test</param>
        /// <returns><b>true</b> if the <i>value</i> parameter is empty, null,
        ///     or consists only of whitespace; otherwise, <b>false</b></returns>
        public static bool IsWhitespaceOrNull(this String value)
        {
            if (value == null) return true; if (value.Length == 0) return true;

            foreach (Char cur in value)
                if (!Char.IsWhiteSpace(cur)) return false;

            return true;
        }

        /// <summary>
        ///     Throws an exception if a specified string is empty, null, or whitespace
        /// </summary>
        /// <param name="value">A string to test</param>
        /// <param name="parameterName">The name of parameter to include within a new exception thrown</param>
        public static void AssertWhitespaceOrNull(this String value, String parameterName)
        {
            if (value == null) throw new ArgumentNullException(parameterName);
            if (value.Length == 0) throw new ArgumentException("Value cannot be empty.", parameterName);

            foreach (Char cur in value)
                if (!Char.IsWhiteSpace(cur)) return;

            throw new ArgumentException("Value cannot be of whitespaces only.", parameterName);
        }

        /// <summary>
        ///     Throws an exception if a specified string is empty, null, or whitespace
        /// </summary>
        /// <param name="value">A string to test</param>
        public static void AssertWhitespaceOrNull(this String value)
        {
            AssertWhitespaceOrNull(value, "value");
        }

        /// <summary>
        ///     Determines whether a specified string contains any non-whitespace characters
        /// </summary>
        /// <param name="str">A string to test</param>
        /// <returns><b>true</b> if the <i>str</i> parameter contains at least one non-whitespace character;
        /// otherwise, <b>false</b></returns>
        public static bool IsText(this String str)
        {
            if (str == null) return false; if (str.Length == 0) return false;

            foreach (Char cur in str)
                if (!Char.IsWhiteSpace(cur)) return true;

            return false;
        }

        /// <summary>
        /// The params array is cast so the call binds to the IEnumerable overload instead of
        /// recursing into itself.
        /// </summary>
        public static string Join(string separator, params object[] objects) {
            return Join(separator, (IEnumerable)objects);
        }

        /// <summary>
        ///     Concatenates the string representations of the elements of a collection,
        ///     separated by the specified separator.
        /// </summary>
        /// <param name="separator">The separator placed between each object.</param>
        /// <param name="collection">The objects whose members to combine.</param>
        /// <returns>A string containing the string representations 
        ///     of the objects, separated by the specified separator.</returns>
        public static string Join(string separator, IEnumerable collection) {
            // A separator is appended after every item and the trailing one is removed afterwards;
            // for items 1, 2 and ", " this gives "1, 2". An empty collection yields an empty
            // string.
            StringBuilder result = new StringBuilder();
            foreach (object o in collection)
                result.Append(o.SafeToString()).Append(separator);
            if (result.Length > 0)
                result.Length -= separator.Length;
            return result.ToString();
        }
    }
}
