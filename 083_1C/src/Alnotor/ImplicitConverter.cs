using System;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;

namespace Alnotor
{
    /// <summary>
    /// Provides generic type converter for objects with implicit casting to types other than sourceType and specificType.
    /// </summary>
    public class ImplicitConverter : TypeConverter
    {
        /// <summary>
        /// the type that can be converted into
        /// </summary>
        private Type type;

        /// <summary>
        /// Create new converter into specified type.
        /// </summary>
        /// <param name="type">the type that can be converted into</param>
        public ImplicitConverter(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            this.type = type;
        }

        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext">ITypeDescriptorContext</see> that provides a format context.</param>
        /// <param name="sourceType">A <see cref="Type">Type</see> that represents the type you wish to convert from.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <exception cref="ArgumentNullException">sourceType is null.</exception>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Matches need exact types. A parameter declared as a base type or interface of
            // sourceType does not count; for example, an operator from object is not found for a
            // string source.
            if (sourceType == null)
                throw new ArgumentNullException("sourceType");

            foreach (MemberInfo mi in type.GetMember(
                "op_Implicit",
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.Instance))
            {
                MethodInfo m = (MethodInfo)mi;
                ParameterInfo[] pi = m.GetParameters();
                if (m.ReturnType == type && pi != null && pi.Length == 1 && pi[0].ParameterType == sourceType)
                    return true;
            }

            // Operators declared on the source type are accepted on return type alone. Their
            // parameter type is not checked.
            foreach (MemberInfo mi in sourceType.GetMember(
                "op_Implicit",
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.Instance))
            {
                MethodInfo m = (MethodInfo)mi;
                if (m.ReturnType == type)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext">ITypeDescriptorContext</see> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="Type">Type</see> that represents the type you wish to convert to.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <exception cref="ArgumentNullException">destinationType is null.</exception>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // The first loop is checked on return type alone. The second loop requires the single
            // parameter to be exactly type.
            if (destinationType == null)
                throw new ArgumentNullException("destinationType");

            foreach (MemberInfo mi in type.GetMember(
                "op_Implicit",
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.Instance))
            {
                MethodInfo m = (MethodInfo)mi;
                if (m.ReturnType == destinationType)
                    return true;
            }

            foreach (MemberInfo mi in destinationType.GetMember(
                "op_Implicit",
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.Instance))
            {
                MethodInfo m = (MethodInfo)mi;
                ParameterInfo[] pi = m.GetParameters();
                if (m.ReturnType == destinationType && pi != null && pi.Length == 1 && pi[0].ParameterType == type)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Converts the given value to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext">ITypeDescriptorContext</see> that provides a format context.</param>
        /// <param name="culture">The <see cref="CultureInfo">CultureInfo</see> to use as the current culture.</param>
        /// <param name="value">The <see cref="Object">Object</see> to convert.</param>
        /// <returns>
        /// An Object that represents the converted value.
        /// </returns>
        /// <exception cref="NotSupportedException">The conversion cannot be performed.</exception>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The operator declared on the target type is tried first, then one declared on the
            // value's own type.
            foreach (MemberInfo mi in type.GetMember(
                "op_Implicit",
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.Instance))
            {
                MethodInfo m = (MethodInfo)mi;
                ParameterInfo[] pi = m.GetParameters();
                // A null value is matched as object, so only an operator taking object accepts
                // null.
                if (m.ReturnType == type && pi != null && pi.Length == 1 && pi[0].ParameterType == (value == null ? typeof(object) : value.GetType()))
                    return m.Invoke(null, new object[] { value });
            }

            // For null this searches System.Object, which declares no op_Implicit.
            foreach (MemberInfo mi in (value == null ? typeof(object) : value.GetType()).GetMember(
                "op_Implicit",
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.Instance))
            {
                MethodInfo m = (MethodInfo)mi;
                if (m.ReturnType == type)
                    return m.Invoke(null, new object[] { value });
            }

            throw new InvalidCastException(String.Format("Cannot cast from {0} to {1}.", value == null ? "null" : value.ToString(), type));
        }

        /// <summary>
        /// Converts the given string value to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <returns>
        /// An <see cref="Object">Object</see> that represents the converted value.
        /// </returns>
        /// <exception cref="NotSupportedException">The conversion cannot be performed.</exception>
        public object ConvertFromString(string value)
        {
            // base.ConvertFrom calls the virtual ConvertFrom above with a null context and
            // culture. A string therefore converts only through an implicit operator that takes
            // string.
            return base.ConvertFrom(value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext">ITypeDescriptorContext</see> that provides a format context.</param>
        /// <param name="culture">A <see cref="CultureInfo">CultureInfo</see>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="Object">Object</see> to convert.</param>
        /// <param name="destinationType">The <see cref="Type">Type</see> to convert the <paramref name="value">value</paramref> parameter to.</param>
        /// <returns>
        /// An <see cref="Object">Object</see> that represents the converted value.
        /// </returns>
        /// <exception cref="ArgumentNullException">If the <paramref name="destinationType">destinationType</paramref> parameter is a null reference.</exception>
        /// <exception cref="NotSupportedException">The conversion cannot be performed.</exception>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
                throw new ArgumentNullException("destinationType");

            // value is passed as it is. If it does not fit the operator's parameter, Invoke throws
            // ArgumentException.
            foreach (MemberInfo mi in type.GetMember(
                "op_Implicit",
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.Instance))
            {
                MethodInfo m = (MethodInfo)mi;
                if (m.ReturnType == destinationType)
                    return m.Invoke(null, new object[] { value });
            }

            foreach (MemberInfo mi in destinationType.GetMember(
                "op_Implicit",
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.Instance))
            {
                MethodInfo m = (MethodInfo)mi;
                ParameterInfo[] pi = m.GetParameters();
                if (m.ReturnType == destinationType && pi != null && pi.Length == 1 && pi[0].ParameterType == type)
                    return m.Invoke(null, new object[] { value });
            }

            throw new InvalidCastException(String.Format("Cannot cast from {0} to {1}.", value == null ? "null" : value.ToString(), destinationType));
        }

        /// <summary>
        /// Converts <paramref name="value">value</paramref> to string
        /// </summary>
        /// <param name="value">the object to convert</param>
        /// <returns>converted string</returns>
        public string ConvertToString(object value)
        {
            // base.CanConvertTo and base.ConvertTo dispatch to the overrides in this class. String
            // output therefore comes only through an implicit operator between type and string.
            // Otherwise ToString is used, and null gives an empty string.
            if (!base.CanConvertTo(typeof(string)))
                return value == null ? string.Empty : value.ToString();

            return base.ConvertTo(value, typeof(string)) as string;
        }
    }
}
