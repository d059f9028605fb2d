/*
 * Static helpers that compare two values with null handled and that turn loosely typed values into
 * double or bool. For strings they accept a comma as the decimal mark and "1"/"0" or
 * "True"/"False" as flags, and they hand every other type to System.Convert. The private
 * constructor blocks instances.
 */
using System;
using System.Globalization;

namespace Alnotor.Warehouse
{
    #region QuickConvert

    public sealed class QuickConvert
    {
        private QuickConvert() { }

        /// <summary>
        /// Two nulls are equal; when only obj1 is null, the answer comes from obj2.Equals(null).
        /// </summary>
        public static bool Equals(object obj1, object obj2)
        {
            if (obj1 == null && obj2 == null)
                return true;
            if (obj1 == null)
                return obj2.Equals(obj1);
            return obj1.Equals(obj2);
        }

        public static double ToDouble(object value)
        {
            return ToDouble(value, "");
        }

        /// <summary>
        /// Преобразование в число; в строке запятая считается разделителем дробной части.
        /// </summary>
        public static double ToDouble(object value, string valueName)
        {
            if (value is String)
            {
                string s = value as string;
                // Commas become dots before an invariant-culture parse, so "3,5" and "3.5" both
                // give 3.5, and a comma cannot act as a thousands separator.
                s = s.Replace(",", ".");

                return System.Convert.ToDouble(s, CultureInfo.InvariantCulture);
            }
            else
                return System.Convert.ToDouble(value);
        }

        public static bool ToBoolean(object value, string valueName)
        {
            if (value is String)
            {
                string s = value as string;
                // "1" and "true" in any letter case give true; empty, "0" and "false" give false;
                // any other text, such as "yes", throws with valueName in the message.
                if (s == "1" || String.Compare(s, "True", true) == 0)
                    return true;
                if (s == null || s.Length == 0 || s == "0" || String.Compare(s, "False", true) == 0)
                    return false;

                throw new Exception("Cannot convert " + valueName + "= " + s + " to boolean.");
            }
            else
                return System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }
    }

    #endregion
}
