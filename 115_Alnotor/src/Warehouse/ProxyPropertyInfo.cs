/*
 * A PropertyInfo that shows an existing property under another name and declaring type. Name,
 * DeclaringType and ReflectedType come from the constructor. Every other member forwards to the
 * wrapped realProperty: attributes, property type, accessors, index parameters, GetValue and
 * SetValue. ReflectionProxy lists these proxies next to real properties, so reading or writing
 * through an alias acts on the real property of the target object.
 */
using System;
using System.Reflection;
using System.Globalization;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{

	public class ProxyPropertyInfo : PropertyInfo
	{
		private PropertyInfo realProperty;

		private Type declaringType;
		private string name;

		/// <summary>
		/// No argument is checked; a null realProperty only fails when a forwarded member is first
		/// used.
		/// </summary>
		public ProxyPropertyInfo(Type declaringType, string name, PropertyInfo realProperty)
		{
			this.name = name;
			this.realProperty = realProperty;
			this.declaringType = declaringType;
		}

		public override Type DeclaringType
		{
			get
			{
				return declaringType;
			}
		}

		/// <summary>
		/// Returns the declaring type given to the constructor, not the real property's, so a
		/// property taken from a base type appears to belong to the wrapped type.
		/// </summary>
		public override Type ReflectedType
		{
			get
			{
				return declaringType;
			}
		}

		public override string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Attribute queries see the real property's attributes, so an alias carries the same
		/// LocalizedName, Summary or Browsable markers as its target.
		/// </summary>
		public override object[] GetCustomAttributes(bool inherit)
		{
			return realProperty.GetCustomAttributes(inherit);
		}

		public override object[] GetCustomAttributes(Type attributeType, bool inherit)
		{
			return realProperty.GetCustomAttributes(attributeType, inherit);
		}

		public override bool IsDefined(Type attributeType, bool inherit)
		{
			return realProperty.IsDefined(attributeType, inherit);
		}

		public override PropertyAttributes Attributes
		{
			get
			{
				return realProperty.Attributes;
			}
		}

		public override Type PropertyType
		{
			get
			{
				return realProperty.PropertyType;
			}
		}

		public override bool CanRead
		{
			get
			{
				return realProperty.CanRead;
			}
		}

		public override bool CanWrite
		{
			get
			{
				return realProperty.CanWrite;
			}
		}

		public override MethodInfo[] GetAccessors(bool nonPublic)
		{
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

		public override object GetValue(object obj, object[] index)
		{
			return realProperty.GetValue(obj, index);
		}

		public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, System.Globalization.CultureInfo culture)
		{
			return realProperty.GetValue(obj, invokeAttr, binder, index, culture);
		}

		/// <summary>
		/// MemberType comes from the real property.
		/// </summary>
		public override MemberTypes MemberType
		{
			get
			{
				return realProperty.MemberType;
			}
		}

		public override void SetValue(object obj, object value, object[] index)
		{
			realProperty.SetValue(obj, value, index);
		}

		public override void SetValue(object obj, object value, BindingFlags invokeAttr, System.Reflection.Binder binder, object[] index, System.Globalization.CultureInfo culture)
		{
			realProperty.SetValue(obj, value, invokeAttr, binder, index, culture);
		}
	}
}
