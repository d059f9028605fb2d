using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using TC = System.ComponentModel.TypeConverter;

namespace Alnotor {
	/// <summary>
	/// Color converter implementation
	/// </summary>
	public class ColorConverter : TC {
		#region construction/destruction

		/// <summary>
		/// Initializes a new instance of ColorConverter class
		/// </summary>
		public ColorConverter() {
		}
		#endregion

		#region methods

		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="sourceType">A Type that represents the type you wish to convert from.</param>
		/// <returns>Returns true if object of specified type can be converted to type of the converter.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="destinationType">A Type that represents the type you wish to convert to.</param>
		/// <returns>Returns true if type of the converter can be converted to the specified type.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given value to the type of this converter.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture">The CultureInfo to use as the current culture.</param>
		/// <param name="value">The System.Object to convert.</param>
		/// <returns>Converted value.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			if (value is string)
				return ConvertFromString(value as string);
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts string with Rgb or ColorN color representation to Color structure.
		/// </summary>
		/// <param name="value">String with color representation.</param>
		/// <returns>Constructed color.</returns>
		public Color ConvertFromString(string value) {
			// Only two shapes are accepted: a leading '#' with six hex digits (RGB) or eight
			// (ARGB), or any other text taken as a color name. Null is rejected here rather than
			// treated as empty.
			if (value == null)
				throw new ArgumentNullException("value");
			// Length counts the '#', so 7 means "#RRGGBB" and 9 means "#AARRGGBB"; anything else,
			// such as "#FFF", is rejected before parsing.
			if (value.StartsWith("#")) {
				if ((value.Length != 7) && (value.Length != 9))
					throw new ArgumentException(string.Format("Undefined color format '{0}'.", value), "value");
			} else
				return Color.FromName(value);
			byte r, g, b;
			// Drop the '#' so the remaining length is exactly 6 or 8, which selects the branch
			// below.
			value = value.Substring(1);
			if (value.Length == 6) {
				// Each pair is parsed as hex with the invariant culture, so "#FF8000" gives r=255,
				// g=128, b=0. A non-hex pair throws a FormatException.
				r = Byte.Parse(value.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				g = Byte.Parse(value.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				b = Byte.Parse(value.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				// The six-digit form always yields a fully opaque color (alpha 255).
				return Color.FromArgb(r, g, b);
			} else {
				// In the eight-digit form alpha comes first: "#80FF0000" is half-transparent red
				// (a=128, r=255).
				byte a = Byte.Parse(value.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				r = Byte.Parse(value.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				g = Byte.Parse(value.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				b = Byte.Parse(value.Substring(6, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				return Color.FromArgb(a, r, g, b);
			}
		}

		/// <summary>
		/// Converts the specified value object to the specified type.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture">The CultureInfo to use as the current culture.</param>
		/// <param name="value">The System.Object to convert.</param>
		/// <param name="destinationType">The Type to convert the value parameter to.</param>
		/// <returns>The converted type.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (value is Color)
				return ConvertToString((Color)value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Converts Color structure to Rgb or ColorN color representation.
		/// </summary>
		/// <param name="value">Color to represent.</param>
		/// <returns>String with color representation.</returns>
		public string ConvertToString(Color value) {
			// Named colors round-trip by name. Otherwise opaque colors drop the alpha pair, so the
			// output is always one of the two lengths ConvertFromString accepts.
			if (value.IsNamedColor)
				return value.Name;
			else
				if (value.A == 255)
					return '#' + value.R.ToString("X2") + value.G.ToString("X2") + value.B.ToString("X2");
				else
					return '#' + value.A.ToString("X2") + value.R.ToString("X2") + value.G.ToString("X2") + value.B.ToString("X2");
		}
		#endregion
	}
}
