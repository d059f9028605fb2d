/*
 * Adapts the type converter of a component type so a property grid can work with
 * ComponentPropertiesWrapper objects instead of the components themselves. Each delegating method
 * forwards to one inner TypeConverter, which is resolved once in the constructor from the owner
 * type. Values going in are unwrapped to their component. Objects coming back from ConvertFrom or
 * CreateInstance are wrapped again through WrapperPropertyDescriptor.CreateWrapper. Child
 * properties come from the wrapper's own ICustomTypeDescriptor view, not from the inner converter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Drawing.Design;
using System.Drawing.Printing;

namespace Special.Design
{
	/// <summary>
	/// TypeConverter for the PropertyWrapper class
	/// </summary>
	public class ComponentPropertiesWrapperConverter : TypeConverter
	{
		/// <summary>
		/// Type whose converter is used; both constructors set it.
		/// </summary>
		private System.Type ownerType;
		/// <summary>
		/// Inner converter cached at construction; every delegating member uses this one instance
		/// whatever context is passed.
		/// </summary>
		private TypeConverter converter;
		/// <summary>
		/// Set only by the wrapper constructor; it stays null when the converter is built from a
		/// type.
		/// </summary>
		private ComponentPropertiesWrapper owner;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="ownerType">Тип</param>
		public ComponentPropertiesWrapperConverter(Type ownerType)
		{
			this.ownerType = ownerType;
			
			// The converter is looked up from the type alone, not from an instance.
			converter = TypeDescriptor.GetConverter (ownerType);
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="owner">Обёртка над свойствами</param>
		public ComponentPropertiesWrapperConverter(ComponentPropertiesWrapper owner)
		{
			this.owner = owner;
			// The type is taken from the wrapped component, so the inner converter matches the
			// real object rather than the wrapper class. Both owner and its Component must be
			// non-null here, or the dereference throws.
			ownerType = owner.Component.GetType();

			converter = TypeDescriptor.GetConverter (ownerType);
		}

		private object GetInstanceType (ITypeDescriptorContext context)
		{
			object component = context.Instance;
			
			ComponentPropertiesWrapper wrapper = component as ComponentPropertiesWrapper;
			
			if (wrapper != null)
			{
				component = wrapper.Component;
			}

			return ownerType;
		}

		/// <summary>
		/// Ignores the context and returns the cached converter; all delegating members get the
		/// converter through here.
		/// </summary>
		private TypeConverter GetTypeConverter(ITypeDescriptorContext context)
		{
			return converter;
		}


		/// <summary>
		/// Returns whether this converter can convert an object of the given type 
		/// to the type of this converter, using the specified context.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			TypeConverter c = GetTypeConverter (context);
			return c.CanConvertFrom (context, sourceType);
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context
		/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Conversion to the wrapper type is reported as possible without asking the inner
			// converter.
			if (destinationType == typeof (ComponentPropertiesWrapper))
			{
				return true;
			}

			TypeConverter c = GetTypeConverter (context);
			return c.CanConvertTo (context, destinationType);
		}

		
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			TypeConverter c = GetTypeConverter (context);
			
			// The inner converter builds the raw object, for example from text typed in the grid,
			// and the result is wrapped again before it is returned.
			object r = c.ConvertFrom (context, culture, value);

			return WrapperPropertyDescriptor.CreateWrapper(r);
		}
		
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			// Checked first, before any unwrapping or delegation.
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}

			// A wrapper is replaced by its component so the inner converter receives the type it
			// knows; other values pass through unchanged.
			ComponentPropertiesWrapper wrapper = value as ComponentPropertiesWrapper;
			
			if (wrapper != null)
			{
				value = wrapper.Component;
			}

			TypeConverter c = GetTypeConverter (context);
			
			object r = c.ConvertTo (context, culture, value, destinationType);

			return r;
		}


		/////
		/// Converting for CreateInstance methods
		/// 

		/// <summary>
		/// Converts wrapped components into original ones
		/// </summary>
		/// <param name="propertyValues">A dictionary to unwrap</param>
		private void UnwrapDict (IDictionary propertyValues)
		{
			// Keys are copied into a list first because entries are written inside the loop, and
			// writing during enumeration of the live key collection can invalidate the enumerator.
			// Only string keys are visited; entries with other key types are left as they are.
			foreach (string key in propertyValues.Keys.OfType<string>().ToList())
			{
				object value = propertyValues [key];
				ComponentPropertiesWrapper wrapper = value as ComponentPropertiesWrapper;
				if (wrapper != null)
				{
					propertyValues [key] = wrapper.Component;
				}
			}
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) 
		{
			// Unwrapping happens in place, so the caller's dictionary is changed as well.
			UnwrapDict (propertyValues);

			TypeConverter c = GetTypeConverter (context);
			
			object r = c.CreateInstance (context, propertyValues);

			// The new instance is wrapped, matching what ConvertFrom returns.
			return WrapperPropertyDescriptor.CreateWrapper(r);
		}
		
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) 
		{
			TypeConverter c = GetTypeConverter (context);
			return c.GetCreateInstanceSupported (context);
		}

		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) 
		{
			object component = context.Instance;

			
			// Properties come from the value's own wrapper descriptor; any value that is not a
			// wrapper gives null.
			ComponentPropertiesWrapper wrapper = value as ComponentPropertiesWrapper;
			if (wrapper != null)
			{
				return ((ICustomTypeDescriptor) wrapper).GetProperties ();
			}

			return null;
		}


		
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
		{
			TypeConverter c = GetTypeConverter (context);
			// Always reports support, so the grid calls GetProperties, which answers from the
			// wrapper.
			return true;
		}

		public override bool IsValid(ITypeDescriptorContext context, object value) 
		{
			TypeConverter c = GetTypeConverter (context);
			return c.IsValid (context, value);
		}

	}
}
