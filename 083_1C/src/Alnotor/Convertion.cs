using System;
using System.Globalization;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Alnotor
{
	/// <summary>
	/// Helper class to convert value(string) to objects.
	/// This class supports object stores.
	/// </summary>
	public sealed class Convertion
	{
		#region Constructors
		
		/// <summary>
		/// Initializes new instance of type Convertion.
		/// </summary>
		private Convertion() {}

    /// <summary>
    /// Counts how often ChangeType in Convert failed and a fallback was tried; it is only
    /// incremented, never reset after start-up.
    /// </summary>
    public static int exceptionsHitCount;

    static Convertion()
    {
      exceptionsHitCount = 0;

      // Hashtable lookups below return null for a missing key, which GetTypeConverter relies on.
      typeConverters = new Hashtable();
      typeConvertersTried = new Hashtable();

      provider = CultureInfo.InvariantCulture;

      // Register standard converters
      typeConverters.Add(typeof(TimeSpan), timeSpanConverter);
      // Built-in converters are registered at start-up so these types never depend on attributes.
      typeConverters.Add(typeof(DateTime), dateTimeConverter);
      typeConverters.Add(typeof(Guid), guidConverter);
      typeConverters.Add(typeof(CultureInfo), cultureInfoConverter);

      // Marked as tried so a missing cached converter is not looked up again by attribute; Version
      // is marked even though it has no converter here, so it always yields null.
      typeConvertersTried.Add(typeof(TimeSpan), null);
      typeConvertersTried.Add(typeof(DateTime), null);
      typeConvertersTried.Add(typeof(Guid), null);
      typeConvertersTried.Add(typeof(CultureInfo), null);
      typeConvertersTried.Add(typeof(Version), null);
    }

    #endregion

    #region Object Converter Methods

    /// <summary>
    /// These converters are shared by the ToString overloads below.
    /// </summary>
    private static TimeSpanConverter timeSpanConverter = new TimeSpanConverter();
    private static DateTimeConverter dateTimeConverter = new DateTimeConverter();
    private static GuidConverter guidConverter = new GuidConverter();
    private static CultureInfoConverter cultureInfoConverter = new CultureInfoConverter();

    private static Hashtable typeConverters;

    // The follow is used for marking the types that we 've tried to convert for
    // no converter associated, and failed. Caching the result of that operation
    // could result in performance boost. But we can not do this for all type, since
    // user can always register a converter later. Actually some standard types used
    // here: Version, TypeCode, CultureInfo are not supported by default in .NET 1.0.
    // They will be supported in .NET 1.1. So for consistency, we 'll also mark
    // those types here.
    private static Hashtable typeConvertersTried;

    /// <summary>
    /// Invariant culture, so numbers parse the same on every machine locale, e.g. "1.5" is one and
    /// a half.
    /// </summary>
    private static IFormatProvider provider;


		/// <summary>
		/// Registers custom TypeConverter for specified type.
		/// </summary>
		/// <param name="type"> Target type that converter to handle.</param>
		/// <param name="typeConverter"> TypeConverter instance that intended
		/// to handle conversions for type specified.</param>
    public static void AddTypeConverter(Type type, TypeConverter typeConverter)
		{
			if (type == null)
				throw new ArgumentNullException("type");

      if (typeConverter == null)
        throw new ArgumentNullException("typeConverter");

			// Indexer assignment replaces an earlier converter for the type instead of throwing on
			// a duplicate.
			typeConverters[type] = typeConverter;
		}


		/// <summary>
		/// Gets TypeConverter instance for specified type.
		/// New TypeConverter will be created if it has not been created yet.
		/// </summary>
		/// <param name="type"> Target type.</param>
		/// <returns> TypeConverter instance; or null if failed to get instance.</returns>
		public static TypeConverter GetTypeConverter(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			// Get a cached converter.
			TypeConverter converter = typeConverters[type] as TypeConverter;
			// A registered or cached converter wins before the tried check, so AddTypeConverter
			// works even for a type already marked as tried.
			if (converter != null)
			{
				return converter;
			}

      // The following is used to avoid performance problems. We don't need
      // to go any further, since we don't have converter for this type and
      // we failed on checking:
			if (typeConvertersTried.Contains(type))
				return null;

			// If this is an Enum, get the default converter.
			if (type.IsEnum)
				return new EnumConverter(type);


			// Mark this type as "tried" no matter in which branch we 'll return. If
			// the called types not succeeded, next time we will directly return null:
			typeConvertersTried[type] = null;

			// Get it from the custom attributes on this type.
			converter = GetTypeConverterInstance(type);
			// The type stays marked as tried, so later calls return null at once until a converter
			// is registered.
			if (converter == null)
				return null;

			// Add to the hashtable of known converters.
			typeConverters[type] = converter;

			return converter;
		}

		private static TypeConverter GetTypeConverterInstance(Type type)
		{
			// 1) Get from TypeConverterAttribute. This is not always defined.
			TypeConverterAttribute converterAttribute = GetAttribute(type);
			// Only the first TypeConverterAttribute found, including inherited ones, is used.
			if (converterAttribute == null)
				return null; // no converter defined.

			// Resolve type if we have full type-name.
			Type converterType = Type.GetType(converterAttribute.ConverterTypeName, false);
			// The attribute holds a type name; if it is not assembly-qualified it may only resolve
			// in the target type's own assembly.
			if (converterType == null)
			{
				// This type may be defined in the same assembly as the target-type.
				converterType = type.Assembly.GetType(converterAttribute.ConverterTypeName, false);
				if (converterType == null)
					return null; // converter type not found.
			}

			// Create an instance of converter (may be of any class that inherits from TypeConverter).
			TypeConverter converter = Activator.CreateInstance(converterType) as TypeConverter;

			// Null if the named type does not derive from TypeConverter.
			return converter;
		}


    private static TypeConverterAttribute GetAttribute(Type type)
    {
        // Inherited attributes are included, so a type takes its base type's converter if it has
        // none of its own.
        object[] attributes = Attribute.GetCustomAttributes(type, typeof(TypeConverterAttribute), true);
        if (null == attributes || attributes.Length == 0)
            return null;

        return attributes[0] as TypeConverterAttribute;
    }


    /// <summary>
    /// Converts value to the specified type.
    /// </summary>
    /// <param name="value"> Value to be converted.</param>
    /// <param name="targetType"> New type.</param>
    /// <returns> Converted value.</returns>
    public static object Convert(object value, Type targetType)
    {
        if (targetType == null)
            throw new ArgumentNullException("targetType");

        // Null becomes a default value: "" for string, null for reference types, zero or false for
        // int, double, decimal and bool.
        if (value == null)
        {
            if (targetType == typeof(string)) return "";
            if (!targetType.IsValueType) return null;
            if (targetType == typeof(int)) return 0;
            if (targetType == typeof(double)) return (double)0.0;
            if (targetType == typeof(decimal)) return 0.0m;
            if (targetType == typeof(bool)) return false;
            // DateTime gets no default from null; the value falls through to the steps below.
            if (targetType == typeof(DateTime)) return null;
        }

        if (value is string)
        {
            if (targetType == typeof(string))
                return value;
            string s = value as string;
            // Strings are parsed with invariant culture, so "1,5" is not read as 1.5 for double.
            if (targetType == typeof(int)) return int.Parse(s, provider);
            if (targetType == typeof(double)) return double.Parse(s, provider);
            if (targetType == typeof(decimal)) return decimal.Parse(s, provider);
            // bool accepts only "True" or "False" in any case, not "1" or "0".
            if (targetType == typeof(bool)) return bool.Parse(s);
            if (targetType == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
        }
        else
        {
            if (targetType == typeof(string))
            {
                if (value.GetType().IsPrimitive)
                {
                    // Double and float are written with invariant culture so the decimal point is
                    // always ".".
                    if (value is double)
                        return System.Convert.ToString((double)value, CultureInfo.InvariantCulture);
                    if (value is float)
                        return System.Convert.ToString((float)value, CultureInfo.InvariantCulture);
                    return value.ToString();
                }
                if (value is DateTime)
                    return ((DateTime)value).ToString("s");
                if (value is decimal)
                    return System.Convert.ToString((decimal)value, CultureInfo.InvariantCulture);
            }
        }

        // Shortcut: value has required type already.
        if (value != null && value.GetType() == targetType)
            return value;

        TypeConverter srcTypeConverter = null;
        TypeConverter dstTypeConverter = null;

        if (value != null)
        {
            // If the value is subclass of targetType already, no need to convert:
            if (targetType.IsAssignableFrom(value.GetType()))
                return value;

            // Get type converter from the known type converters:
            srcTypeConverter = Convertion.GetTypeConverter(value.GetType());
            if (srcTypeConverter != null && !srcTypeConverter.CanConvertTo(targetType)) srcTypeConverter = null;
        }

        // A source-type converter takes priority; the target-type converter is looked up only if
        // there is none.
        if (srcTypeConverter == null)
            dstTypeConverter = Convertion.GetTypeConverter(targetType);

        if (srcTypeConverter == null && dstTypeConverter == null)
        {
            // None of known type converters found, try implicit conversion (change type)
            try
            {
                // Invariant culture keeps string and number conversions independent of the machine
                // locale.
                return System.Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
            }
            catch
            {
                exceptionsHitCount++;

                // If we still didn't get TypeConverter can do convertion between pair of types, 
                // using custom Convertion class:
                ImplicitConverter implicitConverter;
                if(value != null)  
                {
                    implicitConverter = new ImplicitConverter(value.GetType());
                    if (implicitConverter.CanConvertTo(targetType))
                    {
                        // The working implicit converter is cached under the source type, so later
                        // calls skip ChangeType for it.
                        typeConverters[value.GetType()] = implicitConverter;
                        return implicitConverter.ConvertTo(value, targetType);
                    }
                }

                implicitConverter = new ImplicitConverter(targetType);
                // Null is passed as typeof(void) so the target-side converter can still decide on
                // a null input.
                if (implicitConverter.CanConvertFrom(value == null ? typeof(void) : value.GetType()))
                    return implicitConverter.ConvertFrom(value);

                // Last resort before failing: any non-null value converts to string through its
                // own ToString.
                if (targetType == typeof(string) && value != null) // Everything can be converted to string
                    return value.ToString();


                throw new ArgumentException(string.Format("Could not find appropriate type converter to convert {{{0}}} to {{{1}}} instance.",
                    value == null ? "null" : value.GetType().FullName, targetType), "targetType");
            }
        }

        if (srcTypeConverter != null)
            return srcTypeConverter.ConvertTo(value, targetType);

        // Reached only when the target type has a converter and the source type has none.
        return dstTypeConverter.ConvertFrom(value);
    }

		
		/// <summary>
		/// Converts string value to enumeration member value.
		/// Supports defects in which members are listed with delimiters.
		/// </summary>
		/// <param name="value"> String value to convert to enumeration.</param>
		/// <param name="enumType"> Type of enumeration.</param>
		/// <returns> Enumeration value instance.</returns>
		public static object ConvertEnumFromString(string value, Type enumType)
		{
			// Very tricky implementation of automatic converting of defective enumerations.
			try
			{
				// Null maps to the member with value zero when one exists; otherwise it is an
				// error.
				if (null == value)
				{
					if (Enum.IsDefined(enumType, 0))
						return Enum.ToObject(enumType, 0);
                    
					throw new ArgumentNullException("value", string.Format("Enumeration '{0}' do not have default value to convert from null.", enumType.FullName));
				}
                
				// Try to convert using regular enumeration conversion tools.
				if (-1 == value.IndexOf("|") && -1 == value.IndexOf(","))
					return Enum.Parse(enumType, value);
                
				// Try delimited approach.
				string[] variants = (-1 == value.IndexOf("|")
					? value.Split(new char[]{','})
					: value.Split(new char[]{'|'}));
                
				object enumValue = Activator.CreateInstance(enumType);
                
				ulong ulongValue = 0;
				// Parse enumeration values:
				foreach(string variant in variants)
				{
					// Flags are combined with OR, e.g. members 1 and 4 give 5; each name is
					// trimmed before parsing.
					ulongValue |= System.Convert.ToUInt64(Enum.Parse(enumType, variant.Trim()));
				}
				return Enum.ToObject(enumType, ulongValue);
			}
			catch
			{
				// Any failure above, including the null case, is retried as a plain number, e.g.
				// "5" gives the enum value 5.
				try // Let's consider value as serialized enumeration.
				{
					ulong val = ulong.Parse(value);
					return Enum.ToObject(enumType, val);
				}
				catch
				{
					// Every failure, not only null, is reported as ArgumentNullException with the
					// value in the message.
					throw new ArgumentNullException("value", string.Format("Value '{0}' is not defined in '{1}' enumeration.", value, enumType.FullName));
				}
            
			}
		}


		/// <summary>
		/// Converts value to string.
		/// </summary>
    /// <param name="value"> Value to be converted.</param>
    /// <returns> Converted value.</returns>
    public static string ToString(object value)
    {
        // Null stays null here, while Convert turns null into "" for string.
        if (value == null)
            return null;

        if (value is string)
            return value as string;

        return Convert(value, typeof(string)) as string;
    }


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


    public static string ToString(TimeSpan value)
    {
        // The shared TimeSpan converter formats the value.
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
    /// Converts string to required type.
    /// </summary>
    /// <param name="value"> Value to be converted.</param>
    /// <returns> Converted value.</returns>
    public static bool ToBoolean(string value)
    {
        bool val = false;
        // Null or empty input yields false instead of an exception.
        if (value != null && value.Length > 0)
            val = bool.Parse(value);

        return val;
    }


    /// <summary>
    /// Converts string to required type.
    /// </summary>
    /// <param name="value"> Value to be converted.</param>
    /// <returns> Converted value.</returns>
    public static int ToInt32(string value)
    {
        int val = 0;
        if (value != null && value.Length > 0)
            val = int.Parse(value);

        return val;
    }


    /// <summary>
    /// Converts string to required type.
    /// </summary>
    /// <param name="value"> Value to be converted.</param>
    /// <returns> Converted value.</returns>
    public static double ToDouble(string value)
    {
        double val = 0;
        // Null or empty gives 0; otherwise parsed with invariant culture.
        if (value != null && value.Length > 0)
            val = double.Parse(value, CultureInfo.InvariantCulture);

        return val;
    }


    /// <summary>
    /// Determines whether value of specified type can be converted to target type.
    /// </summary>
    /// <param name="sourceType"> Source value type.</param>
    /// <param name="targetType"> Target value type.</param>
    /// <returns>
    /// 	<c>true</c> if conversion is possible; otherwise, <c>false</c>.
    /// </returns>
    public static bool CanConvert(Type sourceType, Type targetType)
    {
        return CanConvert(sourceType, targetType, true);
    }



    /// <summary>
    /// Determines whether the specified source type can be converted to target type.
    /// </summary>
    /// <param name="sourceType"> Source type.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="checkImplicitConversion"> If true - will check if value can be changed using ChangeType method.</param>
    /// <returns>
    /// 	<c>true</c> if conversion is possible; otherwise, <c>false</c>.
    /// </returns>
    public static bool CanConvert(Type sourceType, Type targetType, bool checkImplicitConversion)
    {
        if (sourceType == null)
            throw new ArgumentNullException("sourceType");

        if (targetType == null)
            throw new ArgumentNullException("targetType");

        if (sourceType == targetType)
            return true;

        // Primitives, DateTime, TimeSpan and decimal always count as convertible to string,
        // matching Convert.
        if ((sourceType.IsPrimitive || sourceType == typeof(DateTime)
            || sourceType == typeof(TimeSpan) || sourceType == typeof(decimal))
            && targetType == typeof(string))
            return true;

        // Reported as convertible by type alone; parsing an actual string may still fail.
        if (sourceType == typeof(string) && targetType.IsPrimitive)
            return true;

        TypeConverter srcTypeConverter = null;
        TypeConverter dstTypeConverter = null;

        // If the value is subclass of targetType already, no need to convert:
        if (targetType.IsAssignableFrom(sourceType))
            return true;


        // Get type converter from the known type converters:
        srcTypeConverter = Convertion.GetTypeConverter(sourceType);

        if (srcTypeConverter == null)
            dstTypeConverter = Convertion.GetTypeConverter(targetType);

        if (srcTypeConverter == null && dstTypeConverter == null)
        {
            // None of known type converters found.

            // Check implicit conversion (ChangeType)?
            if (!checkImplicitConversion)
                return false;

            ImplicitConverter implicitConverter = new ImplicitConverter(sourceType);

            // Check change type:
            if (implicitConverter.CanConvertTo(targetType))
                return true;

            // Check if can adjust:
            implicitConverter = new ImplicitConverter(targetType);

            if (implicitConverter.CanConvertFrom(sourceType))
                return true;

            return false;
        }


        // Mirrors Convert: the source converter is asked first, the target converter only if the
        // source has none.
        if (srcTypeConverter != null)
            return srcTypeConverter.CanConvertTo(targetType);

        // Return "checking informative" result.
        return dstTypeConverter.CanConvertFrom(sourceType);
    }



    /// <summary>
    /// Determines whether the specified src value can be converted to target type instance.
    /// </summary>
    /// <param name="value">Source value.</param>
    /// <param name="targetType">Target type.</param>
    /// <returns>
    /// 	<c>true</c> if conversion is allowed; otherwise, <c>false</c>.
    /// </returns>
    public static bool CanConvert(object value, Type targetType)
    {
        // This overload does not check ChangeType conversions, unlike CanConvert for two types.
        return CanConvert(value, targetType, false);
    }
    



    /// <summary>
    /// Determines whether the specified src value can be converted to target type instance.
    /// </summary>
    /// <param name="value">Source value.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="checkImplicitConversion"> If true - will check if value can be changed using ChangeType method.</param>
    /// <returns>
    /// 	<c>true</c> if conversion is allowed; otherwise, <c>false</c>.
    /// </returns>
    public static bool CanConvert(object value, Type targetType, bool checkImplicitConversion)
    {
        if (targetType == null)
            throw new ArgumentNullException("targetType");

        // If value can be casted using "is" keyword:
        if (value != null && targetType.IsAssignableFrom(value.GetType()))
            return true;

        // If can convert using types:
        if (CanConvert(value == null ? typeof(object) : value.GetType(), targetType, checkImplicitConversion))
            return true;

        // Null can only become a reference type.
        if(value == null)
            return !targetType.IsPrimitive && !targetType.IsValueType;

        Type valueType = value.GetType();

        // Primitives, DateTime and TimeSpan are accepted here even when no conversion path was
        // found above.
        if(valueType.IsPrimitive || valueType == typeof(DateTime)
            || valueType == typeof(TimeSpan))
            return true;

        return false;
    }

		#endregion
	}
}
