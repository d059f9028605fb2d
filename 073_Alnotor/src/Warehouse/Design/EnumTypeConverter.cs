using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The property grid's converter of the model's enum properties (named by string in their
	/// [TypeConverter] attributes): readable names as StringEnumConverter gives them.
	/// </summary>
	public class EnumTypeConverter : StringEnumConverter
	{
		public EnumTypeConverter(Type type) : base(type)
		{
		}

		/// <summary>
		/// The readable name of an enum value, or null where it has none.
		/// </summary>
		public static string GetName(Type enumType, object value)
		{
			return EnumValuesHelper.Instance.GetLocalaziedName(enumType, Enum.GetName(enumType, value));
		}
	}
}
