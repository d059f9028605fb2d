using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Written from its callers (the converters in CommonBooleanTypeConvertes.cs set yes and no): a boolean shown
	/// as one of two words, in a closed list.
	/// </summary>
	public class CommonBooleanTypeConverter : BooleanConverter
	{
		protected string yes = "Yes";
		protected string no = "No";

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is bool)
				return (bool)value ? yes : no;
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				if ((string)value == yes) return true;
				if ((string)value == no) return false;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
