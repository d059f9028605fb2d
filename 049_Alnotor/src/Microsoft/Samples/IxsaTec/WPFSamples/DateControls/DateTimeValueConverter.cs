using System;
using System.Globalization;
using System.Windows.Data;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    /// <summary>
    /// Преобразует дату в строку и обратно, используя формат даты
    /// заданного языкового стандарта.
    /// </summary>
    public sealed class DateTimeValueConverter : IValueConverter
    {
        /// <summary>
        /// Преобразует дату и время в строку по краткому шаблону даты
        /// заданного языкового стандарта.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            DateTimeFormatInfo info = culture.DateTimeFormat;
            
            if (info == null)
            {
                throw new ArgumentNullException("culture.DateTimeFormat");
            }

            // A null or non-DateTime value yields an empty string rather than an exception, so an
            // unset date shows blank.
            if (value != null && value is DateTime) 
            {
                // Only the date part is written, so the time of day is lost on a round trip
                // through ConvertBack.
                return ((DateTime)value).ToString(info.ShortDatePattern, info);
            }

            return string.Empty;
        }

        /// <summary>
        /// Преобразует строку обратно в DateTime, используя формат
        /// заданного языкового стандарта.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }
            
            // Any non-string value, including null, converts back to null.
            if (value != null && value is string)
            {
                // Text that does not parse under the culture throws FormatException.
                return System.DateTime.Parse((string)value, culture.DateTimeFormat);
            }

            return null;
        }
    }
}
