/*
 * Converts System.Drawing fonts to and from a semicolon-separated text form such as "Arial; bold;
 * 12pt", with the family name first, then style keywords and a size. ConvertFrom and ConvertTo
 * route strings and Font values to ConvertFromString and ConvertToString. Anything else goes to
 * the base converter, which reports no conversion or throws InvalidCastException. Sizes are
 * written and read with the invariant culture, so the text reads back the same across locales.
 */
namespace Alnotor.DataCollection
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Text;
	using System.Drawing;

    public class FontConverter : TypeConverter
	{
		public FontConverter()
		{
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return ConvertFromString(value as string);

			return base.ConvertFrom(context, culture, value);
		}

		public Font ConvertFromString(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			string[] fragments = value.Split(';');

			for (int i = 0; i < fragments.Length; i++)
				fragments[i] = fragments[i].Trim();

			if (fragments.Length == 0)
				throw new ArgumentException(string.Format("Undefined font format '{0}'.", value), "value");

			string name = fragments[0];

			// A bare family name gives a 9pt regular font, the same defaults the loop below starts
			// from.
			if (fragments.Length == 1)
				return new Font(name, 9, FontStyle.Regular);

			float size = 9;
			FontStyle style = FontStyle.Regular;

			// Each later fragment sets a style flag or the size; style keywords match
			// case-insensitively, while the "pt" suffix is case-sensitive. For example, "Arial;
			// Bold; 10.5pt" gives Arial 10.5 bold. Any other fragment throws, including an empty
			// one left by a trailing ';'.
			for (int i = 1; i < fragments.Length; i++)
			{
				string fragment = fragments[i];

				if (fragment.ToLower() == "bold")
					style |= FontStyle.Bold;
				else if (fragment.ToLower() == "italic")
					style |= FontStyle.Italic;
				else if (fragment.ToLower() == "strikeout")
					style |= FontStyle.Strikeout;
				else if (fragment.ToLower() == "underline")
					style |= FontStyle.Underline;
				else if (fragment.EndsWith("pt"))
					size = float.Parse(fragment.Substring(0, fragment.Length - 2), CultureInfo.InvariantCulture);
				else if (fragment.EndsWith(" pt"))
					size = float.Parse(fragment.Substring(0, fragment.Length - 3), CultureInfo.InvariantCulture);
				else
					throw new ArgumentException(string.Format("Undefined font parameter '{0}'.", fragment), "value");
			}

			return new Font(name, size, style);
		}

		/// <summary>
		/// The string form is returned whenever value is a Font, whatever destinationType asks for.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is Font)
				return ConvertToString((Font)value);

			return base.ConvertTo(context, culture, value, destinationType);
		}

		public string ConvertToString(Font value)
		{
			StringBuilder result = new StringBuilder(value.Name);
			
			// OR-ing a flag into Style leaves it unchanged only when that flag is already set, so
			// each test checks one style bit.
			if ((value.Style | FontStyle.Bold) == value.Style)
				result.Append("; bold");
			
			if ((value.Style | FontStyle.Italic) == value.Style)
				result.Append("; italic");

			if ((value.Style | FontStyle.Strikeout) == value.Style)
				result.Append("; strikeout");

			if ((value.Style | FontStyle.Underline) == value.Style)
				result.Append("; underline");

			// Size is always appended, so the output has at least two fragments and
			// ConvertFromString reads it back to the same font.
			result.Append("; ");
			result.Append(value.Size.ToString(CultureInfo.InvariantCulture));
			result.Append("pt");

			return result.ToString();
		}
	}
}
