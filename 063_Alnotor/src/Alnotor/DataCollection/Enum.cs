/*
 * Mirrors part of System.Enum using reflection over an enum type's public static fields, which are
 * its named members. GetValues and GetNames build parallel arrays from those fields. Parse caches
 * both arrays per type and matches a name to the value at the same index. ToObject rescans the
 * values on each call and compares them as 64-bit patterns built by ToUInt64Bits. IsDefined passes
 * straight through to System.Enum.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml.Serialization;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.DataCollection
{
    #region Methods

    /// <summary>
    /// Represents <see cref="System.Enum"/> object.
    /// </summary>
    public sealed class Enum
    {
        #region Private

        /// <summary>
        /// Caches filled only by Parse and keyed by the enum Type; both tables are written
        /// together, so a type present in one is present in the other.
        /// </summary>
        private static Hashtable valuesLookup = new Hashtable();
        private static Hashtable namesLookup = new Hashtable();

        private Enum()
        {
        }

        /// <summary>
        /// Turns an enum value into a 64-bit pattern for comparison with a ulong; signed underlying
        /// types are sign-extended, e.g. Int32 -1 becomes Int64 -1 and then 18446744073709551615,
        /// while unsigned types pass through Convert.ToUInt64 unchanged.
        /// </summary>
        private static ulong ToUInt64Bits(object enumValue)
        {
            switch (Convert.GetTypeCode(enumValue))
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return unchecked((ulong) Convert.ToInt64(enumValue));
                default:
                    return Convert.ToUInt64(enumValue);
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Gets an array of enum values.
        /// </summary>
        public static object[] GetValues(Type enumType)
        {
            if (enumType == null) throw new ArgumentNullException("enumType");
            if (!enumType.IsEnum) throw new ArgumentException("Value did not represents an Enum type.", "enumType");

            // GetNames asks for fields with the same flags, and Parse relies on the two arrays
            // lining up by index.
            System.Reflection.FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            System.Enum[] values = new System.Enum[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                values[i] = (System.Enum) fields[i].GetValue(null);
            }
            // The array's runtime type is System.Enum[], so storing a non-enum object into the
            // returned object[] throws ArrayTypeMismatchException.
            return values;
        }

        /// <summary>
        /// Gets an array of enum names.
        /// </summary>
        public static string[] GetNames(Type enumType)
        {
            if (enumType == null) throw new ArgumentNullException("enumType");
            if (!enumType.IsEnum) throw new ArgumentException("Value did not represents an Enum type.", "enumType");

            System.Reflection.FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            string[] names = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                names[i] = fields[i].Name;
            }
            return names;
        }

        /// <summary>
        /// Checks whether value is defined in specified enum type.
        /// </summary>
        public static bool IsDefined(Type enumType, object value)
        {
            return System.Enum.IsDefined(enumType, value);
        }

        /// <summary>
        /// Parses a string to retrive enum value.
        /// </summary>
        public static object Parse(Type enumType, string value)
        {
            if (value == null) throw new ArgumentNullException("value");

            // Do a lookups
            object[] values = valuesLookup[enumType] as object[];
            string[] names = namesLookup[enumType] as string[];

            // Do caching (if needed)
            if (values == null)
            {
                values = GetValues(enumType);
                names = GetNames(enumType);
                valuesLookup[enumType] = values;
                namesLookup[enumType] = names;
            }

            // Lookup an enum value
            for (int i = 0; i < values.Length; i++)
                if (values[i] != null && names[i] == value) return values[i];

            // Throw an exception
            throw new ArgumentException(string.Format("Cannot parse '{0}' as {1} value.", value, enumType), "enumType");
        }

        /// <summary>
        /// Converts unsigned int64 to enum.
        /// </summary>
        public static object ToObject(Type enumType, ulong value)
        {
            // Lookup an enum value
            object[] values = GetValues(enumType);
            // The first member in field order with matching bits wins, so an alias resolves to the
            // earlier name; a value matching no single member, such as a flag combination, throws.
            foreach (object enumValue in values)
                if (enumValue != null && ToUInt64Bits(enumValue) == value)
                    return enumValue;

            // Throw an exception
            throw new ArgumentException(string.Format("Cannot treat '{0}' as {1} value.", value, enumType), "enumType");
        }
        #endregion
    }
    #endregion
}
