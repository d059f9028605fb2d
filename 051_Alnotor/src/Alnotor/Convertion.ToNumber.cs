using System.Globalization;

namespace Alnotor
{
    public sealed partial class Convertion
    {
        /// <summary>
        /// Converts a value to decimal: null and empty text give 0, text is read in the invariant
        /// culture.
        /// </summary>
        public static decimal ToDecimal(object value)
        {
            if (IsEmpty(value))
                return 0;
            return System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        public static double ToDouble(object value)
        {
            if (IsEmpty(value))
                return 0;
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public static int ToInt32(object value)
        {
            if (IsEmpty(value))
                return 0;
            return System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static long ToLong(object value)
        {
            if (IsEmpty(value))
                return 0;
            return System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a number written in the given base (up to 36: digits, then letters in either case).
        /// </summary>
        public static ulong ToUlong(string value, int radix)
        {
            ulong result = 0;
            foreach (char c in value)
            {
                int digit = (c >= '0' && c <= '9') ? c - '0' : char.ToUpperInvariant(c) - 'A' + 10;
                if (digit < 0 || digit >= radix)
                    throw new System.FormatException(value);
                result = checked(result * (ulong)radix + (ulong)digit);
            }
            return result;
        }

        private static bool IsEmpty(object value)
        {
            return value == null || (value is string && ((string)value).Length == 0);
        }
    }
}
