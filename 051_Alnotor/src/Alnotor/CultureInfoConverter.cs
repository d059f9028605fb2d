/*
 * Converts between CultureInfo and its culture name string for the component-model type conversion
 * system. String is the only type handled directly, and every other type is passed to the
 * TypeConverter base. An empty or null string and the invariant culture map to each other, so a
 * round trip keeps the culture.
 */
namespace Alnotor
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public class CultureInfoConverter : TypeConverter
    {
        public CultureInfoConverter()
        {
        }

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
                return ConvertFromString(value as string);
            else
                return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Null or empty input gives CultureInfo.InvariantCulture. Any other text, such as "en-US",
        /// goes to the CultureInfo constructor, which throws for names it does not know.
        /// </summary>
        public CultureInfo ConvertFromString(string value)
        {
            if (value == null || value.Length == 0)
                return CultureInfo.InvariantCulture;
            else
                return new CultureInfo(value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is CultureInfo)
                return ConvertToString((CultureInfo)value);
            else
                return base.ConvertTo(context, culture, value, destinationType);
        }

        public string ConvertToString(CultureInfo value)
        {
            return value.Name;
        }
    }
}
