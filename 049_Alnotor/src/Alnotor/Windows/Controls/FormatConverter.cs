/*
 * Turns one or more bound values into a single string using the composite format passed as the
 * converter parameter. The single-value path wraps its value in a one-element array and reuses the
 * multi-value path, so both share the same checks and formatting.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using System.Diagnostics.Contracts;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Alnotor.Windows.Controls
{
	public sealed class FormatConverter : IValueConverter, IMultiValueConverter
	{
		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert (new object[]{ value }, targetType, parameter, culture);
		}

		public object Convert (object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			string format = parameter as string;
			// A missing, empty or non-string parameter throws rather than returning the value
			// unformatted.
			if (String.IsNullOrEmpty (format))
				throw new ArgumentException ();
			if (values == null)
				return Binding.DoNothing;
			// Formats with the current culture, not the culture argument the binding passes in.
			return String.Format (CultureInfo.CurrentCulture, format, values);
		}

		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}

		public object[] ConvertBack (object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}

}
