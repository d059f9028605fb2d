using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor.Excel
{
    /// <summary>Reads and writes a field's aliases as one "|"-separated string (Parse and ToString).</summary>
    public class FileImportFormatFieldAliasesCollectionConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return FileImportFormatFieldAliasesCollection.Parse((string)value);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is FileImportFormatFieldAliasesCollection)
                return value.ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
