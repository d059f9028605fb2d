using System;

using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Globalization;

namespace Alnotor
{
    /// <summary>
    /// An easy to use Font converter class that allows
    /// to serialize and deserialize font values between
    /// XML and objects.
    /// </summary>
    public class FontConverter : TypeConverter
    {
        /// <summary>
        /// Creates a new instance of the <b>FontConverter</b> class.
        /// </summary>
        public FontConverter()
        {
        }

        /// <summary>
        /// Determines if we can perform conversion from some type to font.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="sourceType">Source type, we request ability to convert from.</param>
        /// <returns>Whether we can convert from this type to font.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // We need to be able to convert from a string
            if (sourceType == typeof(string)) return true;

            // Or perform standard conversion
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Determines if we can perform conversion from font to some type.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="destinationType">Destination type, we need to convert to.</param>
        /// <returns>Whether we can convert from this type to some other type.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // We need to be able to convert to a string
            if (destinationType == typeof(string)) return true;

            // Or do a standard type conversion
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Performs conversion from some arbitrary object to font object.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="culture">Culture to use.</param>
        /// <param name="value">Value to convert.</param>
        /// <returns>Converted font instance.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string) return ConvertFromString(value as string);
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts a string value into font object.
        /// </summary>
        /// <param name="value">Font value encoded as some sort of string.</param>
        /// <returns></returns>
        public Font ConvertFromString(string value)
        {
            if (value == null) throw new ArgumentNullException("value");

            // Split always returns at least one element, so parts[0] exists and an empty input
            // yields a font named by an empty string. Each part is trimmed, so "Arial ; bold" and
            // "Arial;bold" parse alike.
            string[] parts = value.Split(';');
            for (int i = 0; i < parts.Length; i++) parts[i] = parts[i].Trim();

            if (parts.Length == 0) throw new ArgumentException(string.Format("Undefined font format '{0}'.", value), "value");

            string fontName = parts[0];
            // A bare name gets the same defaults as the loop below starts with: 9 points, regular
            // style.
            if (parts.Length == 1) return new Font(fontName, 9.0F, FontStyle.Regular);

            float size = 9.0F;
            FontStyle style = FontStyle.Regular;

            for (int i = 1; i < parts.Length; i++)
            {
                string v = parts[i];

                // Style keywords match in any case and combine as flags, so "bold; italic" gives
                // Bold|Italic. A repeated keyword has no further effect.
                if (v.ToLower() == "bold") style |= FontStyle.Bold;
                else if (v.ToLower() == "italic") style |= FontStyle.Italic;
                else if (v.ToLower() == "strikeout") style |= FontStyle.Strikeout;
                else if (v.ToLower() == "underline") style |= FontStyle.Underline;
                else if (v.EndsWith("pt")) size = float.Parse(v.Substring(0, v.Length - 2), CultureInfo.InvariantCulture);
                else if (v.EndsWith(" pt")) size = float.Parse(v.Substring(0, v.Length - 3), CultureInfo.InvariantCulture);
                else throw new ArgumentException(string.Format("Undefined font parameter '{0}'.", v), "value");
            }

            // For example, "Arial; bold; 12pt" gives Arial, 12 points, bold.
            return new Font(fontName, size, style, GraphicsUnit.Point);
        }

        /// <summary>
        /// Performs conversion from font to some arbitrary type.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="culture">Culture to use.</param>
        /// <param name="value">Value to convert.</param>
        /// <param name="destinationType">Type to convert into.</param>
        /// <returns>Converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only Font values are handled here, whatever destinationType is. Anything else goes
            // to the base converter.
            if (value is Font) return ConvertToString((Font)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Converts a value to its string representation.
        /// </summary>
        /// <param name="value">Value to convert into string.</param>
        /// <returns></returns>
        public string ConvertToString(Font value)
        {
            // The output uses the format ConvertFromString reads, for example "Arial; bold; 12pt".
            StringBuilder result = new StringBuilder(value.Name);

            // A flag is set exactly when OR-ing it in leaves Style unchanged.
            if ((value.Style | FontStyle.Bold) == value.Style) result.Append("; bold");
            if ((value.Style | FontStyle.Italic) == value.Style) result.Append("; italic");
            if ((value.Style | FontStyle.Strikeout) == value.Style) result.Append("; strikeout");
            if ((value.Style | FontStyle.Underline) == value.Style) result.Append("; underline");

            result.Append("; ");
            // SizeInPoints is written, so fonts created in other units are still emitted as
            // points.
            result.Append(value.SizeInPoints.ToString(CultureInfo.InvariantCulture));
            result.Append("pt");

            return result.ToString();
        }
    }
}
