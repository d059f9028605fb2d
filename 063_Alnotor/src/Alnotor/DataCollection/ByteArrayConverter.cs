using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// Converts byte arrays to strings and back.
	/// </summary>
	public class ByteArrayConverter : TypeConverter
	{
		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return (typeof(string) == sourceType);
		}
		
		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null) return null;
			// Text that is not valid Base64 throws FormatException, and a value that is not a
			// string throws InvalidCastException.
			return Convert.FromBase64String((string)value);
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// This also answers true for string, and ConvertTo always produces Base64 text
			// whatever type is asked for.
			if (destinationType == typeof(byte[]) || destinationType == typeof(string)) return true;
			return false;
		}
		
		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value == null) return null;
			// The value must be a byte array; an empty array gives an empty string.
			return Convert.ToBase64String((byte[])value);
		}
	}
}
