using System.Globalization;

namespace Alnotor
{
    public sealed partial class Convertion
    {
        /// <summary>
        /// Converts a value to bool: null and empty text give false, text must be "True" or
        /// "False" (any case), numbers give true when not zero.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            if (value == null)
                return false;
            if (value is bool)
                return (bool)value;

            string text = value as string;
            if (text != null)
                return text.Length != 0 && bool.Parse(text);

            return System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }
    }
}
