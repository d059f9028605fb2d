using System;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Drawing;

namespace Alnotor.DataCollection
{
	/// <summary>
	/// Implements static convertion utilities.
	/// </summary>
	public sealed class Convertion
	{
		/// <summary>
		/// Holds an instance of time span converter.
		/// </summary>
		private static TimeSpanConverter timeSpanConverter = new TimeSpanConverter();
		/// <summary>
		/// Holds an instance of DateTime converter.
		/// </summary>
		private static DateTimeConverter dateTimeConverter = new DateTimeConverter();
		/// <summary>
		/// Holds an instance of GUID converter.
		/// </summary>
		private static GuidConverter guidConverter = new GuidConverter();
		/// <summary>
		/// Holds an instance of CultureInfo converter.
		/// </summary>
		private static CultureInfoConverter cultureInfoConverter = new CultureInfoConverter();
		/// <summary>
		/// Holds an instance of Color converter.
		/// </summary>
		private static ColorConverter colorConverter = new ColorConverter();
		/// <summary>
		/// Holds an instance of Font converter.
		/// </summary>
		private static FontConverter fontConverter = new FontConverter();

		/// <summary>
		/// Holds the number of exceptions occured during convertions.
		/// </summary>
		/// <remarks>
		/// Primarily this feature is used for debugging purposes.
		/// </remarks>
		public static int exceptionsHitCount = 0;

		private static Hashtable typeConverters = new Hashtable();
		/// <summary>
		/// Holds every type for which a converter lookup has run, including ones that yielded none,
		/// so GetTypeConverter scans attributes only once per type.
		/// </summary>
		private static Hashtable typeConvertersTried = new Hashtable();

		/// <summary>
		/// CultureInfo.InvariantCulture instance.
		/// </summary>
		private static IFormatProvider provider = CultureInfo.InvariantCulture;

		
		private Convertion()
		{
		}


		/// <summary>
		/// Seeds the known converters and marks those types as tried so GetTypeConverter returns
		/// them without an attribute lookup.
		/// </summary>
		static Convertion()
		{
			typeConverters.Add(typeof(TimeSpan), timeSpanConverter);
			typeConverters.Add(typeof(DateTime), dateTimeConverter);
			typeConverters.Add(typeof(Guid), guidConverter);
			typeConverters.Add(typeof(CultureInfo), cultureInfoConverter);
			typeConverters.Add(typeof(Color), colorConverter);
			typeConverters.Add(typeof(Font), fontConverter);
			typeConverters.Add(typeof(Version), new VersionConverter());
			typeConvertersTried.Add(typeof(TimeSpan), null);
			typeConvertersTried.Add(typeof(DateTime), null);
			typeConvertersTried.Add(typeof(Guid), null);
			typeConvertersTried.Add(typeof(CultureInfo), null);
			typeConvertersTried.Add(typeof(Color), null);
			typeConvertersTried.Add(typeof(Font), null);
			typeConvertersTried.Add(typeof(Version), null);
		}


		/// <summary>
		/// Overrides a type converter for some .NET type.
		/// </summary>
		public static void AddTypeConverter(Type type, TypeConverter typeConverter)
		{
			if (type == null) throw new System.ArgumentNullException("type");
			if (typeConverter == null) throw new System.ArgumentNullException("typeConverter");

			typeConverters[type] = typeConverter;
		}

		/// <summary>
		/// Returns a type converter for specified .NET type.
		/// </summary>
		/// <param name="type">A .NET type to get type converter for.</param>
		/// <returns>TypeConverter instance or <c>null</c> if specified type has not type converter defined.</returns>
		public static TypeConverter GetTypeConverter(Type type)
		{
			if (type == null) throw new System.ArgumentNullException("type");

			TypeConverter typeConverter = typeConverters[type] as TypeConverter;
			if (typeConverter != null)
					return typeConverter;

			// check up the list of types that already has been tried
			if (typeConvertersTried.Contains(type))
				return null;

			// handle the case of the enumeration
			if (type.IsEnum) return new EnumConverter(type);

			// otherwise establish a new convertion mapping between the type and its type converter
			typeConvertersTried[type] = null;
			typeConverter = GetTypeConverterInstance(type);
			if (typeConverter == null)
				return null;

			typeConverters[type] = typeConverter;
			return typeConverter;
		}


