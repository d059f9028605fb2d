/*
 * Default reader and writer of component properties by name. Reads go straight to
 * AccessingServices. Writes first find the public property by name, ignoring case, to learn its
 * type, convert the new value to that type with Convertion.Convert, and then pass it to
 * AccessingServices.
 */
using System;
using System.Reflection;
using MultiLang;
using Alnotor.GlyphDesigner;
using Alnotor.DataCollection;
using Special.DataServices;
using Special.DataServices.Accessing;

namespace Special.Design
{
	public class DefaultPropertyValueAcessor: IPropertyDesigner, IPropertyGetter, IPropertySetter
	{
		public DefaultPropertyValueAcessor()
		{
		}

		public virtual object GetProperty(object component, string propertyName)
		{
			object propertyValue = AccessingServices.GetProperty (component, propertyName);

			return propertyValue;
		}

		public virtual void SetProperty(object component, string propertyName, object newValue)
		{
			PropertyInfo pi = component.GetType ().GetProperty (propertyName, 
				BindingFlags.IgnoreCase | 
				BindingFlags.Instance | 
				BindingFlags.Static | 
				BindingFlags.Public);
			
			// A name that matches no public instance or static property fails here with a
			// localized message before any conversion is tried.
			if (pi == null)
				throw new Exception (string.Format (TR.Translate ("BLLtNw-25", "The {0} property was not found."), propertyName));
			
			AccessingServices.SetProperty (component, propertyName, Convertion.Convert (newValue, pi.PropertyType));
		}
	}
}
