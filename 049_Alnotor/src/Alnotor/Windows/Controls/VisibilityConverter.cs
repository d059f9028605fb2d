/*
 * Converts bool to Visibility for bindings: true gives Visible, while false and null give
 * Collapsed. Other source types, or a target other than Visibility, throw NotSupportedException.
 * Converting back returns true only for Visible, so Hidden and Collapsed both become false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Alnotor.Windows.Controls
{
	[ValueConversion(typeof(bool), typeof(System.Windows.Visibility))]
	public class VisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return System.Windows.Visibility.Collapsed;
			// Check value (bool or Visibility)
			bool boolValue = true;
			// A value that is already a Visibility is returned before the target type check, so it
			// passes through whatever the target type.
			if (value is bool)
				boolValue = (bool)value;
			else if (value is System.Windows.Visibility)
				return value;
			else
				throw new NotSupportedException("Supports only bool <-> Visibility convertion.");
			// Check target type
			if (targetType != typeof(System.Windows.Visibility))
				throw new NotSupportedException("Supports only bool <-> Visibility convertion.");
			// Return converted value
			if (boolValue)
				return System.Windows.Visibility.Visible;
			else
				return System.Windows.Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (!(value is System.Windows.Visibility)
				|| targetType != typeof(bool))
					throw new NotSupportedException("Supports only bool <-> Visibility convertion.");
			if ((Visibility)value == System.Windows.Visibility.Visible)
				return true;
			else
				return false;
		}
	}

}
