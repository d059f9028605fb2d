using System;
using System.Globalization;

namespace Alnotor
{
    public sealed partial class Convertion
    {
        /// <summary>
        /// Reads a date and time written in the invariant culture; empty text gives DateTime.MinValue.
        /// </summary>
        public static DateTime ToDateTime(string value)
        {
            if (string.IsNullOrEmpty(value))
                return DateTime.MinValue;
            return DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The member of the enum type named by the text, any letter case (a number is read as the value).
        /// </summary>
        public static object ConvertEnumFromString(string value, Type enumType)
        {
            return System.Enum.Parse(enumType, value, true);
        }
    }
}
