/*
 * A MethodInfo that exposes an existing method under a different name and declaring type.
 * Parameters, return type, attributes, calling convention, custom attributes and invocation are
 * all forwarded to the wrapped method. DeclaringType and ReflectedType both report the supplied
 * type. GetBaseDefinition, the implementation flags and MethodHandle return fixed values instead
 * of the real method's.
 */
using System;
using System.Reflection;

namespace Alnotor.Warehouse
{
	public class ProxyMethodInfo : MethodInfo
	{
		MethodInfo realMethod;
		Type declaringType;
		string name;

		/// <summary>
		/// realMethod must be non-null, since most members dereference it.
		/// </summary>
		public ProxyMethodInfo(Type declaringType, string name, MethodInfo realMethod)
		{
			this.name = name;
			this.realMethod = realMethod;
			this.declaringType = declaringType;
		}

		#region
		public override Type DeclaringType
		{
			get
			{
				return declaringType;
			}
		}

		public override Type ReflectedType
		{
			get
			{
				// Reports the supplied type, the same as DeclaringType, rather than the type the
				// method was obtained from.
				return declaringType;
			}
		}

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

		public override string ToString()
		{
			// For a wrapped method returning Int32 and named "Foo", this gives "System.Int32
			// Foo(...)".
			if (this.ReturnType != null)
				return this.ReturnType.ToString() + " " + this.Name + "(...)";
			else
				return "void " + this.Name +"(...)";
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
			get
			{
				return realMethod.Attributes;
			}
		}

		public override CallingConventions CallingConvention
		{
			get
			{
				return realMethod.CallingConvention;
			}
		}

		public override string Name
		{
			get
			{
				return name;
			}
		}

		public override object Invoke(object obj, BindingFlags invokeAttr, Binder binder, object[] parameters, System.Globalization.CultureInfo culture)
		{
			// Calls the wrapped method itself, so obj must suit that method's own declaring type,
			// not the proxy's declaringType.
			return realMethod.Invoke(obj, invokeAttr, binder, parameters, culture);
		}

		public override object[] GetCustomAttributes(bool inherit)
		{
			return realMethod.GetCustomAttributes(inherit);
		}

		public override object[] GetCustomAttributes(Type attributeType, bool inherit)
		{
			return realMethod.GetCustomAttributes(attributeType, inherit);
		}

		public override bool IsDefined(Type attributeType, bool inherit)
		{
			return realMethod.IsDefined(attributeType, inherit);
		}

		public override MethodImplAttributes GetMethodImplementationFlags()
		{
			// Returns the CodeTypeMask constant whatever the wrapped method's flags are.
			return MethodImplAttributes.CodeTypeMask;
		}

		public override RuntimeMethodHandle MethodHandle
		{
			get
			{
				// A default RuntimeMethodHandle, which refers to no method.
				return new RuntimeMethodHandle();
			}
		}
		#endregion
	}
}
