/*
 * Extends the owner-bound descriptor so reads and writes can go through pluggable getter and
 * setter objects. Constructors pick the strategy: the default value accessor, a wrapped
 * ComponentModel descriptor through PropertyGetterSetter, or explicit objects. When a getter or
 * setter is null, GetValue and SetValue fall back to the base behaviour. A wrapped descriptor also
 * supplies the property type, and an explicit display name overrides the attribute-based one.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Special.Design
{
	public class PropertyDescriptor : PropertyDescriptorBase
	{
		protected IPropertySetter propertySetter;
		protected IPropertyGetter propertyGetter;
		protected DesignPage designPage;
		private string displayName;
		System.ComponentModel.PropertyDescriptor pd;
        /// <summary>
        /// The name must match a public property of the owner, ignoring case; its custom
        /// attributes, inherited ones included, are read by reflection and replace the empty array
        /// the chained constructor started with.
        /// </summary>
        public PropertyDescriptor( object propertyOwner, string name ) : this( propertyOwner, name, new Attribute[] {} )
		{
			object[] attributes = propertyOwner.GetType().GetProperty( name, 
				BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static ).GetCustomAttributes( true );
			Attribute[] attrs = new Attribute[attributes.Length];
			attributes.CopyTo( attrs, 0 );
			base.AttributeArray = attrs;
        }
        /// <summary>
        /// The chain leaves both strategies null, then the default accessor becomes the setter and,
        /// through an as cast, also the getter, which stays null if it is not an IPropertyGetter.
        /// </summary>
        public PropertyDescriptor( object propertyOwner, string name, Attribute[] attributes ) : this ( propertyOwner, name, attributes, null, null )
        {
            this.propertySetter = new DefaultPropertyValueAcessor();
            this.propertyGetter = this.PropertySetter as IPropertyGetter;
        }

        /// <summary>
        /// Getter and setter stay null here, so values go through the base accessor.
        /// </summary>
        public PropertyDescriptor( object propertyOwner, string name, string displayName, Attribute[] attributes ) : this ( propertyOwner, name, attributes, null, null )
        {
            this.displayName = displayName;
        }
		public PropertyDescriptor( object propertyOwner, string name, Attribute[] attributes, System.ComponentModel.PropertyDescriptor pd ) : this ( propertyOwner, name, attributes, null, null )
		{
			PropertyGetterSetter pgs = new PropertyGetterSetter( pd );
            this.propertySetter = pgs;
            this.propertyGetter = pgs;
			this.pd = pd;
		}

		/// <summary>
		/// Copies owner, name and display name from another descriptor and routes get and set
		/// through it; since that descriptor ignores the component argument, values still come from
		/// its own owner.
		/// </summary>
		public PropertyDescriptor( PropertyDescriptor pd, Attribute[] attributes ) : this ( pd.PropertyOwner, pd.Name, pd.DisplayName, attributes, null, null )
		{
			PropertyGetterSetter pgs = new PropertyGetterSetter( pd );
			this.propertySetter = pgs;
			this.propertyGetter = pgs;
			this.pd = pd;
		}

		public PropertyDescriptor( object propertyOwner, string name, Attribute[] attributes, IPropertySetter propertySetter, IPropertyGetter propertyGetter ) : base ( propertyOwner, name, attributes )
        {
            this.propertySetter = propertySetter;
            this.propertyGetter = propertyGetter;
        }
        
		public PropertyDescriptor( object propertyOwner, string name, string displayName, Attribute[] attributes, IPropertySetter propertySetter, IPropertyGetter propertyGetter ) : base ( propertyOwner, name, attributes )
        {
            this.displayName = displayName;
            this.propertySetter = propertySetter;
            this.propertyGetter = propertyGetter;
        }
        /// <summary>
        /// Same attribute lookup as the two-argument constructor, returning a descriptor that uses
        /// the default accessor.
        /// </summary>
        public static PropertyDescriptor GetPropertyDescriptor( object owner, string propertyName )
        {
            object[] attributes = owner.GetType().GetProperty( propertyName, 
                BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static ).GetCustomAttributes( true );
            Attribute[] attrs = new Attribute[attributes.Length];
            attributes.CopyTo( attrs, 0 );
            return new PropertyDescriptor( owner, propertyName, attrs );
        }

        public IPropertySetter PropertySetter 
        {
            get 
            {
                return this.propertySetter;
            }
        }

        public IPropertyGetter PropertyGetter
        {
            get 
            {
                return this.propertyGetter;
            }
        }


		public DesignPage DesignPage
		{
			get
			{
				return designPage;
			}
			set
			{
				designPage = value;
			}
		}

		public override object GetEditor(Type editorBaseType)
		{

			return base.GetEditor (editorBaseType);
		}

		public override object GetValue(object component)
		{
            if (this.PropertyGetter == null) return base.GetValue (this.PropertyOwner);

            return this.PropertyGetter.GetProperty(PropertyOwner, this.Name);
		}

		public override void SetValue(object component, object value)
		{
			if (this.PropertySetter == null)
			{
				base.SetValue (this.PropertyOwner, value);
				return;
			}

			this.PropertySetter.SetProperty( this.PropertyOwner, this.Name, value );
		}

		public override Type PropertyType
		{
			get
			{
				if (pd != null)
					return pd.PropertyType;
				return base.PropertyType;
			}
		}

		public override string DisplayName
		{
			get 
			{
				if (this.displayName == null)
					return base.DisplayName;
				return this.displayName;
			}
		}
	}

	/// <summary>
	/// Adapts a ComponentModel descriptor to the getter and setter interfaces; the property name
	/// argument is ignored because the descriptor already identifies the property.
	/// </summary>
	public class PropertyGetterSetter : IPropertyGetter, IPropertySetter
	{
		System.ComponentModel.PropertyDescriptor pd;

		public PropertyGetterSetter(System.ComponentModel.PropertyDescriptor pd)
		{
			this.pd = pd;
		}

		#region IPropertyGetter Members

		public object GetProperty(object component, string propertyName)
		{
			return pd.GetValue(component);
		}

		#endregion

		#region IPropertySetter Members

		public void SetProperty(object component, string propertyName, object newValue)
		{
			pd.SetValue(component, newValue);
		}

		#endregion
	}
}
