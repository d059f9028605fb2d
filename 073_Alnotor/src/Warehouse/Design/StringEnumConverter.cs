using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Written from its callers (the converters of 073 and the [TypeConverter] names of the model): shows an enum's
	/// values under their readable names (EnumValuesHelper, "Type.Value" entries) and reads them back.
	/// </summary>
	public class StringEnumConverter : EnumConverter
	{
		private readonly Type enumType;

		public StringEnumConverter(Type type) : base(type)
		{
			enumType = type;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value.GetType() == enumType)
				return EnumValuesHelper.Instance.GetEnumName(enumType, value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
			{
				foreach (string name in Enum.GetNames(enumType))
					if (EnumValuesHelper.Instance.GetLocalaziedName(enumType, name) == text)
						return Enum.Parse(enumType, name);
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
