/*
 * WPF value converter that negates a boolean in both directions, so ConvertBack does the same as
 * Convert after System.Convert.ToBoolean coerces the input.
 */
using System.Windows.Data;
using System;

namespace Alnotor.Windows.Controls
{
	[ValueConversion(typeof(bool), typeof(bool))]
	public sealed class BooleanInvertedConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !System.Convert.ToBoolean(value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !System.Convert.ToBoolean(value);
		}
		
	}
}
