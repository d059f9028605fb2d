/*
 * Formats a bound value with the composite format given as parameter, in the binding's culture.
 * When no string format is given, it falls back to ToString.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MivaVia.FormattingAndDataBinding
{
	[ValueConversion(typeof(object), typeof(string))]
	public class FormattingConverter : IValueConverter
	{

		public object Convert(object value, 
      Type targetType, object parameter, CultureInfo culture)
		{
			string format = parameter as string;
			if(format != null)
				return string.Format(culture, format, value);
			else
				return value.ToString();
		}

		public object ConvertBack(object value, 
      Type targetType, object parameter, CultureInfo culture)
		{
			// Converting back always yields null.
			return null;
		}

	}
}
