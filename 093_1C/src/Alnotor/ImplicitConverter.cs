/*
 * A TypeConverter whose conversions are the public op_Implicit operators of the wrapped type or of
 * the other type involved. It finds them by reflection on every call and caches nothing. Each Can
 * method searches the same two places in the same order as the matching Convert method, which
 * invokes the operator it finds as a static method. Convertion creates it as a last resort after
 * IConvertible conversion fails, and Convertion.Convert may cache it as a type's converter.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;

namespace Alnotor
{
	public class ImplicitConverter : System.ComponentModel.TypeConverter
	{
		/// <summary>
		/// The type whose own operators, or whose counterpart's operators, are searched; set once
		/// in the constructor and never null.
		/// </summary>
		private Type type;
		
		public ImplicitConverter(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			this.type = type;
		}
		
		/// <summary>
		/// On the wrapped type, an operator must return it and take exactly sourceType, so a
		/// derived parameter type does not match. On sourceType only the return type is checked.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == null)
			{
				throw new ArgumentNullException("sourceType");
			}
			
			foreach (MemberInfo member in this.type.GetMember("op_Implicit", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
			{
				MethodInfo method = (MethodInfo)member;
				ParameterInfo[] paramInfos = method.GetParameters();
				if (method.ReturnType == this.type && paramInfos != null && paramInfos.Length == 1 && paramInfos[0].ParameterType == sourceType)
				{
					return true;
				}
			}

			foreach (MemberInfo member in sourceType.GetMember("op_Implicit", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
			{
				if (((MethodInfo)member).ReturnType == this.type)
				{
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Mirrors CanConvertFrom: on the wrapped type only the return type is compared, while on
		/// destinationType the single parameter must be exactly the wrapped type.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}

			foreach (MemberInfo member in this.type.GetMember("op_Implicit", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
			{
				if (((MethodInfo)member).ReturnType == destinationType)
				{
					return true;
				}
			}

			foreach (MemberInfo member in destinationType.GetMember("op_Implicit", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
			{
				MethodInfo method = (MethodInfo)member;
				ParameterInfo[] paramInfos = method.GetParameters();
				if (method.ReturnType == destinationType && paramInfos != null && paramInfos.Length == 1 && paramInfos[0].ParameterType == this.type)
				{
					return true;
				}
			}

			return false;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			MemberInfo[] members = this.type.GetMember("op_Implicit", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);

			// A null value is matched as if its type were object.
			Type sourceType = value == null ? typeof(object) : value.GetType();
			foreach (MethodInfo method in members)
			{
				ParameterInfo[] paramInfos = method.GetParameters();
				if (method.ReturnType == this.type && paramInfos != null && paramInfos.Length == 1 && paramInfos[0].ParameterType == sourceType)
				{
					// Operators are static, so Invoke gets null as the target and the value as the
					// only argument.
					return method.Invoke(null, new object[] { value });
				}
			}

			foreach (MemberInfo member in sourceType.GetMember("op_Implicit", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
			{
				MethodInfo method = (MethodInfo)member;
				if (method.ReturnType == this.type)
				{
					return method.Invoke(null, new object[] { value });
				}
			}

			// When nothing matches, an InvalidCastException is thrown.
			throw new InvalidCastException(string.Format("Cannot cast from {0} to {1}.", value == null ? "null" : value.ToString(), this.type));
		}

		/// <summary>
		/// base.ConvertFrom dispatches back to the override above, so a string converts only
		/// through an implicit operator found there.
		/// </summary>
		public object ConvertFromString(string value)
		{
			return base.ConvertFrom(value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}
			
			// The first operator on the wrapped type that returns destinationType is invoked,
			// without checking its parameter type.
			foreach (MemberInfo member in this.type.GetMember("op_Implicit", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
			{
				MethodInfo method = (MethodInfo)member;

				if (method.ReturnType == destinationType)
				{
					return method.Invoke(null, new object[] { value });
				}
			}

			foreach (MemberInfo member in destinationType.GetMember("op_Implicit", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
			{
				MethodInfo method = (MethodInfo)member;
				ParameterInfo[] paramInfos = method.GetParameters();
				if (method.ReturnType == destinationType && paramInfos != null && paramInfos.Length == 1 && paramInfos[0].ParameterType == this.type)
				{
					return method.Invoke(null, new object[] { value });
				}
			}

			// Thrown, just as in ConvertFrom.
			throw new InvalidCastException(string.Format("Cannot cast from {0} to {1}.", value == null ? "null" : value.ToString(), destinationType));
		}
		
		public string ConvertToString(object value)
		{
			// base.CanConvertTo and base.ConvertTo reach this class's overrides by virtual
			// dispatch, so an operator to string is used when one exists; otherwise ToString, or
			// empty for null.
			if (base.CanConvertTo(typeof(string)))
			{
				return base.ConvertTo(value, typeof(string)) as string;
			}
			return value != null ? value.ToString() : string.Empty;
		}
	}
}
