/*
 * Converts FieldTypeCode values to and from strings and System.TypeCode, extending the base enum
 * converter with TypeCode support. String input is parsed by the base converter, except for the
 * legacy name "int32". TypeCode conversion uses a pair of switch tables that mirror each other, so
 * Picture and SByte stand in for one another both ways.
 */
#region Using Directives

using System;
using System.ComponentModel;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using System.Globalization;


#endregion

namespace Alnotor.Platform.Metadata
{
    public class FieldTypeCodeConverter: Alnotor.DataCollection.EnumConverter
    {
        public FieldTypeCodeConverter()
            : base(typeof(FieldTypeCode))
        {
        }

        /// <summary>
        /// Adds TypeCode as an accepted source type; all other types are left to the base
        /// converter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {

            if (sourceType == typeof(TypeCode))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Adds TypeCode as an accepted target type, which is what ConvertTo below handles.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(TypeCode))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is String)
            {
                // Lowering the string makes "Int32", "INT32" and "int32" all map to Int.
                String valueStr = value.ToString().ToLower();
                // Support objects loaded in old versions
                if (valueStr == "int32")
                    return FieldTypeCode.Int;
                return base.ConvertFromString(value as String);
            }
            // Converts a boxed TypeCode through the FromTypeCode table; any other value goes to
            // the base converter.
            if (value is TypeCode)
                return FromTypeCode((TypeCode)value);
            return base.ConvertFrom(context, culture, value);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The value is cast to FieldTypeCode, so converting to TypeCode needs a FieldTypeCode
            // input.
            if (destinationType == typeof(TypeCode))
                return ToTypeCode((FieldTypeCode)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Picture maps to TypeCode.SByte so that FromTypeCode can turn it back into Picture.
        /// Object and any other unlisted code become TypeCode.Object.
        /// </summary>
        private TypeCode ToTypeCode(FieldTypeCode ftc)
        {
            switch (ftc)
            {
                case FieldTypeCode.Int:
                    return TypeCode.Int32;
                case FieldTypeCode.Long:
                    return TypeCode.Int64;
                case FieldTypeCode.String:
                    return TypeCode.String;
                case FieldTypeCode.Boolean:
                    return TypeCode.Boolean;
                 case FieldTypeCode.DateTime:
                    return TypeCode.DateTime;
                case FieldTypeCode.Double:
                    return TypeCode.Double;
                case FieldTypeCode.Decimal:
                    return TypeCode.Decimal;
                case FieldTypeCode.Picture:
                    return TypeCode.SByte;
                default:
                    return TypeCode.Object;
            }        
        }
        /// <summary>
        /// The reverse table. Any TypeCode it does not list, Int16 or Single for example, becomes
        /// FieldTypeCode.Object, so those values do not survive a round trip.
        /// </summary>
        private FieldTypeCode FromTypeCode(TypeCode ftc)
        {
            switch (ftc)
            {
                case TypeCode.Int32:
                    return FieldTypeCode.Int;
                case TypeCode.Int64:
                    return FieldTypeCode.Long;
                case TypeCode.String:
                    return FieldTypeCode.String;
                case TypeCode.Boolean:
                    return FieldTypeCode.Boolean;
                case TypeCode.DateTime:
                    return FieldTypeCode.DateTime;
                case TypeCode.Double:
                    return FieldTypeCode.Double;
                case TypeCode.Decimal:
                    return FieldTypeCode.Decimal;
                case TypeCode.SByte:
                    return FieldTypeCode.Picture;
                default:
                    return FieldTypeCode.Object;
            }   
        }
    }
}
