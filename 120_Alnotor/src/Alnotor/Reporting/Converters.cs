/*
 * Turns a WPF FontFamily into a display name and back. The first converter prefers the en-us
 * family name, falls back to the first listed name, and returns "(none)" when the family has no
 * names. The second reuses it as a filter: families whose name starts with "WP " or contains
 * Webdings or Wingdings become Arial, and so does any value that yields no name. Every other value
 * passes through unchanged in both directions.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Alnotor.Reporting
{
  public class FontFamilyToFontFamilyNameConverter : IValueConverter
  {
    /// <summary>
    /// Shared key for the en-us entry of FamilyNames, built once for all conversions.
    /// </summary>
    static XmlLanguage enLanguage = XmlLanguage.GetLanguage("en-us");

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if ((value is FontFamily) == false)
        return null;
      FontFamily fontFamily = (FontFamily)value;

      if (fontFamily.FamilyNames == null)
        return null;

      string fontFamilyName;
      if (fontFamily.FamilyNames.TryGetValue(enLanguage, out fontFamilyName))
        return fontFamilyName;

      if (fontFamily.FamilyNames.Count > 0)
        return fontFamily.FamilyNames.Values.First();

      return "(none)";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return new FontFamily(value as string);
    }
  }

  public class FontFamilyToReadableFontFamilyConverter : IValueConverter
  {
    static FontFamilyToFontFamilyNameConverter converter = new FontFamilyToFontFamilyNameConverter();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      string fontFamilyName = converter.Convert(value, targetType, parameter, culture) as string;
      // A null name covers both a non-FontFamily input and a family whose FamilyNames is null, so
      // those also render as Arial.
      if (fontFamilyName == null ||
        fontFamilyName.StartsWith("WP ") ||
        fontFamilyName.Contains("Webdings") ||
        fontFamilyName.Contains("Wingdings"))
        return new FontFamily("Arial");

      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value;
    }
  }
}
