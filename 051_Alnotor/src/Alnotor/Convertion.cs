using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Data.SqlTypes;

namespace Alnotor
{
    /// <summary>
    /// Provides more powerful conversion functionalily than .net standard Convert class do.
    /// </summary>
    public sealed partial class Convertion
    {
        #region Private members

        /// <summary>
        /// Creates a new instance of the <b>Convertion</b> structure.
        /// </summary>
        private Convertion() { }

        private static TimeSpanConverter timeSpanConverter = new TimeSpanConverter();
        private static DateTimeConverter dateTimeConverter = new DateTimeConverter();
        private static GuidConverter guidConverter = new GuidConverter();
        private static VersionConverter versionConverter = new VersionConverter();
        private static CultureInfoConverter cultureInfoConverter = new CultureInfoConverter();
        private static ColorConverter colorConverter = new ColorConverter();
        private static FontConverter fontConverter = new FontConverter();
        private static RuntimeTypeConverter typeConverter = new RuntimeTypeConverter();

        /// <summary>
        /// Counts how often System.Convert.ChangeType threw inside Convert before the
        /// implicit-conversion fallback was tried.
        /// </summary>
        public static int exceptionsHitCount = 0;

        #endregion

        #region Type converters

        /// <summary>
        /// Provides mapping of node types to node type converters.
        /// </summary>
        private static Hashtable typeConverters = new Hashtable();

        /// <summary>
        /// Provides support for testing if node type have standard conversion.
        /// </summary>
        private static Dictionary<Type, bool> typeConverterTrials = new Dictionary<Type, bool>();

        /// <summary>
        /// Initializes this class.
        /// </summary>
        static Convertion()
        {
            // Adds standard converters
            typeConverters.Add(typeof(TimeSpan), timeSpanConverter);
            typeConverters.Add(typeof(DateTime), dateTimeConverter);
            typeConverters.Add(typeof(Guid), guidConverter);
            typeConverters.Add(typeof(Version), versionConverter);
            typeConverters.Add(typeof(CultureInfo), cultureInfoConverter);
            typeConverters.Add(typeof(Color), colorConverter);
            typeConverters.Add(typeof(Font), fontConverter);
            typeConverters.Add(typeof(Type), typeConverter);
        }

        /// <summary>
        /// Registeres a new type converter instance.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="typeConverter"></param>
        public static void AddTypeConverter(Type type, TypeConverter typeConverter)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (typeConverter == null) throw new ArgumentNullException("typeConverter");

            // Indexer assignment lets a caller replace a built-in or cached converter for the same
            // type.
            typeConverters[type] = typeConverter;
            // Marks the type as probed, so GetTypeConverter never falls back to attribute lookup
            // for it.
            typeConverterTrials[type] = true;
        }

        /// <summary>
        /// Can get a type converter assigned to the specified type.
        /// </summary>
        /// <param name="type">Type, to find converter for.</param>
        /// <returns>Assigned type converter or null, if no converter assigned.</returns>
        public static TypeConverter GetTypeConverter(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");

            // The Hashtable indexer returns null for a missing key, so unknown types fall through
            // here.
            TypeConverter result = typeConverters[type] as TypeConverter;
            if (result != null) return result;

            // Special, for enums, because we can's have metadata assigned for them.
            if (type.IsEnum)
            { 
                // Enum converters are created on demand, one per enum type, and cached on first
                // use.
                result = new EnumConverter(type);
                typeConverters.Add(type, result);
                return result;
            }

            // Do type testing first
            if (typeConverterTrials.ContainsKey(type)) return null;
            // The type is recorded before probing, so a type without a usable converter is probed
            // only once. Later calls return null straight away.
            typeConverterTrials[type] = true;

            // Try get a typeconverter instance for the specified type
            result = GetTypeConverterInstance(type);
            if (result == null) return null;

            // Add a typeconverter for this type
            typeConverters.Add(type, result);

            // Done
            return result;
        }

        /// <summary>
        /// Gets an instance of a typeconverter with bound type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static TypeConverter GetTypeConverterInstance(Type type)
        {
            TypeConverterAttribute attribute = GetAttribute(type);
            if (attribute == null) return null;

            // With throwOnError false, an unresolvable converter name yields null instead of an
            // exception.
            Type converterType = Type.GetType(attribute.ConverterTypeName, false);
            if (converterType == null) return null;

            // Instantiate type converter
            TypeConverter result = Activator.CreateInstance(converterType) as TypeConverter;
            return result;
        }

