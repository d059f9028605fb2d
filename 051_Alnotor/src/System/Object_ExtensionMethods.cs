using System;

namespace System
{
	public static class Object_ExtensionMethods
	{
		public static void AssertNull(this object value, string parameterName)
		{
			if (value == null)
				throw new ArgumentNullException(parameterName);
		}

		/// <summary>
		/// Changes references of the parameters.
		/// </summary>
		/// <typeparam name="T">Type of parameters.</typeparam>
		public static void Swap<T>(ref T obj1, ref T obj2)
		{
			T swap = obj1;
			obj1 = obj2;
			obj2 = swap;
		}

		private static Alnotor.Xml.XmlSerializer serializer = new Alnotor.Xml.XmlSerializer();

		/// <summary>
		/// Serializes object in XML using special algorithms.
		/// </summary>
		/// <exception cref="Alnotor.Xml.XmlSerializationException">When unknown type of object is encountered.</exception>
		public static string ToXml(this object obj)
		{
			// Throws the same exception a null instance call would.
			if (obj == null) throw new NullReferenceException();

			// The shared serializer's provider learns each object's assembly on first use, so
			// types from it can be named.
			if(!serializer.TypeProvider.RegisteredAssemblies.Contains(obj.GetType().Assembly))
				serializer.TypeProvider.RegisteredAssemblies.Add(obj.GetType().Assembly);

			return serializer.Serialize(obj);
		}

		/// <summary>
		/// Provides a pretty print of an object with a name.
		/// </summary>
		public static string ToString(this object obj, string name)
		{
			// A non-empty name gives the short type name with it, e.g. "{Point origin}"; otherwise
			// the full type name.
			if (name != null && name.Length > 0)
				return "{" + obj.GetType().Name + " "+ name + "}";
			else
				return "{" + obj.GetType().FullName + "}";
		}

		/// <summary>
		/// Returns a pretty print of the object if it’s not null and returns "{null}" if it’s null.
		/// </summary>
		public static string SafeToString(this object obj)
		{
			if (obj == null) 
				return "{null}";
			else 
				return obj.ToString();
		}

		/// <summary>
		/// Returns the the <see cref="System.ComponentModel.PropertyDescriptor"/> for specified property of specified object. Returns <c>null</c> if specified object does not implement <see cref="System.ComponentModel.ICustomTypeDescriptor"/> interface or if it does not contain property wiith specified name.
		/// </summary>
		public static System.ComponentModel.PropertyDescriptor GetPropertyDescriptor(this object obj, string propertyName)
		{
			System.ComponentModel.ICustomTypeDescriptor ctd = obj as System.ComponentModel.ICustomTypeDescriptor;
			if (ctd != null)
			{
				System.ComponentModel.PropertyDescriptorCollection pdc = ctd.GetProperties();
				if (pdc != null)
					return pdc[propertyName];
			}
			return null;
		}

	}
}