		private static TypeConverter GetTypeConverterInstance(Type type)
		{
			// check the type converter attribute
			TypeConverterAttribute attribute = GetAttribute(type);
			if (attribute == null)
				return null;

			// Type.GetType finds only assembly-qualified names or types in the calling assembly or
			// mscorlib, so the declaring type's assembly is searched next.
			Type converterType = Type.GetType(attribute.ConverterTypeName, false);
			if (converterType == null)
			{
				converterType = type.Assembly.GetType(attribute.ConverterTypeName, false);
				if (converterType == null)
					return null;
			}
			// Throws if the converter type has no public parameterless constructor; a type that
			// does not derive from TypeConverter yields null.
			TypeConverter typeConverter = Activator.CreateInstance(converterType) as TypeConverter;
			return typeConverter;
		}

		private static TypeConverterAttribute GetAttribute(Type type)
		{
			// Inherited attributes count as well, and only the first one found is used.
			object[] attributes = Attribute.GetCustomAttributes(type, typeof(TypeConverterAttribute), true);
			if (attributes == null || attributes.Length == 0)
				return null;
			return attributes[0] as TypeConverterAttribute;
		}


		/// <summary>
		/// Converts specified object to some .NET type using the standard .NET conversion mechanism.
		/// </summary>
		/// <param name="value">A value of object to convert.</param>
		/// <param name="targetType">A type to convert to.</param>
		/// <returns>Converted object.</returns>
		public static object Convert(object value, Type targetType)
		{
			if (targetType == null) throw new System.ArgumentNullException("targetType");

			// A null value becomes an empty string, not null, when the target is string.
			if (value == null && targetType == typeof(string))
				return "";

			// Null passes through for reference targets; for value targets it goes on to the
			// converter and ChangeType paths below.
			if (value == null
                && targetType.IsValueType == false)
				return null;

			if (value is string)
			{
				if (targetType == typeof(string))
					return value;
                string stringValue = value as string;

                // Only these target types are parsed directly, with the invariant culture except
                // bool; other targets fall through to the converter lookup.
                if (targetType == typeof(int))
                    return System.Int32.Parse(stringValue, provider);
                if (targetType == typeof(double))
                    return System.Double.Parse(stringValue, provider);
                if (targetType == typeof(decimal))
                    return System.Decimal.Parse(stringValue, provider);
                if (targetType == typeof(bool))
                    return bool.Parse(stringValue);
                if (targetType == typeof(DateTime))
                    return System.DateTime.Parse(stringValue, CultureInfo.InvariantCulture);
                
            }

			if (targetType == typeof(string))
			{
				// Doubles and floats are formatted with the invariant culture so the decimal
				// separator does not follow the current culture; other primitives use their
				// default ToString.
				if (value.GetType().IsPrimitive)
				{
					if (value is double)
						return ((double)value).ToString(CultureInfo.InvariantCulture);
					if (value is float)
						return ((float)value).ToString(CultureInfo.InvariantCulture);
					return value.ToString();
				}

				if (value is DateTime)
					return ((DateTime)value).ToString("s"); // in sortable format

                if (value is decimal)
                    return ((decimal)value).ToString(CultureInfo.InvariantCulture);
			}

			if (value != null && value.GetType() == targetType)
				return value;

			TypeConverter sourceConverter = null;
			TypeConverter targetConverter = null;

			if (value != null)
			{
				if (targetType.IsAssignableFrom(value.GetType()))
					return value;

				// The source type's converter is preferred; the target's converter is looked up
				// only when the source has none.
				sourceConverter = GetTypeConverter(value.GetType());			
				if (sourceConverter != null && !sourceConverter.CanConvertTo(targetType)) sourceConverter = null;
			}

			if (sourceConverter == null)
				targetConverter = GetTypeConverter(targetType);

