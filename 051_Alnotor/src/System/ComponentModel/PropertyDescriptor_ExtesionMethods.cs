/*
 * Maps a PropertyDescriptor to a PropertyInfo so that reflection-style code can use
 * descriptor-only properties. When the component type has a public property with the descriptor's
 * name, the real reflected property is returned. Otherwise a private PropertyInfo subclass wraps
 * the descriptor and forwards name, type, value access and attributes to it.
 */
using System;
using System.ComponentModel;

namespace System.ComponentModel
{
	public static class PropertyDescriptor_ExtesionMethods
	{
		public static System.Reflection.PropertyInfo GetPropertyInfo(this PropertyDescriptor pd)
		{
			System.Reflection.PropertyInfo pi = pd.ComponentType.GetProperty(pd.Name);
			if (pi != null)
				return pi;
			else
				return new PropertyDescriptor_PropertyInfo(pd);
		}

		/// <summary>
		/// Always readable and has no index parameters, so it passes indexer and readability checks
		/// as a plain property. It is writable unless the descriptor is read-only, and it exposes
		/// no accessor methods.
		/// </summary>
		private class PropertyDescriptor_PropertyInfo : System.Reflection.PropertyInfo
		{
			private PropertyDescriptor pd;

			public PropertyDescriptor_PropertyInfo(PropertyDescriptor pd)
			{
				this.pd = pd;
			}

			public override System.Reflection.PropertyAttributes Attributes
			{
				get { return System.Reflection.PropertyAttributes.None; }
			}

			public override bool CanRead
			{
				get { return true; }
			}

			public override bool CanWrite
			{
				get { return !pd.IsReadOnly; }
			}

			public override System.Reflection.MethodInfo[] GetAccessors(bool nonPublic)
			{
				return new System.Reflection.MethodInfo[0];
			}

			public override System.Reflection.MethodInfo GetGetMethod(bool nonPublic)
			{
				return null;
			}

			public override System.Reflection.ParameterInfo[] GetIndexParameters()
			{
				return new System.Reflection.ParameterInfo[0];
			}

			public override System.Reflection.MethodInfo GetSetMethod(bool nonPublic)
			{
				return null;
			}

			/// <summary>
			/// Binding flags, binder, index and culture are ignored; the value comes straight from
			/// the descriptor, and SetValue writes the same way.
			/// </summary>
			public override object GetValue(object obj, System.Reflection.BindingFlags invokeAttr, System.Reflection.Binder binder, object[] index, System.Globalization.CultureInfo culture)
			{
				return pd.GetValue(obj);
			}

			public override Type PropertyType
			{
				get { return pd.PropertyType; }
			}

			public override void SetValue(object obj, object value, System.Reflection.BindingFlags invokeAttr, System.Reflection.Binder binder, object[] index, System.Globalization.CultureInfo culture)
			{
				pd.SetValue(obj, value);
			}

			/// <summary>
			/// Both DeclaringType and ReflectedType report the descriptor's component type.
			/// </summary>
			public override Type DeclaringType
			{
				get { return pd.ComponentType; }
			}

			/// <summary>
			/// Filters the descriptor's attribute collection by type, returning all attributes for
			/// a null type; the inherit flag has no effect, and IsDefined relies on this filter.
			/// </summary>
			public override object[] GetCustomAttributes(Type attributeType, bool inherit)
			{
				System.Collections.Generic.List<object> result = new System.Collections.Generic.List<object>();
				foreach (Attribute attribute in pd.Attributes)
				{
					if (attributeType == null || attributeType.IsInstanceOfType(attribute))
						result.Add(attribute);
				}
				return result.ToArray();
			}

			public override object[] GetCustomAttributes(bool inherit)
			{
				return GetCustomAttributes(null, inherit);
			}

			public override bool IsDefined(Type attributeType, bool inherit)
			{
				return GetCustomAttributes(attributeType, inherit).Length > 0;
			}

			public override string Name
			{
				get { return pd.Name; }
			}

			public override Type ReflectedType
			{
				get { return pd.ComponentType; }
			}
		}
	}
}
