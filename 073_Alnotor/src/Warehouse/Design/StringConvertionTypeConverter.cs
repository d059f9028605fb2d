/*
 * Binds StringEnumConverter to StringConvertionType; the constructor's type argument is not used.
 */
using System;

namespace Alnotor.Warehouse.Design
{
	internal class StringConvertionTypeConverter : StringEnumConverter
	{
		public StringConvertionTypeConverter(Type type) : base(typeof(StringConvertionType))
		{
		}
	}
}