            if (sourceConverter == null && targetConverter == null)
            {
                try
                {
                    // Any failure here, including a null value for a value-type target, is counted
                    // and then handed to the implicit-conversion fallbacks.
                    return System.Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
                }
                catch
                {
                    exceptionsHitCount++;

                    if (value != null)
                    {
                        ImplicitConverter srcImpConv = new ImplicitConverter(value.GetType());
                        if (srcImpConv.CanConvertTo(targetType))
                            return srcImpConv.ConvertTo(value, targetType);
                    }

                    ImplicitConverter dstImpConv = new ImplicitConverter(targetType);
                    // typeof(void) stands for a null source when asking whether the target type
                    // can convert from it.
                    if (dstImpConv.CanConvertFrom(value == null ? typeof(void) : value.GetType()))
                        return dstImpConv.ConvertFrom(value);

                    // As a last resort any non-null value converts to string through its own
                    // ToString.
                    if (targetType == typeof(string) && value != null)
                        return value.ToString();

                    throw new ArgumentException(
                        string.Format("Could not find appropriate type converter to convert {{{0}}} to {{{1}}} instance.",
                        value == null ? "null" : value.GetType().FullName,
                        targetType), 
                        "targetType");
                }
            }

			if (sourceConverter != null)
				return sourceConverter.ConvertTo(value, targetType);
			return targetConverter.ConvertFrom(value);
		}


		/// <summary>
		/// Convers a string into an enumeration value.
		/// </summary>
		/// <param name="value">A string value to convert from.</param>
		/// <param name="enumType">A type of enumeration to convert to.</param>
		/// <returns></returns>
		/// <remarks>
		/// Calling this method is equivalent to calling <c>Enum.Parse</c> method, with a slight difference.
		/// For a value equal to <c>null</c>, this method returns the zero value of the enumeration if it is defined.
		/// In contrast to that, a call to <c>Enum.Parse</c>
		/// on null value will result in exception. Also this methods supports the parsing of bitmask enumerations,
		/// in both ways: explicitly mixed flag values and numeric bit values. Consider the example enumeration:
		/// <code>
		/// public enum A
		/// {
		///		A = 0,
		///		B = 1,
		///		C = 2,
		///		D = 3 // = B | C
		///	}
		/// </code>
		/// For the "B, C" and "1, 2" values, the resulting enumeration value will be "D". Moreover, the digit
		/// within the values will be successfully converted to its numeric values.
		/// </remarks>
		public static object ConvertEnumFromString(string value, Type enumType)
		{
			try 
			{
				if (value == null)
				{
					if (Enum.IsDefined(enumType, 0))
						return Enum.ToObject(enumType, 0);

					throw new ArgumentNullException("value", 
						string.Format("Enumeration '{0}' do not have default value to convert from null.", enumType.FullName));
				}

				// Without a separator the whole string goes to Enum.Parse; any failure is caught
				// below and retried as a number.
				if (value.IndexOf("|") == -1 && value.IndexOf(",") == -1)
					return Enum.Parse(enumType, value);

				string[] values;
				// A '|' takes precedence, so "B|C, D" splits only on '|' and "C, D" is passed
				// whole to Enum.Parse.
				if (value.IndexOf("|") != -1)
					values = value.Split('|');
				else 
					values = value.Split(',');
				
				object retValue = Activator.CreateInstance(enumType);

				ulong res = 0;

				// trim the values
				foreach (string val in values)
				{
					// Each part is ORed in as an unsigned 64-bit value, so with B = 1 and C = 2
					// the input "B, C" gives 3.
					res |= System.Convert.ToUInt64(Enum.Parse(enumType, val.Trim()));
				}

				// The result need not be a defined member; ToObject accepts any combined bit
				// pattern.
				return Enum.ToObject(enumType, res);
				
			} 
			catch
			{
				try
				{
					// Fallback for a plain number such as "3"; a null value also fails here and
					// raises the ArgumentNullException below.
					ulong res = ulong.Parse(value);
					return Enum.ToObject(enumType, res);
				}
				catch
				{
					// Every failure, including a bad enumType, is reported as
					// ArgumentNullException with the message below.
					throw new ArgumentNullException("value", 
						string.Format("Value '{0}' is not defined in '{1}' enumeration.", value, enumType.FullName));
				}
			}
		}

		public static string ToString(object value)
		{
			// Unlike Convert, which gives "" for null, this overload returns null for a null
			// value.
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
			// These overloads use the converters' culture-aware ConvertToString, which applies the
			// current culture rather than the invariant one.
			return timeSpanConverter.ConvertToString(value);
		}

