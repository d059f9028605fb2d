/*
 * Converts values to and from one fixed type by finding and invoking user-defined implicit
 * conversion operators through reflection. Each check and conversion searches the operators
 * declared on the fixed type first, then those declared on the other type, and compares types by
 * exact equality rather than by assignability. The Can methods only report whether such an
 * operator exists, while ConvertFrom and ConvertTo invoke the first match. The string helpers
 * route back through these overrides by way of the TypeConverter base.
 */
namespace Alnotor
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;

    public class ImplicitConverter : TypeConverter
    {
        /// <summary>
        /// The fixed type whose implicit operators are searched; the constructor sets it once and
        /// it is never null.
        /// </summary>
        private Type type;

        public ImplicitConverter(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            this.type = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == null)
                throw new ArgumentNullException("sourceType");

            // First pass: an operator on the fixed type counts only when it returns that type and
            // takes exactly one parameter of exactly sourceType, so a parameter typed as a base
            // class of sourceType does not match.
            foreach (MethodInfo method in type.GetMember("op_Implicit", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                ParameterInfo[] args = method.GetParameters();
                if (method.ReturnType == type && args != null && args.Length == 1 && args[0].ParameterType == sourceType)
                    return true;
            }

            // Second pass: an operator declared on sourceType matches on its return type alone,
            // and its parameter is not checked.
            foreach (MethodInfo method in sourceType.GetMember("op_Implicit", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                if (method.ReturnType == type)
                    return true;
            }

            return false;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == null)
                throw new ArgumentNullException("destinationType");

            foreach (MethodInfo method in type.GetMember("op_Implicit", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                if (method.ReturnType == destinationType)
                    return true;
            }

            foreach (MethodInfo method in destinationType.GetMember("op_Implicit", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                ParameterInfo[] args = method.GetParameters();
                if (method.ReturnType == destinationType && args != null && args.Length == 1 && args[0].ParameterType == type) 
                    return true;
            }

            return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null value is looked up as System.Object, so in the first pass only an operator
            // whose single parameter is object can accept it.
            Type valueType = value == null ? typeof(object) : value.GetType();

            foreach (MethodInfo method in type.GetMember("op_Implicit", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                ParameterInfo[] args = method.GetParameters();

                if (method.ReturnType == type && args != null && args.Length == 1 && args[0].ParameterType == valueType)
                    return method.Invoke(null, new object[] { value });
            }

            foreach (MethodInfo method in valueType.GetMember("op_Implicit", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                if (method.ReturnType == type)
                    return method.Invoke(null, new object[] { value });
            }

            // When nothing matches, an InvalidCastException is thrown.
            throw new InvalidCastException(string.Format("Cannot cast from {0} to {1}.", (value == null) ? "null" : value.ToString(), type));
        }

        /// <summary>
        /// The base ConvertFrom(object) overload calls this class's ConvertFrom override with a
        /// null context and the current culture, so the string is converted only through an
        /// operator that accepts string.
        /// </summary>
        public object ConvertFromString(string value)
        {
            return base.ConvertFrom(value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
                throw new ArgumentNullException("destinationType");

            // The first operator on the fixed type that returns destinationType is invoked,
            // whatever its parameter type.
            foreach (MethodInfo method in type.GetMember("op_Implicit", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                if (method.ReturnType == destinationType)
                    return method.Invoke(null, new object[] { value });
            }

            foreach (MethodInfo method in destinationType.GetMember("op_Implicit", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
            {
                ParameterInfo[] args = method.GetParameters();
                if (method.ReturnType == destinationType && args != null && args.Length == 1 && args[0].ParameterType == type)
                    return method.Invoke(null, new object[] { value });
            }

            // As in ConvertFrom, a failed conversion throws an InvalidCastException.
            throw new InvalidCastException(string.Format("Cannot cast from {0} to {1}.", (value == null) ? "null" : value.ToString(), destinationType));
        }

        public string ConvertToString(object value)
        {
            // Both base calls dispatch to the CanConvertTo and ConvertTo overrides above, so an
            // implicit operator to string is used when one exists. Otherwise ToString is used, and
            // null becomes an empty string.
            if (base.CanConvertTo(typeof(string)))
                return base.ConvertTo(value, typeof(string)) as string;
            else
                return (value == null) ? string.Empty : value.ToString();
        }
    }
}
