using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Alnotor
{
    public sealed partial class Convertion
    {
        /// <summary>
        /// A value typed in an editor, read as the type with the editor's format (a date in its date format, such as
        /// "dd.MM.yyyy"; a number with either decimal separator); an empty text is null. regexFormat is the callers'
        /// cache of the format's pattern, which this reading needs none of. A date or number that does not fit throws
        /// FormatException with the message translate gives. Written from its callers, the handheld client's inplace
        /// editors and masked text box.
        /// </summary>
        public static object ConvertWithFormat(string value, TypeCode type, string format, Func<string, string> translate, ref Regex regexFormat)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            if (type == TypeCode.DateTime)
            {
                DateTime date;
                if (string.IsNullOrEmpty(format) ? DateTime.TryParse(value, out date)
                    : DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    return date;
            }
            else if (type >= TypeCode.SByte && type <= TypeCode.Decimal)
            {
                decimal number;
                if (decimal.TryParse(value.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                    return System.Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
            }
            else
                return type == TypeCode.Empty || type == TypeCode.Object || type == TypeCode.String
                    ? value : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            string message = "The value does not match the format";
            throw new FormatException(translate == null ? message : translate(message));
        }
    }
}
