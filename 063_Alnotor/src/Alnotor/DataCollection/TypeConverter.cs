/*
 * Serves as the base for the library's converters: it derives from the framework TypeConverter but
 * declares its own virtual CanConvert and Convert methods. These return false or throw
 * InvalidCastException until a subclass overrides them. The one-argument helpers pass a null
 * context and the invariant culture. Because these methods hide the framework ones rather than
 * override them, calls made through a System.ComponentModel.TypeConverter reference reach the
 * framework versions.
 */
namespace Alnotor.DataCollection
{
	using System;
	using System.ComponentModel;
	using System.Globalization;

	public abstract class TypeConverter : System.ComponentModel.TypeConverter, ITypeDescriptorContext
	{
		public TypeConverter()
		{
		}

		public bool CanConvertFrom(Type sourceType)
		{
			return CanConvertFrom(null, sourceType);
		}

		public virtual bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return false;
		}

		public bool CanConvertTo(Type destinationType)
		{
			return CanConvertTo(null, destinationType);
		}

		public virtual bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return false;
		}

		public object ConvertFrom(object value)
		{
			return ConvertFrom(null, CultureInfo.InvariantCulture, value);
		}

		public virtual object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			throw new InvalidCastException("Cannot convert.");
		}

		public object ConvertTo(object value, Type destinationType)
		{
			return ConvertTo(null, CultureInfo.InvariantCulture, value, destinationType);
		}

		public virtual object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			throw new InvalidCastException("Cannot convert.");
		}
	}
}