		public static string ToString(DateTime value)
		{
			return dateTimeConverter.ConvertToString(value);
		}

		public static string ToString(Guid value)
		{
			return guidConverter.ConvertToString(value);
		}

		public static string ToString(CultureInfo value)
		{
			return cultureInfoConverter.ConvertToString(value);
		}

		public static string ToString(Color value)
		{
			return colorConverter.ConvertToString(value);
		}

		public static string ToString(Font value)
		{
			return fontConverter.ConvertToString(value);
		}

		public static bool ToBoolean(string value)
		{
			// Null or empty input yields false or 0 instead of throwing; other malformed text
			// still throws.
			if (value == null || value.Length == 0)
				return false;

			return bool.Parse(value);
		}

		public static int ToInt32(string value)
		{
			if (value == null || value.Length == 0)
				return 0;

			return int.Parse(value);
		}

		public static double ToDouble(string value)
		{
			if (value == null || value.Length == 0)
				return 0;
			return double.Parse(value, CultureInfo.InvariantCulture);
		}

		public static decimal ToDecimal(object value)
		{
			return global::Alnotor.Convertion.ToDecimal(value);
		}


		public static bool CanConvert(System.Type sourceType, System.Type targetType)
		{
			return Convertion.CanConvert(sourceType, targetType, true);
		}

		public static bool CanConvert(System.Type sourceType, System.Type targetType,
									  bool checkImplicitConversion)
		{
			if (sourceType == null)
				throw new ArgumentNullException("sourceType");

			if (targetType == null)
				throw new ArgumentNullException("targetType");

			if (sourceType == targetType)
				return true;

			// These shortcuts reflect the direct paths inside Convert, so the converter lookup is
			// skipped for them.
			if ((sourceType.IsPrimitive 
				|| sourceType == typeof(DateTime)
				|| sourceType == typeof(TimeSpan)
				|| sourceType == typeof(decimal)) && targetType == typeof(string))
				return true;

			// Reports true for every primitive target, although Convert parses strings directly
			// only into int, double, bool, decimal and DateTime.
			if(sourceType==typeof(string) && targetType.IsPrimitive)
				return true;


			TypeConverter srcConv = null;

			TypeConverter dstConv = null;

			if (targetType.IsAssignableFrom(sourceType))
				return true;

			// Uses the same order as Convert: source converter first, then target converter, so
			// the answer matches the converter Convert would pick.
			srcConv = Convertion.GetTypeConverter(sourceType);
			if (srcConv == null)
				dstConv = Convertion.GetTypeConverter(targetType);

			if (srcConv == null && dstConv == null)
			{
				// ChangeType is not considered here, so a pair Convert could handle through it may
				// still report false.
				if (!checkImplicitConversion)
					return false;

				ImplicitConverter implicitConv = new ImplicitConverter(
					sourceType);

				if (implicitConv.CanConvertTo(targetType))
					return true;

				implicitConv = new ImplicitConverter(targetType);
				if (implicitConv.CanConvertFrom(sourceType))
					return true;

				return false;
			}

			if (srcConv != null)
				return srcConv.CanConvertTo(targetType);
			return dstConv.CanConvertFrom(sourceType);
		}

		public static bool CanConvert(object value, System.Type targetType)
		{
			// Unlike the type overload, this one skips implicit conversions by default.
			return Convertion.CanConvert(value, targetType, false);
		}

		public static bool CanConvert(object value, System.Type targetType,
									  bool checkImplicitConversion)
		{
			if (targetType == null)
				throw new ArgumentNullException("targetType");

			if (value != null)
				if (targetType.IsAssignableFrom(value.GetType()))
					return true;

			// A null value is checked as typeof(object), which is assignable only to object
			// targets.
			if (Convertion.CanConvert(value!=null?value.GetType():typeof(object),
                targetType, checkImplicitConversion))
				return true;

			if (value == null)
				return false;

			System.Type t = value.GetType();

			// Primitive, DateTime and TimeSpan values report true for any target type, even one
			// Convert cannot reach.
			if (t.IsPrimitive
				|| t == (typeof(DateTime))
				|| t == (typeof(TimeSpan)))
				return true;

			return false;
		}


	}
}
