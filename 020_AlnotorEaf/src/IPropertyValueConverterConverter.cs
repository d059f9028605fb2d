/*
 * Lets TypeDescriptor-based code turn a string into an IPropertyValueConverter instance and back:
 * a type name becomes a new instance of that type, and an instance becomes its type's full name.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Alnotor.Eaf {
    public class IPropertyValueConverterConverter : TypeConverter {

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string)
                return ConvertFromString(value as string);
            return base.ConvertFrom(context, culture, value);
        }

        public IPropertyValueConverter ConvertFromString(string value) {
            // Looks only in the assembly holding ServerData: first the name as given, then
            // prefixed with the Alnotor.Eaf namespace, so short names work.
            Type type = typeof(ServerData).Assembly.GetType(value);
            if (type == null)
                type = typeof(ServerData).Assembly.GetType("Alnotor.Eaf." + value);
            // An unknown name ends here with an ArgumentException whose message is the literal
            // text "value".
            if (type == null)
                throw new ArgumentException("value");
            // The type needs a public parameterless constructor, and a type that does not
            // implement IPropertyValueConverter fails on the cast with InvalidCastException.
            return (IPropertyValueConverter)Activator.CreateInstance(type);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (value is IPropertyValueConverter)
                return ConvertToString((IPropertyValueConverter)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public string ConvertToString(IPropertyValueConverter value) {
            // The full name round-trips: ConvertFromString finds it on the first lookup when the
            // type lives in the ServerData assembly, e.g. "Alnotor.Eaf.UidToEntityConverter".
            return value.GetType().FullName;
        }
    }
}
