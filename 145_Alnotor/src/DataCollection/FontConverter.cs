using System;
using System.Globalization;
using System.Text;
using System.ComponentModel;
using System.Drawing;

namespace Alnotor.DataCollection {

    /// <summary>
    /// Provides the common convert logic.
    /// </summary>
    public class FontConverter : TypeConverter {

        ///<summary>
        /// Can Convert From
        ///</summary>
        ///<param name="context"></param>
        ///<param name="sourceType"></param>
        ///<returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        ///<summary>
        /// Can Convert To
        ///</summary>
        ///<param name="context"></param>
        ///<param name="destinationType"></param>
        ///<returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(string)) {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        ///<summary>
        /// Convert From
        ///</summary>
        ///<param name="context"></param>
        ///<param name="culture"></param>
        ///<param name="value"></param>
        ///<returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string) {
                return ConvertFromString((string)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the specified string to <c>Font</c> object.
        /// </summary>
        /// <param name="value">String that needs to be converted.</param>
        /// <returns>The <c>converted value</c>.
        /// </returns>
        public Font ConvertFromString(string value) {
            // A null value is rejected here; any other string yields a font or an
            // ArgumentException.
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            // Format is "name; part; part"; parts may come in any order and each is trimmed, so
            // "Arial ; bold ; 12pt" parses.
            string[] items = value.Split(';');
            for (int i = 0; i < items.Length; i++) {
                items[i] = items[i].Trim();
            }
            // String.Split always returns at least one element, so this branch never runs; an
            // empty string reaches Font with an empty name.
            if (items.Length == 0) {
                throw new ArgumentException(string.Format("Undefined font format '{0}'.", value), "value");
            }
            string name = items[0];
            if (items.Length == 1) {
                // With no parts after the name, the default is 9 points, regular.
                return new Font(name, 9f, FontStyle.Regular);
            }
            float size = 9;
            FontStyle style = FontStyle.Regular;
            for (int i = 1; i < items.Length; i++) {
                string item = items[i];
                // Empty parts are skipped, so a trailing ";" or a doubled ";;" is allowed.
                if (string.IsNullOrEmpty(item)) {
                    continue;
                }
                // Style keywords are matched case-insensitively and OR-ed together, so repeating
                // one has no extra effect.
                if (item.ToLower() == "bold") {
                    style |= FontStyle.Bold;
                }
                else if (item.ToLower() == "italic") {
                    style |= FontStyle.Italic;
                }
                else if (item.ToLower() == "strikeout") {
                    style |= FontStyle.Strikeout;
                }
                else if (item.ToLower() == "underline") {
                    style |= FontStyle.Underline;
                }
                else if (item.EndsWith("pt")) {
                    // The invariant culture fixes "." as the decimal separator, matching
                    // ConvertToString.
                    size = float.Parse(item.Substring(0, item.Length - 2), CultureInfo.InvariantCulture);
                }
                else if (item.EndsWith(" pt")) {
                    size = float.Parse(item.Substring(0, item.Length - 3), CultureInfo.InvariantCulture);
                }
                else {
                    // Any unknown part, including a size without "pt", fails the whole string.
                    throw new ArgumentException(string.Format("Undefined font parameter '{0}'.", item), "value");
                }
            }
            return new Font(name, size, style, GraphicsUnit.Point);
        }
        /// <summary>
        /// Converts a object of <c>Type</c> Font to another <c>Type</c> (presumably string)
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">An optional CultureInfo.</param>
        /// <param name="value">The Font object to convert.</param>
        /// <param name="destinationType">The <c>Type</c> to convert the <c>Font</c> to.</param>
        /// <returns><c>Returns a Converted Type.</c></returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (value is Font) {
                return ConvertToString((Font)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Converts the specified <c>Font</c> object to its equivalent string representation. 
        /// Formats: XXX; italic; bold; ...
        /// </summary>
        /// <param name="value">An System.Drawing.Font to convert.</param>
        /// <returns>The string representation of the value of this instance.</returns>			
        public string ConvertToString(Font value) {
            StringBuilder sb = new StringBuilder(value.Name);
            // OR-ing in a flag leaves the style unchanged only when that flag is already set.
            if ((value.Style | FontStyle.Bold) == value.Style) {
                sb.Append("; bold");
            }
            if ((value.Style | FontStyle.Italic) == value.Style) {
                sb.Append("; italic");
            }
            if ((value.Style | FontStyle.Strikeout) == value.Style) {
                sb.Append("; strikeout");
            }
            if ((value.Style | FontStyle.Underline) == value.Style) {
                sb.Append("; underline");
            }
            // Size is always written last in points with the invariant culture, e.g. "Arial; bold;
            // 12pt", so the output parses back through ConvertFromString.
            sb.Append("; ");
            sb.Append(value.SizeInPoints.ToString(CultureInfo.InvariantCulture));
            sb.Append("pt");
            return sb.ToString();
        }
    }

}
