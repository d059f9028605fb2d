/*
 * Shows an exception's full type name, not its message, and an empty string for any other value;
 * ConvertBack always yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Alnotor.Reporting
{
  public class ExceptionMessageConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is Exception)
        return (value as Exception).GetType().FullName;
      else
        return String.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
