using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor
{
	/// <summary>
	///  Represents version as TypeConverter.
	/// </summary>
	public class VersionConverter : TypeConverter
	{
		/// <summary>
		///  Initializes new instance of Alnotor.VersionConverter.
		/// </summary>
		public VersionConverter()
			: base()
		{
		}

		/// <summary>
		///  Returns whether this converter can convert an object of the given type to the type of this converter.
		/// </summary>
		/// <param name="context"> An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="sourceType"> A Type that represents the type you want to convert from.</param>
		/// <returns> true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type
		/// </summary>
		/// <param name="context"> An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="destinationType"> A Type that represents the type you want to convert to.</param>
		/// <returns> true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context"> An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture"> The CultureInfo to use as the current culture.</param>
		/// <param name="value"> The Object to convert. </param>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return ConvertFromString((string)value);
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given string value to type of System.Version.
		/// </summary>
		/// <param name="value"> The string value to convert. </param>
		/// <returns> New instance of System.Version. </returns>
		public System.Version ConvertFromString(string value)
		{
			// The literal text "null" maps to a null Version; other text must be in a format
			// System.Version accepts or an exception is thrown.
			if (value == "null")
				return null;
			return new System.Version(value);
		}

		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture">The CultureInfo to use as the current culture.</param>
		/// <param name="value">The Object to convert. </param>
		/// <param name="destinationType">The Type to convert the value parameter to.</param>
		/// <returns> An Object that represents the converted value. </returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only Version values are handled here, so the result is always the Version's text
			// whatever destinationType asks for; other values go to the base converter.
			if (value is System.Version)
				return ConvertToString((System.Version)value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Converts the given Version to string.
		/// </summary>
		/// <param name="value"> The Version to convert.</param>
		/// <returns> New string that represents the Version.</returns>
		public string ConvertToString(System.Version value)
		{
			// Throws on null; the text reads back through ConvertFromString to an equal Version.
			return value.ToString();
		}
	}
}
