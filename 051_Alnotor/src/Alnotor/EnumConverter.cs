using System;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;

namespace Alnotor {
	/// <summary>
	/// Enumeration converter implementation
	/// </summary>
	public class EnumConverter : TypeConverter {
		private Type enumType;

		/// <summary>
		/// Initializes a new instance of EnumConverter class with specified enumeration type
		/// </summary>
		public EnumConverter(Type enumType) {
			this.enumType = enumType;
		}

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
		/// Converts string representation of an object to an enumerable value
		/// </summary>
		/// <param name="value">String to convert from</param>
		/// <returns>Enumerable object representation</returns>
		public object ConvertFromString(string value) {
			try {
				// A '|' marks a combined flag value, "A|B". Each name is parsed alone and the
				// values are OR-ed as ulong, so "A|B" with A=1 and B=4 gives 5.
				if (value.IndexOf("|") == -1)
					return Enum.Parse(enumType, value);
				string[] strings = value.Split('|');
				ulong i = 0;
				// Names are not trimmed, so "A | B" fails to parse.
				foreach (string s in strings)
					i |= Convert.ToUInt64(Enum.Parse(enumType, s));
				return Enum.ToObject(enumType, i);
			} catch {
				if (value == null) {
					if (Enum.IsDefined(enumType, 0))
						return Enum.ToObject(enumType, 0);
					else
						throw new ArgumentNullException("value", string.Format("Enumeration {{{0}}} do not have default value to convert from null.", enumType.FullName));
				} else
					throw new ArgumentNullException("value", string.Format("Value '{0}' is not defined in {{{1}}} enumeration.", value, enumType.FullName));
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
			if (value is Enum)
				return ConvertToString(value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Converts enumerable value to string
		/// </summary>
		/// <param name="value">Enumerable value</param>
		/// <returns>String representation of an enumerable value</returns>
		public string ConvertToString(object value) {
			// Enum.ToString writes combined flags as "A, B", not with '|'.
			return value.ToString();
		}
	}
}
