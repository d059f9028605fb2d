/*
 * Property descriptor bound to one fixed owner object rather than to the component passed into
 * each call. Reads and writes go by property name through a DefaultPropertyValueAcessor, the
 * property type comes from AccessingServices, and reset, read-only state and display name are
 * driven by the descriptor's attributes. A converter set through SetConverter replaces the default
 * one.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Special.DataServices.Accessing;

namespace Special.Design
{
	public class PropertyDescriptorBase : System.ComponentModel.PropertyDescriptor
	{
		private object propertyOwner;

		public object PropertyOwner
		{
			get 
			{
				return this.propertyOwner;
			}
			set
			{
				propertyOwner = value;
			}
		}

        public override Type ComponentType
        {
            get
            {
                return PropertyOwner.GetType();
            }
        }


        /// <summary>
        /// Returns true only when the current value differs from the declared default; without
        /// DefaultValueAttribute reset is never offered.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            DefaultValueAttribute dva = 
                this.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
            
            if(dva == null) return false;
            
            return !object.Equals(dva.Value, this.GetValue(this.propertyOwner));
        }


        public override void ResetValue(object component)
        {
            DefaultValueAttribute dva = 
                this.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;

            if (dva != null)
                this.SetValue(this.propertyOwner, dva.Value);
        }

		public PropertyDescriptorBase( object propertyOwner, string name, Attribute[] attributes ) : base( name, attributes )
		{
			// A null owner fails with a plain Exception, since ComponentType and every accessor
			// depend on it.
			if (propertyOwner == null)
				throw new Exception("PropertyOwner cannot be null");

			this.propertyOwner = propertyOwner;
		}

		/// <summary>
		/// The component argument is ignored here and in GetValue, CanResetValue and ResetValue;
		/// every call acts on propertyOwner.
		/// </summary>
		public override void SetValue(object component, object value)
		{
			new DefaultPropertyValueAcessor().SetProperty( this.propertyOwner, this.Name, value );
        }

		public override object GetValue(object component)
		{
			return new DefaultPropertyValueAcessor().GetProperty( this.PropertyOwner, this.Name );
		}

		public override bool IsReadOnly
		{
			get 
			{
				return Attributes.Contains ( ReadOnlyAttribute.Yes );
			}
		}

		public override System.Type PropertyType
		{
			get 
			{
				return AccessingServices.GetPropertyType( this.PropertyOwner, this.Name );
			}
		}
		private TypeConverter converter;
		/// <summary>
		/// Always false, so the value is never reported as needing serialization.
		/// </summary>
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		public override string DisplayName
		{
			get { 
				DisplayNameAttribute dna = 
					(Attributes[typeof(DisplayNameAttribute)] as DisplayNameAttribute);
				if (dna != null)
					return dna.DisplayName;
				return base.DisplayName;
			}
		}

		public override TypeConverter Converter
		{
			get 
			{
				if (converter != null)
					return converter;
				return base.Converter;
			}
		}

		/// <summary>
		/// Stores the converter only when it differs from the base one; the Converter getter
		/// returns a stored converter before the base one.
		/// </summary>
		public void SetConverter( TypeConverter converter )
		{
			if(converter != base.Converter)
				this.converter = converter;
		}
	}
}
