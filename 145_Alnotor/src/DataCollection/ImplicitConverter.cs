/*
 * Converts values to and from one fixed target type by finding its public implicit conversion
 * operators through reflection. Each method makes two searches in turn: first the op_Implicit
 * methods declared on the target type, then those declared on the other type involved, either the
 * value's own type or the destination type. The CanConvert methods only report whether a search
 * finds a match, while the Convert methods invoke the first match statically with the value as its
 * only argument. The string helpers go through the base TypeConverter overloads, which land in
 * these overrides.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Alnotor.DataCollection {

    /// <summary>
    /// Provides the common convert logic.
    /// </summary>
    public class ImplicitConverter : TypeConverter {
        /// <summary>
        /// The target type, set once at construction and never null; every first search in this
        /// class looks on it.
        /// </summary>
        private Type type;

        ///<summary>
        /// Implicit Converter
        ///</summary>
        ///<param name="type"></param>
        public ImplicitConverter(Type type) {
            if (type == null) {
                throw new ArgumentNullException("type");
            }
            this.type = type;
        }

        ///<summary>
        /// Can Convert From
        ///</summary>
        ///<param name="context"></param>
        ///<param name="sourceType"></param>
        ///<returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == null) {
                throw new ArgumentNullException("sourceType");
            }
            // First search: an operator on the target type matches only if it returns the target
            // type and takes exactly one parameter of exactly sourceType, so a base type or
            // interface of sourceType does not match.
            MemberInfo[] members = type.GetMember("op_Implicit", BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
            foreach (MethodInfo method in members) {
                ParameterInfo[] plist = method.GetParameters();
                if (method.ReturnType == type && plist != null && plist.Length == 1 && plist[0].ParameterType == sourceType) {
                    return true;
                }
            }
            // Second search: any op_Implicit declared on sourceType that returns the target type
            // counts, and its parameter type is not checked.
            MemberInfo[] members2 = sourceType.GetMember("op_Implicit", BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
            foreach (MethodInfo method in members2) {
                if (method.ReturnType == type) {
                    return true;
                }
            }
            return false;
        }

        ///<summary>
        /// Can Convert To
        ///</summary>
        ///<param name="context"></param>
        ///<param name="destinationType"></param>
        ///<returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == null) {
                throw new ArgumentNullException("destinationType");
            }
            // This first search accepts any operator on the target type whose return type is
            // destinationType, and its parameter is not checked.
            MemberInfo[] members = type.GetMember("op_Implicit", BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
            foreach (MethodInfo method in members) {
                if (method.ReturnType == destinationType) {
                    return true;
                }
            }
            // Operators declared on destinationType count only when they take exactly the target
            // type.
            MemberInfo[] members2 = destinationType.GetMember("op_Implicit", BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
            foreach (MethodInfo method in members2) {
                ParameterInfo[] plist = method.GetParameters();
                if (method.ReturnType == destinationType && plist != null && plist.Length == 1 && plist[0].ParameterType == type) {
                    return true;
                }
            }
            return false;
        }

        ///<summary>
        /// Convert From
        ///</summary>
        ///<param name="context"></param>
        ///<param name="culture"></param>
        ///<param name="value"></param>
        ///<returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            MemberInfo[] members = type.GetMember("op_Implicit", BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
            // A null value is matched as if it were of type object, so the first search only finds
            // an operator whose parameter is exactly object, and the second search then looks on
            // object itself.
            Type valueType = (value == null) ? typeof(object) : value.GetType();
            foreach (MethodInfo method in members) {
                ParameterInfo[] plist = method.GetParameters();
                // Example: if the target type declares an implicit operator from double and value
                // is 2.5, valueType is double, the parameter matches, and the operator is invoked
                // with 2.5.
                if (method.ReturnType == type && plist != null && plist.Length == 1 && plist[0].ParameterType == valueType) {
                    return method.Invoke(null, new object[] { value });
                }
            }
            MemberInfo[] members2 = valueType.GetMember("op_Implicit", BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
            foreach (MethodInfo method in members2) {
                if (method.ReturnType == type) {
                    return method.Invoke(null, new object[] { value });
                }
            }
            // When nothing matches, an InvalidCastException is thrown.
            throw new InvalidCastException(string.Format("Cannot cast from {0} to {1}.", (value == null) ? "null" : value.ToString(), type));
        }

        ///<summary>
        /// Convert From String
        ///</summary>
        ///<param name="value"></param>
        ///<returns></returns>
        public object ConvertFromString(string value) {
            // The base ConvertFrom(object) overload calls the override above with no context and
            // the current culture, so the string goes through the same two searches as any other
            // value.
            return this.ConvertFrom(value);
        }

        ///<summary>
        /// Convert To
        ///</summary>
        ///<param name="context"></param>
        ///<param name="culture"></param>
        ///<param name="value"></param>
        ///<param name="destinationType"></param>
        ///<returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == null) {
                throw new ArgumentNullException("destinationType");
            }
            MemberInfo[] members = type.GetMember("op_Implicit", BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
            foreach (MethodInfo method in members) {
                // The value is passed unchanged to the first operator that returns
                // destinationType; later candidates are not tried.
                if (method.ReturnType == destinationType) {
                    return method.Invoke(null, new object[] { value });
                }
            }
            MemberInfo[] members2 = destinationType.GetMember("op_Implicit", BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
            foreach (MethodInfo method in members2) {
                ParameterInfo[] plist = method.GetParameters();
                if (method.ReturnType == destinationType && plist != null && plist.Length == 1 && plist[0].ParameterType == type) {
                    return method.Invoke(null, new object[] { value });
                }
            }
            // As in ConvertFrom, a failed conversion throws an InvalidCastException.
            throw new InvalidCastException(string.Format("Cannot cast from {0} to {1}.", (value == null) ? "null" : value.ToString(), destinationType));
        }

        ///<summary>
        /// Convert to String
        ///</summary>
        ///<param name="value"></param>
        ///<returns></returns>
        public string ConvertToString(object value) {
            // When no operator yields a string, the value's own ToString is used and null becomes
            // an empty string, rather than reaching the exception at the end of ConvertTo.
            if (!this.CanConvertTo(typeof(string))) {
                return value == null ? string.Empty : value.ToString();
            }
            // The base overload calls the ConvertTo override above with a null context and the
            // current culture.
            return this.ConvertTo(value, typeof(string)) as string;
        }
    }

}
