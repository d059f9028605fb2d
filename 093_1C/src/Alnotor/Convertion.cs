/*
 * Converts values between types in a fixed order. Null, string input and string output get
 * hard-coded invariant-culture rules first, then identity and assignability are checked. Next
 * comes a TypeConverter for the source or target type, then IConvertible through
 * System.Convert.ChangeType, and last the user-defined implicit operators found by
 * ImplicitConverter. GetTypeConverter serves both Convert and CanConvert from two shared static
 * tables: one caches a converter per type, the other marks types whose TypeConverterAttribute
 * lookup was already attempted. AddTypeConverter registrations, and converters cached after a
 * failed ChangeType, change what later calls return. The remaining helpers format or parse fixed
 * types, and ConvertEnumFromString parses single or combined enum names.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Collections;


namespace Alnotor
{
    public sealed class Convertion
    {
        /// <summary>
        /// Shared converter instances. The static constructor registers them in typeConverters, and
        /// the matching ToString overloads also call them directly.
        /// </summary>
        static System.ComponentModel.TimeSpanConverter timeSpanConverter = new System.ComponentModel.TimeSpanConverter();
        static System.ComponentModel.DateTimeConverter dateTimeConverter = new DateTimeConverter();
        static System.ComponentModel.GuidConverter guidConverter = new GuidConverter();
        static System.ComponentModel.CultureInfoConverter cultureInfoConverter = new CultureInfoConverter();
        /// <summary>
        /// Counts how often System.Convert.ChangeType failed inside Convert before the
        /// implicit-operator fallback ran; nothing in this class resets it.
        /// </summary>
        public static int exceptionsHitCount;

        /// <summary>
        /// Private constructor, since the class exposes only static members.
        /// </summary>
        private Convertion()
        {
        }

        /// <summary>
        /// Cache from Type to TypeConverter. The static constructor, AddTypeConverter,
        /// GetTypeConverter and the implicit-operator fallback in Convert fill it, and
        /// GetTypeConverter consults it before anything else.
        /// </summary>
        static Hashtable typeConverters = new Hashtable();
        /// <summary>
        /// Set of types whose converter lookup was already attempted; only the keys matter, every
        /// stored value is null. GetTypeConverter returns null at once for these unless
        /// typeConverters has an entry.
        /// </summary>
        static Hashtable typeConvertersTried = new Hashtable();
        /// <summary>
        /// Invariant culture for the parsing in Convert, so "1.5" parses to 1.5 whatever the thread
        /// culture is.
        /// </summary>
        static IFormatProvider provider = CultureInfo.InvariantCulture;


        /// <summary>
        /// Static field initializers run before this body, so the four converter fields already
        /// exist when they are registered here.
        /// </summary>
        static Convertion()
        {
            typeConverters.Add(typeof(TimeSpan), timeSpanConverter);
            typeConverters.Add(typeof(DateTime), dateTimeConverter);
            typeConverters.Add(typeof(Guid), guidConverter);
            typeConverters.Add(typeof(CultureInfo), cultureInfoConverter);

            // Marking the built-in types as tried stops attribute lookups for them. Version is
            // marked without a converter, so GetTypeConverter(typeof(Version)) yields null unless
            // AddTypeConverter registers one.
            typeConvertersTried.Add(typeof(TimeSpan), null);
            typeConvertersTried.Add(typeof(DateTime), null);
            typeConvertersTried.Add(typeof(Guid), null);
            typeConvertersTried.Add(typeof(CultureInfo), null);
            typeConvertersTried.Add(typeof(Version), null);
        }

        /// <summary>
        /// Registers or replaces the converter for a type. GetTypeConverter checks typeConverters
        /// first, so this overrides both the static constructor's entries and types already marked
        /// as tried.
        /// </summary>
        public static void AddTypeConverter(Type type, TypeConverter typeConverter)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (typeConverter == null)
            {
                throw new ArgumentNullException("typeConverter");
            }
            typeConverters[type] = typeConverter;
        }

        /// <summary>
        /// Resolves a converter for a type, or null when none is found. Enums get a fresh
        /// EnumConverter on every call; they are neither cached nor marked as tried.
        /// </summary>
        public static TypeConverter GetTypeConverter(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // Do we already have the converter?
            TypeConverter conv = typeConverters[type] as TypeConverter;
            if (conv != null)
            {
                return conv;
            }

            // Have we tried to get before?
            if (typeConvertersTried.Contains(type))
            {
                return null;
            }

            // Is it enum?
            if (type.IsEnum)
            {
                return new EnumConverter(type);
            }

            // Nope, it's a new type, get TypeConverter instance.
            typeConvertersTried[type] = null;
            // The type is marked as tried before the attribute lookup. A null result, or an
            // exception while creating the converter, is therefore never retried: the next call
            // returns null from the tried check.
            conv = GetTypeConverterInstance(type);
            if (conv == null)
            {
                return null;
            }

            // Cache it for the future
            typeConverters[type] = conv;
            return conv;
        }

        /// <summary>
        /// Builds the converter named by the type's TypeConverterAttribute. The name is resolved
        /// first with Type.GetType, which needs an assembly-qualified name unless the type is in
        /// this assembly or mscorlib, then inside the annotated type's own assembly.
        /// </summary>
        static TypeConverter GetTypeConverterInstance(Type type)
        {
            TypeConverterAttribute attr = GetAttribute(type);
            if (attr == null)
            {
                return null;
            }

            Type converterType = Type.GetType(attr.ConverterTypeName, false);
            if (converterType == null)
            {   // Try getting from given assembly
                converterType = type.Assembly.GetType(attr.ConverterTypeName, false);
                if (converterType == null)
                {   // It's pretty bad
                    return null;
                }
            }

            // Activator.CreateInstance needs a public parameterless constructor and throws
            // otherwise. An instance that is not a TypeConverter becomes null through the as cast.
            return Activator.CreateInstance(converterType) as TypeConverter;
        }

        static TypeConverterAttribute GetAttribute(Type type)
        {
            // Because inherit is true, an attribute declared on a base class also counts; when
            // several are found, the first element is used.
            object[] attributes = Attribute.GetCustomAttributes(type, typeof(TypeConverterAttribute), true);
            return (attributes != null && attributes.Length > 0) ? attributes[0] as TypeConverterAttribute : null;
        }

        /// <summary>
        /// Tries the steps below in order and returns from the first that applies. A parse or
        /// converter failure in an early step reaches the caller; only a failing ChangeType leads
        /// to the implicit-operator and ToString fallbacks.
        /// </summary>
        public static object Convert(object value, Type targetType)
        {
            if (targetType == null)
            {
                throw new ArgumentNullException("targetType");
            }

            // Null gives fixed defaults: "" for string, null for reference types and DateTime, and
            // 0, 0.0, 0M or false for int, double, decimal and bool. Other value types carry on
            // with value still null.
            if (value == null)
            {
                if (targetType == typeof(string))
                {
                    return "";
                }
                if (targetType.IsValueType == false)
                {
                    return null;
                }

                if (targetType == typeof(int))
                {
                    return 0;
                }
                if (targetType == typeof(double))
                {
                    return 0.0;
                }
                if (targetType == typeof(decimal))
                {
                    return 0.0M;
                }
                if (targetType == typeof(bool))
                {
                    return false;
                }
                if (targetType == typeof(DateTime))
                {
                    return null;
                }
            }

            // String input is parsed with the invariant culture for five targets, e.g. "1.5" to
            // double gives 1.5 and "true" to bool gives true. Other targets fall through to the
            // converter steps.
            if (value is string)
            {
                if (targetType == typeof(string))
                {
                    return value;
                }

                string string_value = value as string;
                if (targetType == typeof(int))
                {
                    return int.Parse(string_value, provider);
                }
                if (targetType == typeof(double))
                {
                    return double.Parse(string_value, provider);
                }
                if (targetType == typeof(decimal))
                {
                    return decimal.Parse(string_value, provider);
                }
                if (targetType == typeof(bool))
                {
                    return bool.Parse(string_value);
                }
                if (targetType == typeof(DateTime))
                {
                    return DateTime.Parse(string_value, CultureInfo.InvariantCulture);
                }
            }
            else if (targetType == typeof(string))
            {
                // For string output, double and float use invariant formatting, so 1.5 always
                // gives "1.5"; other primitives use their own ToString.
                if (value.GetType().IsPrimitive)
                {
                    if (value is double)
                    {
                        return System.Convert.ToString(((double)value), CultureInfo.InvariantCulture);
                    }
                    if (value is float)
                    {
                        return System.Convert.ToString(((float)value), CultureInfo.InvariantCulture);
                    }
                    return value.ToString();
                }
                else if (value is DateTime)
                {
                    // "s" is the sortable yyyy-MM-ddTHH:mm:ss pattern, which does not depend on
                    // culture.
                    return ((DateTime)value).ToString("s");
                }
                else if (value is decimal)
                {
                    return System.Convert.ToString(((decimal)value), CultureInfo.InvariantCulture);
                }
            }

            // An exact type match is returned unchanged, e.g. a boxed int converted to int.
            if (value != null && value.GetType() == targetType)
            {
                return value;
            }

            TypeConverter fromConverter = null;
            TypeConverter toConverter = null;

            if (value != null)
            {
                // Assignable values, such as a derived class to its base or anything to object,
                // are returned as they are.
                if (targetType.IsAssignableFrom(value.GetType()))
                    return value;

                // A source-type converter is kept only if it can produce targetType; otherwise the
                // target type's converter is looked up. That one is taken without asking whether
                // it accepts the source type, so its ConvertFrom at the end decides.
                fromConverter = GetTypeConverter(value.GetType());
                if (fromConverter != null && !fromConverter.CanConvertTo(targetType)) fromConverter = null;
            }

            if (fromConverter == null)
                toConverter = GetTypeConverter(targetType);

            // With no converter on either side, IConvertible conversion is tried; e.g. a boxed int
            // 5 to long gives 5L.
            if (fromConverter == null && toConverter == null)
            {
                try
                {
                    return System.Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
                }
                catch
                {
                    exceptionsHitCount++;
                    ImplicitConverter ic;

                    if (value != null)
                    {
                        // The source type's implicit operators are tried first. A match is cached
                        // in typeConverters for the source type, so later GetTypeConverter and
                        // CanConvert calls for that type receive this ImplicitConverter.
                        ic = new ImplicitConverter(value.GetType());
                        if (ic.CanConvertTo(targetType))
                        {
                            typeConverters[value.GetType()] = ic;
                            return ic.ConvertTo(value, targetType);
                        }
                    }

                    ic = new ImplicitConverter(targetType);
                    // typeof(void) represents a null value here; no operator can take a void
                    // parameter, so null never matches.
                    if (ic.CanConvertFrom(value == null ? typeof(void) : value.GetType()))
                    {
                        return ic.ConvertFrom(value);
                    }

                    // Last resort for string targets: any non-null value falls back to its
                    // ToString.
                    if ((targetType == typeof(string)) && (value != null))
                    {
                        return value.ToString();
                    }

                    // The message comes from the add-in resource CouldNotFindTypeConverter, filled
                    // with the source type name (or "null") and the target type.
                    throw new ArgumentException(
                        string.Format(AddIn.SR.CouldNotFindTypeConverter,
                        value == null ? "null" : value.GetType().FullName,
                        targetType),
                        "targetType");
                }
            }

            if (fromConverter != null)
            {
                return fromConverter.ConvertTo(value, targetType);
            }
            return toConverter.ConvertFrom(value);
        }

        /// <summary>
        /// Accepts an enum name, a '|' or ',' separated list of names combined as flags, or a plain
        /// number. With members A = 1 and B = 4, "A | B" gives 5; "9" gives the value 9 whether or
        /// not a member has it.
        /// </summary>
        public static object ConvertEnumFromString(string value, Type enumType)
        {
            object res;
            try
            {
                if (value == null)
                {
                    if (Enum.IsDefined(enumType, 0))
                    {
                        res = Enum.ToObject(enumType, 0);
                        return res;
                    }
                    else
                    {
                        throw new ArgumentNullException("value", string.Format("Enumeration '{0}' do not have default value to convert from null.", enumType.FullName));
                    }
                }

                // A single name goes straight to Enum.Parse, which matches case-sensitively in
                // this overload.
                if (value.IndexOf("|") == -1 && value.IndexOf(",") == -1)
                {
                    res = Enum.Parse(enumType, value);
                    return res;
                }
                string[] values;
                // '|' takes precedence as the separator; ',' is used only when no '|' appears.
                // Each part is trimmed before parsing.
                if (value.IndexOf("|") != -1)
                {
                    values = value.Split('|');
                }
                else
                {
                    values = value.Split(',');
                }

                // it's not needed but await exception in Activator.CreateInstance earlier to avolde unpleasant global.Enum conversions
                Activator.CreateInstance(enumType);
                ulong val = 0;
                foreach (string s in values)
                {
                    // Each parsed member is widened to ulong and ORed into the total, then
                    // Enum.ToObject narrows the total back to the enum's underlying type.
                    val |= System.Convert.ToUInt64(Enum.Parse(enumType, s.Trim()));
                }
                res = Enum.ToObject(enumType, val);
                return res;
            }
            catch
            {
            }

            // Try to convert from number
            try
            {
                // Any exception from the block above, including the one thrown for a null value
                // without a zero member, is discarded by its empty catch. The text is then retried
                // as an unsigned number in the current culture; ulong.Parse(null) throws, so a
                // null value ends at the exception below.
                ulong uVal = ulong.Parse(value);
                res = Enum.ToObject(enumType, uVal);
                return res;
            }
            catch
            {
                // Every failure of the numeric retry surfaces as ArgumentNullException naming the
                // value and the enum type.
                throw new ArgumentNullException("value", string.Format("Value '{0}' is not defined in '{1}' enumeration.", value, enumType.FullName));
            }
        }


        /// <summary>
        /// Returns null for null input, whereas Convert(null, typeof(string)) yields "".
        /// </summary>
        public static string ToString(object value)
        {
            if (value == null)
            {
                return null;
            }
            if (value is string)
            {
                return value as string;
            }
            return Convert(value, typeof(string)) as string;
        }

        /// <summary>
        /// These overloads format with the invariant culture, so 1.5 gives "1.5" and -3 gives "-3"
        /// regardless of the thread culture.
        /// </summary>
        public static string ToString(bool value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(sbyte value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(byte value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(short value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(ushort value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(uint value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(ulong value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// TimeSpan, Guid and CultureInfo go through the shared converters' single-argument
        /// ConvertToString, while DateTime passes the invariant culture explicitly.
        /// </summary>
        public static string ToString(TimeSpan value)
        {
            return timeSpanConverter.ConvertToString(value);
        }

        public static string ToString(DateTime value)
        {
            return dateTimeConverter.ConvertToString(null, CultureInfo.InvariantCulture, value);
        }

        public static string ToString(Guid value)
        {
            return guidConverter.ConvertToString(value);
        }

        public static string ToString(CultureInfo value)
        {
            return cultureInfoConverter.ConvertToString(value);
        }

        /// <summary>
        /// Null or empty text gives false, 0 or 0.0 in these three helpers; any other text is
        /// parsed strictly, and malformed input throws.
        /// </summary>
        public static bool ToBoolean(string value)
        {
            if (value == null || value.Length == 0)
            {
                return false;
            }
            return bool.Parse(value);
        }

        public static int ToInt32(string value)
        {
            if (value == null || value.Length == 0)
            {
                return 0;
            }
            return int.Parse(value);
        }

        public static double ToDouble(string value)
        {
            if (value == null || value.Length == 0)
            {
                return 0.0;
            }
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checks implicit operators by default, whereas CanConvert(object, Type) defaults to not
        /// checking them.
        /// </summary>
        public static bool CanConvert(Type sourceType, Type targetType)
        {
            return CanConvert(sourceType, targetType, true);
        }

        /// <summary>
        /// Answers from the types alone, in this order: identity, the fixed string routes,
        /// assignability, converters, then implicit operators. Lookups go through GetTypeConverter
        /// and so fill its caches as a side effect.
        /// </summary>
        public static bool CanConvert(Type sourceType, Type targetType, bool checkImplicitConversion)
        {
            if (sourceType == null)
            {
                throw new ArgumentNullException("sourceType");
            }
            if (targetType == null)
            {
                throw new ArgumentNullException("targetType");
            }

            if (sourceType == targetType)
            {
                return true;
            }

            if (sourceType.IsPrimitive ||
                sourceType == typeof(DateTime) ||
                sourceType == typeof(TimeSpan) ||
                sourceType == typeof(decimal))
            {
                if (targetType == typeof(string))
                    return true;

            }

            // Any string counts as convertible to a primitive without looking at its content; the
            // real parse in Convert can still throw.
            if (sourceType == typeof(string) && targetType.IsPrimitive)
            {
                return true;
            }

            TypeConverter fromConverter = null;
            TypeConverter toConverter = null;

            if (targetType.IsAssignableFrom(sourceType))
                return true;

            // Unlike in Convert, a source converter is kept here even when it cannot reach
            // targetType. Its CanConvertTo alone then decides, and the target converter is never
            // consulted.
            fromConverter = GetTypeConverter(sourceType);

            if (fromConverter == null)
                toConverter = GetTypeConverter(targetType);

            if (fromConverter == null && toConverter == null)
            {
                // Without checkImplicitConversion, types that have no converter on either side
                // report false.
                if (!checkImplicitConversion)
                    return false;

                ImplicitConverter ic;

                ic = new ImplicitConverter(sourceType);
                if (ic.CanConvertTo(targetType))
                    return true;

                ic = new ImplicitConverter(targetType);
                if (ic.CanConvertFrom(sourceType))
                    return true;

                return false;
            }

            if (fromConverter != null)
            {
                return fromConverter.CanConvertTo(targetType);
            }
            return toConverter.CanConvertFrom(sourceType);
        }

        public static bool CanConvert(object value, Type targetType)
        {
            return CanConvert(value, targetType, false);
        }

        /// <summary>
        /// For a value, checks in order: assignability, then the type-based check with null treated
        /// as object, then the two broad rules below.
        /// </summary>
        public static bool CanConvert(object value, Type targetType, bool checkImplicitConversion)
        {
            if (targetType == null)
            {
                throw new ArgumentNullException("targetType");
            }

            if (value != null && targetType.IsAssignableFrom(value.GetType()))
                return true;

            if (CanConvert(value == null ? typeof(object) : value.GetType(), targetType, checkImplicitConversion))
                return true;

            // A null value is accepted for reference targets only, e.g. true for string and false
            // for int.
            if (value == null)
            {
                return (!targetType.IsPrimitive && !targetType.IsValueType);
            }

            Type srcType = value.GetType();

            // A primitive, DateTime or TimeSpan value reports true for any target once the
            // type-based check has said no.
            if (srcType.IsPrimitive || srcType == typeof(DateTime) || srcType == typeof(TimeSpan))
            {
                return true;
            }

            return false;
        }
    }
}
