/*
 * Presents an existing method under another name. It is a MethodInfo that reports the given name
 * and declaring type but forwards the return type, parameters, attributes and calling convention
 * to the wrapped method. Calls go through Invoke, which passes the target and arguments through
 * Unpack and the result through Pack, so callers see the alias while the real method does the
 * work.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;

namespace _1C
{
	/// <summary>
	/// Прокси-класс для псевдонимов методов
	/// </summary>
	[ComVisible(false)]
	internal class ProxyMethodInfo : MethodInfo
	{
		/// <summary>
		/// The method that actually runs and supplies the parameters, return type and attributes;
		/// name is only the alias shown to callers.
		/// </summary>
		private MethodInfo realMethod;
		private Type declaringType;
		private string name;

		public ProxyMethodInfo(Type declaringType, string name, MethodInfo realMethod)
		{
			this.name = name;
			this.realMethod = realMethod;
			this.declaringType = declaringType;
		}
		
		#region MethodInfo Members

		/// <summary>
		/// Reports the type passed to the constructor rather than the real method's declaring type,
		/// so a base-class method shown under an alias appears to belong to the proxied type.
		/// </summary>
		public override Type DeclaringType
		{
			get
			{
				return this.declaringType;
			}
		}

		public override Type ReflectedType
		{
			get
			{
				return this.declaringType;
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
			if(ReturnType != null)
				return ReturnType.ToString() + " " + Name + "(...)";
			else
				return "void " + Name + "(...)";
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

		public override System.Reflection.CallingConventions CallingConvention
		{
			get
			{
				return realMethod.CallingConvention;
			}
		}

		/// <summary>
		/// Returns the alias given to the constructor, which is what ToString and name lookups in
		/// the cached method list see.
		/// </summary>
		public override string Name
		{
			get 
			{
				return this.name;
			}
		}

		/// <summary>
		/// The target and arguments pass through Unpack before they reach the real method, and its
		/// result passes through Pack.
		/// </summary>
		public override Object Invoke(
			Object obj, 
			BindingFlags invokeAttr,
			Binder binder, 
			Object[] parameters, 
			CultureInfo culture)
		{
			return realMethod.Invoke(
				obj.Unpack(), 
				invokeAttr, 
				binder,
				parameters.Unpack(), 
				culture).Pack();
		}

		public override Object[] GetCustomAttributes(bool inherit)
		{
			return realMethod.GetCustomAttributes(inherit);
		}

		public override Object[] GetCustomAttributes(Type attributeType, bool inherit)
		{
			return realMethod.GetCustomAttributes(attributeType, inherit);
		}

		public override Boolean IsDefined(Type attributeType, bool inherit)
		{
			return realMethod.IsDefined(attributeType, inherit);
		}

		public override MethodImplAttributes GetMethodImplementationFlags()
		{
			return MethodImplAttributes.CodeTypeMask;
		}

		public override RuntimeMethodHandle MethodHandle 
		{ 
			get 
			{
				return new RuntimeMethodHandle();
			}
		}

		#endregion

		
	}
}
