/*
 * Type converters that turn property values into display text and back for a property grid. Enums
 * are shown by their DescriptionAttribute text. Int and float values, QR sizes and PDF417 column
 * counts show zero as the translated "auto" text. Barcode sizes are shown as entries of the size
 * lists held by DataMatrixSizeEditor and QRCodeSizeEditor, so the order of those lists must match
 * the stored values. Each converter converts only to string.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;

namespace Alnotor.GlyphDesigner.LabelDesign
{
	internal class EnumDescriptionConverter : System.ComponentModel.EnumConverter
	{
		Type enumType;

		public EnumDescriptionConverter(Type type) : base(type)
		{
			enumType = type;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// Looks up the member's field by name so its DescriptionAttribute can be read; a
			// member without one falls back to ToString.
			FieldInfo fi = enumType.GetField(Enum.GetName(enumType, value));
			DescriptionAttribute dna = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

			if (dna != null)
				return dna.Description;
			else
				return value.ToString();
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string) || srcType == EnumType;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The first field whose Description equals the text wins; if none matches, the text is
			// parsed as a member name, and Enum.Parse throws for an unknown name.
			foreach (FieldInfo fi in enumType.GetFields())
			{
				DescriptionAttribute dna = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

				if ((dna != null) && ((string)value == dna.Description))
					return Enum.Parse(enumType, fi.Name);
			}

			return Enum.Parse(enumType, (string)value);
		}
	}

	internal class AutoIntConverter : TypeConverter
	{
		public AutoIntConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
            // Only a boxed int zero counts as auto: 0 shows as the translated "auto", and 7 shows
            // as "7".
            if (0.Equals(value))
                return MultiLang.TR.Translate("BNgjLg-134", "auto");

            return value.ToString();
        }

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string) || srcType == typeof(int);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// The auto text maps back to 0; other text is parsed, and parse failures are swallowed
			// and also give 0, so "abc" stores the same as "auto".
			if (MultiLang.TR.Translate("BNgjLg-134", "auto").Equals(value))
				return 0;

			string s = (value as string);

            try
			{
				return int.Parse(s);
			}
			catch
			{
			}

			return 0;
		}
	}

	internal class AutoFloatConverter : TypeConverter
	{
		public AutoFloatConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
            // Only a boxed float zero shows as auto; a boxed double 0 would show as "0".
            if (0f.Equals(value))
                return MultiLang.TR.Translate("BNgjLg-134", "auto");

            return value.ToString();
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string) || srcType == typeof(int);
        }

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (MultiLang.TR.Translate("BNgjLg-134", "auto").Equals(value))
				return (0f);

			string s = (value as string);

			try
			{
				// float.Parse reads the text in the current culture, not the culture passed in;
				// unparsable text gives 0.
				return float.Parse(s);
			}
			catch
			{
			}

            return (0f);
		}
	}

	internal class DataMatrixSizeConverter : TypeConverter
	{
		public DataMatrixSizeConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// The stored size is used directly as an index, so value 2 shows DmSizes[2].
			int temp = (int) value;

			return DataMatrixSizeEditor.DmSizes[temp];
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = (value as string);

			// Empty text means Auto; text not found in DmSizes falls back to index 0, and a found
			// entry's index becomes the enum value.
			if (string.IsNullOrEmpty(s))
				return ZintNet.DataMatrixSize.Auto;

			int pos = DataMatrixSizeEditor.DmSizes.IndexOf(s);
			if (pos < 0)
				pos = 0;

			return (ZintNet.DataMatrixSize)pos;
		}
	}

	internal class QRCodeSizeConverter : TypeConverter
	{
		public QRCodeSizeConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			int temp = (int)value;

            // Zero means auto, so the list is offset by one: value 1 shows qrSizes[0] and value 3
            // shows qrSizes[2].
            if (temp == 0)
                return MultiLang.TR.Translate("BNgjLg-134", "auto");

            return QRCodeSizeEditor.qrSizes[temp-1];
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = (value as string);

            if (string.IsNullOrEmpty(s) || s == MultiLang.TR.Translate("BNgjLg-134", "auto"))
                return 0;

			// Reverses the offset: qrSizes[0] gives 1, and text not in the list gives -1 + 1 = 0,
			// the same as auto.
			int pos = QRCodeSizeEditor.qrSizes.IndexOf(s) + 1;

            if (pos < 0)
                pos = 0;

            return pos;
		}
	}

	internal class PDF417ColumnsConverter : TypeConverter
	{
		public PDF417ColumnsConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
            int temp = (int)value;

            // Zero shows as auto; any other count shows as its number, so 12 shows as "12".
            if (temp == 0)
                return MultiLang.TR.Translate("BNgjLg-134", "auto");

            return temp.ToString();
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = (value as string);

            // Other text is parsed as a number, and non-numeric text throws from int.Parse instead
            // of falling back to 0.
            if (s == MultiLang.TR.Translate("BNgjLg-134", "auto")) //{ Auto }
				return 0;

            return int.Parse(s);
		}
	}
}
