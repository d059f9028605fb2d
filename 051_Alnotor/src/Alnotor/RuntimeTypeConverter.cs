using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor
{
	/// <summary>
	/// Converts System.Type values to and from their names, as the main Alnotor.Xml type provider
	/// names them.
	/// </summary>
	public class RuntimeTypeConverter : TypeConverter
	{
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
				return Alnotor.Xml.TypeProvider.MainProvider.GetType((string)value);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is Type)
				return Alnotor.Xml.TypeProvider.MainProvider.GetTypeName((Type)value);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
