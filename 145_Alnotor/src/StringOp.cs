namespace Alnotor
{
    using System;

    /// <summary>
    /// Provides methods for performing operations on strings.
    /// </summary>
    public sealed partial class StringOp
    {
        private StringOp() 
        {
        }

        /// <summary>
        /// Determines whether the specified string is <c>null</c> or is empty string.
        /// </summary>
        /// <param name="value">
        /// The string to check.
        /// </param>
        /// <returns>
        /// <c>true</c> is the specified string is <c>null</c> or is empty string; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEmptyOrNull(string value)
        {
            if (value == null)
            {
                return true;
            }

            if (value.Length == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Asserts the string is not <c>null</c> and is not empty.
        /// </summary>
        /// <param name="value">
        /// The string to check.
        /// </param>
        /// <param name="parameterName">
        /// The name of the parameter corresponding to the specified string.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// if the specified string is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// if the specified string is empty string.
        /// </exception>
        public static void AssertEmptyOrNull(string value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }

            // Checked after null, so callers can tell a missing value (ArgumentNullException) from
            // an empty one (ArgumentException).
            if (value.Length == 0)
            {
                throw new ArgumentException("Value cannot be empty.", parameterName);
            }
        }

        /// <summary>
        /// Asserts the string is not <c>null</c> and is not empty.
        /// </summary>
        /// <param name="value">
        /// The string to check.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// if the specified string is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// if the specified string is empty string.
        /// </exception>
        public static void AssertEmptyOrNull(string value)
        {
            // Reports the parameter as "value", so exception messages name this method's argument
            // rather than the caller's.
            AssertEmptyOrNull(value, "value");
        }

        /// <summary>
        /// Determines whether the specified string is <c>null</c> or contains only whitespaces.
        /// </summary>
        /// <param name="value">
        /// The string to check.
        /// </param>
        /// <returns>
        /// <c>true</c> is the specified string is <c>null</c> or contains only whitespaces; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWhitespaceOrNull(string value)
        {
            if (value == null)
            {
                return true;
            }

            if (value.Length == 0)
            {
                return true;
            }

            foreach (char  ch in value)
            {
                // Char.IsWhiteSpace covers tabs, line breaks and Unicode spaces as well as the
                // ordinary space.
                if (!Char.IsWhiteSpace(ch))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Asserts the string is not <c>null</c>, is not empty and does not contain whitespaces only.
        /// </summary>
        /// <param name="value">
        /// The string to check.
        /// </param>
        /// <param name="parameterName">
        /// The name of the parameter corresponding to the specified string.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// if the specified string is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// if the specified string is empty string or contains only whitespaces.
        /// </exception>
        public static void AssertWhitespaceOrNull(string value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }

            if (value.Length == 0)
            {
                throw new ArgumentException("Value cannot be empty.", parameterName);
            }

            foreach (char ch in value)
            {
                if (!Char.IsWhiteSpace(ch))
                {
                    // One non-whitespace character is enough for the value to pass.
                    return;
                }
            }

            // Reached only when every character was whitespace, such as "\t \n".
            throw new ArgumentException("Value cannot be of whitespaces only.", parameterName);
        }

        /// <summary>
        /// Asserts the string is not <c>null</c>, is not empty and does not contain whitespaces only.
        /// </summary>
        /// <param name="value">
        /// The string to check.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// if the specified string is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// if the specified string is empty string or contains only whitespaces.
        /// </exception>
        public static void AssertWhitespaceOrNull(string value)
        {
            // Uses "value" as the parameter name in any exception thrown.
            AssertWhitespaceOrNull(value, "value");
        }
    }
}
