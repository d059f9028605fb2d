/*
 * Wrap a real MethodInfo or PropertyInfo under a chosen name and declaring type: Name,
 * DeclaringType and ReflectedType come from the constructor arguments, while return and property
 * types, parameters, accessors, attributes, invocation and value access go to the wrapped member.
 * Reflection-driven callers therefore see the member under the alias, but calls still run the real
 * code against the real target object. The method proxy answers a few members itself instead of
 * forwarding: it has no base definition, an empty method handle and a fixed implementation-flags
 * value.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Alnotor.Reflect
{
    public class ProxyMethodInfo : MethodInfo
    {
        private MethodInfo realMethod;
        private Type declaringType;
        private string name;

        /// <summary>
        /// Nothing is checked here; a null realMethod fails only when a forwarded member is first
        /// used.
        /// </summary>
        public ProxyMethodInfo(Type declaringType, string name, MethodInfo realMethod)
        {
            this.name = name;
            this.realMethod = realMethod;
            this.declaringType = declaringType;
        }

        public override Type DeclaringType
        {
            get { return declaringType; }
        }

        public override Type ReflectedType
        {
            get { return declaringType; }
        }

        /// <summary>
        /// No base definition is reported, so a caller walking the override chain stops at the
        /// proxy.
        /// </summary>
        public override MethodInfo GetBaseDefinition()
        {
            return null;
        }

        public override Type ReturnType
        {
            get
            {
                return realMethod.ReturnType;
            }
        }

        /// <summary>
        /// Shows return type, alias and (...) without parameters: a method aliased Count returning
        /// int prints "System.Int32 Count(...)", and a void method prints System.Void, since
        /// ReturnType is typeof(void) rather than null.
        /// </summary>
        public override string ToString()
        {
            if (ReturnType != null)
            {
                return ReturnType.ToString() + " " + Name + "(...)";
            }
            else
            {
                return "void " + Name + "(...)";
            }
        }

        public override ICustomAttributeProvider ReturnTypeCustomAttributes
        {
            get
            {
                return realMethod.ReturnTypeCustomAttributes;
            }
        }


        public override ParameterInfo[] GetParameters()
        {
            return realMethod.GetParameters();
        }

        public override MethodAttributes Attributes
        {
            get { return realMethod.Attributes; }
        }

        public override CallingConventions CallingConvention
        {
            get { return realMethod.CallingConvention; }
        }

        public override string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Runs the real method, so obj must fit the real method's declaring type, not the type the
        /// proxy reports.
        /// </summary>
        public override object Invoke(object obj, BindingFlags invokeAttr, Binder binder, object[] parameters, System.Globalization.CultureInfo culture)
        {
            return realMethod.Invoke(obj, invokeAttr, binder, parameters, culture);
        }

        public override Object[] GetCustomAttributes(bool inherit)
        {
            return realMethod.GetCustomAttributes(inherit);
        }

        public override Object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return realMethod.GetCustomAttributes(attributeType, inherit);
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            return realMethod.IsDefined(attributeType, inherit);
        }

        public override MethodImplAttributes GetMethodImplementationFlags()
        {
            // A constant, not the wrapped method's flags.
            return MethodImplAttributes.CodeTypeMask;
        }

        public override RuntimeMethodHandle MethodHandle
        {
            // An empty handle; the proxy itself has no runtime method behind it.
            get { return default(RuntimeMethodHandle); }
        }
    }

    /// <summary>
    /// Property counterpart of ProxyMethodInfo; every member except Name, DeclaringType and
    /// ReflectedType is taken from the wrapped property.
    /// </summary>
    public class ProxyPropertyInfo : PropertyInfo
    {
        private PropertyInfo realProperty;
        private Type declaringType;
        private string name;

        /// <summary>
        /// As with the method proxy, a null realProperty fails only on first forwarded use.
        /// </summary>
        public ProxyPropertyInfo(Type declaringType, string name, PropertyInfo realProperty)
        {
            this.name = name;
            this.realProperty = realProperty;
            this.declaringType = declaringType;
        }

        public override Type DeclaringType
        {
            get { return declaringType; }
        }

        public override Type ReflectedType
        {
            get { return declaringType; }
        }

        public override string Name
        {
            get { return name; }
        }

        public override Object[] GetCustomAttributes(bool inherit)
        {
            return realProperty.GetCustomAttributes(inherit);
        }

        public override Object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return realProperty.GetCustomAttributes(attributeType, inherit);
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            return realProperty.IsDefined(attributeType, inherit);
        }


        public override PropertyAttributes Attributes
        {
            get { return realProperty.Attributes; }
        }

        public override Type PropertyType
        {
            get { return realProperty.PropertyType; }
        }

        public override bool CanRead
        {
            get { return realProperty.CanRead; }
        }

        public override bool CanWrite
        {
            get { return realProperty.CanWrite; }
        }

        public override MethodInfo[] GetAccessors(bool nonPublic)
        {
            // The returned accessors are the real getter and setter, still under their real names
            // and declaring type.
            return realProperty.GetAccessors(nonPublic);
        }

        public override MethodInfo GetGetMethod(bool nonPublic)
        {
            return realProperty.GetGetMethod(nonPublic);
        }

        public override MethodInfo GetSetMethod(bool nonPublic)
        {
            return realProperty.GetSetMethod(nonPublic);
        }

        public override ParameterInfo[] GetIndexParameters()
        {
            return realProperty.GetIndexParameters();
        }

        public override Object GetValue(Object obj, Object[] index)
        {
            // Reads from obj as an instance of the real property's type; the alias plays no part.
            return realProperty.GetValue(obj, index);
        }

        public override Object GetValue(Object obj, BindingFlags invokeAttr, Binder binder, Object[] index, System.Globalization.CultureInfo culture)
        {
            return realProperty.GetValue(obj, invokeAttr, binder, index, culture);
        }

        public override MemberTypes MemberType
        {
            get { return realProperty.MemberType; }
        }

        public override void SetValue(Object obj, Object value, Object[] index)
        {
            // Writes go straight to the real property, so a read-only real property stays
            // read-only under the alias.
            realProperty.SetValue(obj, value, index);
        }

        public override void SetValue(Object obj, Object value, BindingFlags invokeAttr, Binder binder, Object[] index, System.Globalization.CultureInfo culture)
        {
            realProperty.SetValue(obj, value, invokeAttr, binder, index, culture);
        }
    }
}