        /// <summary>
        /// Can get a TypeConverterAttribute for the specified TypeConverter type.
        /// </summary>
        /// <param name="type">Type to get an attribute for.</param>
        /// <returns>TypeConverter attribute or null, if the specified type has no such attribute.</returns>
        private static TypeConverterAttribute GetAttribute(Type type)
        {
            // Get all custom attributes
            object[] attributes = Attribute.GetCustomAttributes(type, typeof(TypeConverterAttribute), true);
            // The attribute is searched with inheritance, so a converter declared on a base class
            // applies. Only the first match is used.
            if (attributes == null || attributes.Length == 0) return null;

            // Find a hit attribute
            return attributes[0] as TypeConverterAttribute;
        }

        #endregion

        #region Convert

        /// <summary>
        /// Can convert a specified value into an instance of the specified target type.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="targetType">Target type to convert value into.</param>
        /// <returns>The converted value.</returns>
        public static object Convert(object value, Type targetType)
        {
            return Convert(value, targetType, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Can convert a specified value into an instance of the specified target type.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="targetType">Target type to convert value into.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>The converted value.</returns>
        public static object Convert(object value, Type targetType, CultureInfo culture)
        {
            if (targetType == null) throw new ArgumentNullException("targetType");

            // Handle null values and string types
            if (value == null && targetType == typeof(string)) return "";
            // Null passes through unchanged for any reference target.
            if (value == null && targetType.IsClass) return null;

            // Handle data types
            if (value != null && value.GetType() == targetType) return value;

            // Only strings and value types are formatted here. Other reference types go on to the
            // converter lookup below.
            if (targetType == typeof(string))
            {
                if (value is string) return value;
                if (value is ValueType)
                {
                    // Only double, float and decimal use the given culture. Other primitives use
                    // their parameterless ToString.
                    if (value.GetType().IsPrimitive)
                    {
                        // Culture specific, if recognized
                        if (value is double) return ((double)value).ToString(culture);
                        if (value is float) return ((float)value).ToString(culture);
                        if (value is decimal) return ((decimal)value).ToString(culture);
                        return value.ToString();
                    }
                    else
                    {
                        // Process special types
                        if (value is DateTime) return ((DateTime)value).ToString("s", culture);
                        return value.ToString();
                    }
                }
            }

            if (value is string)
            {
                string s = value as string;

                if (targetType == typeof(int))
                {
                    // The given culture is tried first. The invariant culture is used only when
                    // that parse throws, and a second failure propagates to the caller.
                    try
                    {
                        return int.Parse(s, culture);
                    }
                    catch
                    {
                        return int.Parse(s, CultureInfo.InvariantCulture);
                    }
                }
                
                if (targetType == typeof(double))
                {
                    try
                    {
                        return double.Parse(s, culture);
                    }
                    catch
                    {
                        return double.Parse(s, CultureInfo.InvariantCulture);
                    }
                }

                if (targetType == typeof(decimal))
                {
                    try
                    {
                        return decimal.Parse(s, culture);
                    }
                    catch
                    {
                        return decimal.Parse(s, CultureInfo.InvariantCulture);
                    }
                }

                // Bool and DateTime parse without the culture argument. DateTime.Parse uses the
                // current culture.
                if (targetType == typeof(bool)) return bool.Parse(s);
                if (targetType == typeof(DateTime)) return DateTime.Parse(s);
            }

            // DB Nulls
            if (value == null && targetType.IsValueType)
            {
                if (targetType == typeof(int)) return 0;
                if (targetType == typeof(double)) return 0d;
                if (targetType == typeof(decimal)) return 0.0m;
                if (targetType == typeof(float)) return 0f;
                if (targetType == typeof(bool)) return false;
                // Null dates become the SQL Server minimum date, not DateTime.MinValue.
                if (targetType == typeof(DateTime)) { SqlDateTime ret = SqlDateTime.MinValue; return ret.Value; }
            }

            // Find commond type converter
            TypeConverter sourceConverter = null;
            TypeConverter targetConverter = null;

            // Find TypeConverter for specified types
            if (value != null)
            {
                // Assignable conversion
                if (targetType.IsAssignableFrom(value.GetType())) return value;

                // Try their type converters
                sourceConverter = GetTypeConverter(value.GetType());
                if (sourceConverter != null && !sourceConverter.CanConvertTo(targetType)) sourceConverter = null;
            }
            
            // Try to use underlying standard system types conversion
            if (sourceConverter == null) targetConverter = GetTypeConverter(targetType);

            // Couldn't find anything, try something arbitrary, the built in .net conversion
            if (sourceConverter == null && targetConverter == null)
            {
                try
                {
                    // ChangeType uses the invariant culture, unlike the string parsing above.
                    return System.Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
                }
                catch
                {
                    exceptionsHitCount++;
                    // Well, that didn't work either, try a standard type conversion
                    if (value != null)
                    {
                        ImplicitConverter sourceStandardConverter = new ImplicitConverter(value.GetType());
                        if (sourceStandardConverter.CanConvertTo(targetType)) return sourceStandardConverter.ConvertTo(value, targetType);
                    }

                    ImplicitConverter targetStandardConverter = new ImplicitConverter(targetType);
                    // typeof(void) stands for a null source when asking the target converter.
                    if (targetStandardConverter.CanConvertFrom(value == null ? typeof(void) : value.GetType())) return targetStandardConverter.ConvertFrom(value);

                    // Reached only when every strategy failed. The braces are doubled so the
                    // message shows literal { }.
                    throw new ArgumentException(string.Format("Could not find appropriate type converter to convert {{{0}}} to {{{1}}} instance.",
                        value == null ? "null" : value.GetType().FullName, targetType), "targetType");
                }
            }

            // Convert and return
            if (sourceConverter != null) return sourceConverter.ConvertTo(value, targetType);
            else return targetConverter.ConvertFrom(value);
        }

        #endregion

        #region ToString

        /// <summary>
        /// Performs conversion of an arbitrary specified value into its string representation.
        /// Similar to System.Convert.ToString method, but more powerful.
        /// </summary>
        /// <param name="value">Value to convert to string using best matching conversion function.</param>
        /// <returns>String representation of an object as set.</returns>
        public static string ToString(object value)
        {
            // Unlike Convert with a string target, a null value gives null here, not an empty
            // string.
            if (value == null) return null;
            if (value is string) return (string)value;
            return Convert(value, typeof(string)) as string;
        }

        #region Standard types

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(bool value)
        {
            // The integral and float overloads below all format with the invariant culture,
            // independent of thread settings.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(sbyte value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(byte value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(short value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(ushort value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(uint value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(ulong value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a value to culture string.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>String representation of a value in the current culture.</returns>
        public static string ToString(double value)
        {
            // Unlike the other numeric overloads, double formats with the current culture,
            // matching Convert.
            return ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts a value to culture string.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>String representation of a value in the specified culture.</returns>
        public static string ToString(double value, CultureInfo culture)
        {
            return value.ToString(culture);
        }

        #endregion

        #region Special types

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(TimeSpan value)
        {
            return timeSpanConverter.ConvertToString(value);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(DateTime value)
        {
            return dateTimeConverter.ConvertToString(value);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(Guid value)
        {
            return guidConverter.ConvertToString(value);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(CultureInfo value)
        {
            return cultureInfoConverter.ConvertToString(value);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(Color value)
        {
            return colorConverter.ConvertToString(value);
        }

        /// <summary>
        /// Converts a value to invariant representation independent of context.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Invariant string representation of a value.</returns>
        public static string ToString(Font value)
        {
            return fontConverter.ConvertToString(value);
        }

        #endregion

        #endregion

        #region CanConvert(sourceType, targetType)

        /// <summary>
        /// Can test if conversion between two specified types is possible.
        /// </summary>
        /// <param name="sourceType">Source type, conversion is performed from.</param>
        /// <param name="targetType">Target type, conversion is performed to.</param>
        /// <returns>Whether it is possible or not.</returns>
        public static bool CanConvert(Type sourceType, Type targetType)
        {
            // Implicit conversion checks are included by default.
            return CanConvert(sourceType, targetType, true);
        }

        /// <summary>
        /// Can test if conversion between two specified types is possible.
        /// </summary>
        /// <param name="sourceType">Source type, conversion is performed from.</param>
        /// <param name="targetType">Target type, conversion is performed to.</param>
        /// <param name="checkImplicitConversion">Whether we should check implicit conversion as well.</param>
        /// <returns>Whether it is possible or not.</returns>
        public static bool CanConvert(Type sourceType, Type targetType, bool checkImplicitConversion)
        {
            if (sourceType == null) throw new ArgumentNullException("sourceType");
            if (targetType == null) throw new ArgumentNullException("targetType");

            // Handle identical types
            if (sourceType == targetType) return true;

            // Handle primitive types
            if ((sourceType.IsPrimitive || sourceType.IsValueType) && targetType == typeof(string)) return true;

            // Handle standard types
            if (sourceType == typeof(string))
            {
                if (targetType.IsPrimitive) return true;

                // IsPrimitive already covers int, double, float, bool, ushort, short and byte.
                // Decimal, DateTime and TimeSpan are not primitive, so the list still adds them.
                if (targetType == typeof(int) || targetType == typeof(double) ||
                    targetType == typeof(decimal) || targetType == typeof(float) || targetType == typeof(bool)
                    || targetType == typeof(DateTime) || targetType == typeof(TimeSpan)
                    || targetType == typeof(ushort) || targetType == typeof(short) || targetType == typeof(byte))
                {
                    return true;
                }
            }

            // Find commond type converter
            TypeConverter sourceConverter = null;
            TypeConverter targetConverter = null;

            // Assignable conversion
            if (targetType.IsAssignableFrom(sourceType)) return true;

            // Find TypeConverter for specified types
            sourceConverter = GetTypeConverter(sourceType);

            // Try to use underlying standard system types conversion
            if (sourceConverter == null) targetConverter = GetTypeConverter(targetType);

            // Couldn't find anything, try something arbitrary, the built in .net conversion
            if (sourceConverter == null && targetConverter == null)
            {
                // With implicit checks off, a pair without registered converters counts as not
                // convertible.
                if (!checkImplicitConversion) return false;

                ImplicitConverter sourceStandardConverter = new ImplicitConverter(sourceType);
                if (sourceStandardConverter.CanConvertTo(targetType)) return true;

                ImplicitConverter targetStandardConverter = new ImplicitConverter(targetType);
                if (targetStandardConverter.CanConvertFrom(sourceType)) return true;

                return false;
            }

            // Convert and return
            if (sourceConverter != null) return sourceConverter.CanConvertTo(targetType);
            else return targetConverter.CanConvertFrom(sourceType);
        }

        #endregion

        #region CanConvert(value, targetType)

        /// <summary>
        /// Can test if conversion between specified <paramref name="value"/> type and
        /// <paramref name="targetType"/> is available.
        /// </summary>
        /// <param name="value">Source value, conversion is performed from.</param>
        /// <param name="targetType">Target type, conversion is performed to.</param>
        /// <returns>Whether conversion is available or not.</returns>
        public static bool CanConvert(object value, Type targetType)
        {
            return CanConvert(value, targetType, true);
        }

        /// <summary>
        /// Can test if conversion between specified <paramref name="value"/> type and
        /// <paramref name="targetType"/> is available.
        /// </summary>
        /// <param name="value">Source value, conversion is performed from.</param>
        /// <param name="targetType">Target type, conversion is performed to.</param>
        /// <param name="checkImplicitConversion">Whether we should check implicit conversion as well.</param>
        /// <returns>Whether conversion is available or not.</returns>
        public static bool CanConvert(object value, Type targetType, bool checkImplicitConversion)
        {
            if (targetType == null) throw new ArgumentNullException("targetType");

            // Handle null values and string types
            if (value != null && targetType.IsAssignableFrom(value.GetType())) return true;

            // Do normal type testing
            if (CanConvert(value == null ? typeof(object) : value.GetType(), targetType, checkImplicitConversion)) return true;

            // Nope, no good
            return false;
        }

        #endregion

        /// <summary>
        /// The system type a type code names (System.Boolean for TypeCode.Boolean, ...); null for TypeCode.Empty.
        /// </summary>
        public static Type ToType(TypeCode typeCode)
        {
            return Type.GetType("System." + typeCode);
        }
    }
}
