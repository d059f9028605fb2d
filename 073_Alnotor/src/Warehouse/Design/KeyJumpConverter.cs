/*
 * Shows the stored key jump value "{any}" in a property grid as a translated label and turns that
 * label back into "{any}". Other values pass through unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor.Warehouse.Design
{
	class KeyJumpConverter : TypeConverter
	{
		public KeyJumpConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(System.String);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Null, non-string and empty values go to the base converter, and so does every string
			// other than "{any}".
			if ((value == null) || !(value is System.String) || ((string)value == System.String.Empty))
				return base.ConvertTo(context, culture, value, destinationType);

			if (((value as string) == "{any}"))
				return MultiLang.TR.Translate("BLI4Lg-1990"/*Scanning any barcode*/, "Scanning any barcode");
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(System.String);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Any other input, including non-strings, is returned exactly as given.
			if ((value as string) == MultiLang.TR.Translate("BLI4Lg-1990"/*Scanning any barcode*/, "Scanning any barcode"))
				return "{any}";
			else
				return value;
		}
	}
}
