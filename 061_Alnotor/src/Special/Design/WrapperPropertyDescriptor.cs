/*
 * Presents a Special.Design.PropertyDescriptor to the property grid, localizing its display name
 * and description. Values with visible child properties are exposed as ComponentPropertiesWrapper
 * objects. A value counts as simple when its converter reports no browsable properties. Simple
 * values and their converter pass through as they are, while other values are wrapped on read by
 * CreateWrapper2 and unwrapped on write. The static CreateWrapper builds a wrapper from the
 * browsable properties of any object, and for a DesignPage the page's model designer also filters
 * that list. Font properties get MSFontEditor.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Alnotor.GlyphDesigner;

namespace Special.Design
{
	public class WrapperPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private Special.Design.PropertyDescriptor pd;
		/// <summary>
		/// Cached result of IsSimple; null until a definite answer is found, then kept for the life
		/// of this descriptor even if the value changes.
		/// </summary>
		private bool? isSimple;
		/// <summary>
		/// Localized texts; when one comes back empty, the getters fall back to the inner
		/// descriptor's own text.
		/// </summary>
		private string displayName;
		private string description;

		/// <summary>
		/// Attributes of the inner descriptor are copied to the base, so category, browsable and
		/// editor settings appear on this descriptor too.
		/// </summary>
		public WrapperPropertyDescriptor (Special.Design.PropertyDescriptor propertyOwner)
			: base (propertyOwner.Name,  propertyOwner.Attributes.OfType<System.Attribute>().ToArray () )
		{
			this.pd = propertyOwner;
			
			displayName = Alnotor.GlyphDesigner.ModelDesignUtils.Localize(pd.DisplayName, CultureInfo.InvariantCulture, CultureInfo.CurrentCulture, false);
			description = Alnotor.GlyphDesigner.ModelDesignUtils.Localize(pd.Description, CultureInfo.InvariantCulture, CultureInfo.CurrentCulture, false);
		}

		public WrapperPropertyDescriptor (Special.Design.PropertyDescriptor propertyOwner, System.Attribute[] attributes)
			: base (propertyOwner.Name, attributes)
		{
			// Unlike the first constructor, this builds a new inner descriptor with the given
			// attributes instead of keeping the one passed in.
			this.pd = new Special.Design.PropertyDescriptor (propertyOwner, attributes);

			displayName = Alnotor.GlyphDesigner.ModelDesignUtils.Localize(pd.DisplayName, CultureInfo.InvariantCulture, CultureInfo.CurrentCulture, false);
			description = Alnotor.GlyphDesigner.ModelDesignUtils.Localize(pd.Description, CultureInfo.InvariantCulture, CultureInfo.CurrentCulture, false);
		}


		public static Special.Design.PropertyDescriptor GetPropertyDescriptor (object owner, string propertyName)
		{
			// The name must match a public property, case ignored; otherwise GetProperty gives
			// null and the chained call throws.
			object[] vals = owner.GetType ().GetProperty (propertyName, 
				BindingFlags.IgnoreCase | 
				BindingFlags.Instance | 
				BindingFlags.Static | 
				BindingFlags.Public).
				GetCustomAttributes (true);
			
			// GetCustomAttributes returns object[], so the items are copied into an Attribute[]
			// for the descriptor constructor.
			System.Attribute[] attrs = new System.Attribute[vals.Length];
			vals.CopyTo (attrs, 0);
						
			return new Special.Design.PropertyDescriptor (owner, propertyName, attrs);
		}

		
		public void CheckFontEditor ()
		{
			// Only the first EditorAttribute is replaced, and only when it names another editor
			// type; with no EditorAttribute, nothing is added.
			if (pd.PropertyType == typeof (Font))
			{
				EditorAttribute editor = AttributeArray.OfType<EditorAttribute> ().FirstOrDefault ();

				if (editor != null && editor.EditorTypeName != typeof (MSFontEditor).AssemblyQualifiedName)
				{
					int i = Array.IndexOf(AttributeArray, editor);
					if (i > -1)
					{
						AttributeArray [i] = new EditorAttribute (typeof (MSFontEditor), typeof(System.Drawing.Design.UITypeEditor));
					}
				}
			}
		}

		protected override System.Attribute[] AttributeArray
		{
			get { return base.AttributeArray; }
			set
			{
				base.AttributeArray = value;
				// Every new attribute array is checked again, so a later assignment gets the same
				// font editor replacement.
				CheckFontEditor ();
			}
		}

		public DesignPage DesignPage
		{
			get { return pd.DesignPage; }
			set { pd.DesignPage = value; }
		}

		public object PropertyOwner
		{
			get { return pd.PropertyOwner; }
		}
		

		public Special.Design.PropertyDescriptor PropertyDescriptor
		{
			get { return pd; }
		}


		public override object GetEditor(Type editorBaseType)
		{
			// For Font the requested editorBaseType is ignored, and a new MSFontEditor is returned
			// on each call.
			if (pd.PropertyType == typeof (Font))
			{
				return new MSFontEditor ();
			}

			return pd.GetEditor (editorBaseType);
		}


		private bool IsSimple
		{
			get
			{
				if (isSimple.HasValue)
				{
					return isSimple.Value;
				}

				// The property's converter is asked for properties of the owner object. The answer
				// is simple when the converter returns null or every listed property carries
				// Browsable(false). A null answer is not cached, so the check runs again on the
				// next call.
				TypeConverter c = pd.Converter;

				System.ComponentModel.PropertyDescriptorCollection props = c.GetProperties (pd.PropertyOwner);
				if (props == null)
				{
					return true;
				}

				Special.Design.PropertyDescriptorCollection col = new Special.Design.PropertyDescriptorCollection ();
				
				foreach (System.ComponentModel.PropertyDescriptor col_pd in props)
				{
					// One browsable property is enough to make the value non-simple, so the loop
					// stops there.
					if (!col_pd.Attributes.Contains (BrowsableAttribute.No))
					{
						isSimple = false;
						return false;
					}
				}

				isSimple = true;
				return true;
			}
		}

		
		/// <summary>
		/// Copies each browsable property into a Special descriptor bound to obj, passing the
		/// original descriptor along; non-browsable ones are dropped.
		/// </summary>
		private static Special.Design.PropertyDescriptorCollection ToPropertyDescriptorCollection (System.ComponentModel.PropertyDescriptorCollection allProperties, object obj)
		{
			Special.Design.PropertyDescriptorCollection props2 = new Special.Design.PropertyDescriptorCollection ();
			
			foreach (System.ComponentModel.PropertyDescriptor c_prop in allProperties)
			{
				if (!c_prop.Attributes.Contains (BrowsableAttribute.No))
				{
					System.Attribute[] attrs = new System.Attribute[c_prop.Attributes.Count];
					c_prop.Attributes.CopyTo (attrs, 0);
					
					Special.Design.PropertyDescriptor p2 = new Special.Design.PropertyDescriptor (obj, c_prop.Name, attrs, c_prop);

					props2.Add (p2);
				}
			}

			return props2;
		}

		private static ComponentPropertiesWrapper CreateWrapper (System.ComponentModel.PropertyDescriptorCollection allProperties, object obj)
		{
			// Only a DesignPage has its list filtered by its model designer before wrapping.
			DesignPage page = obj as DesignPage;
			if (page != null)
			{
				IModelDesigner designer = page.ModelDesigner;
				
				Special.Design.PropertyDescriptorCollection props2 = ToPropertyDescriptorCollection (allProperties, obj);
				
				designer.FilterProperties (props2);

				return new ComponentPropertiesWrapper (obj, props2);
			}

			Special.Design.PropertyDescriptorCollection props = new Special.Design.PropertyDescriptorCollection ();

			foreach (System.ComponentModel.PropertyDescriptor c_prop in allProperties)
			{
				if (!c_prop.Attributes.Contains (BrowsableAttribute.No))
				{
					System.Attribute[] attrs = new System.Attribute[c_prop.Attributes.Count];
					c_prop.Attributes.CopyTo (attrs, 0);
					
					Special.Design.PropertyDescriptor p2 = new Special.Design.PropertyDescriptor (obj, c_prop.Name, attrs, c_prop);
					
					props.Add (p2);
				}
			}

			return new ComponentPropertiesWrapper (obj, props);
		}


		/// <summary>
		/// The converter is looked up from the runtime type of obj, so obj must be non-null.
		/// </summary>
		public static ComponentPropertiesWrapper CreateWrapper(object obj)
		{
			//Gets the type converter
			TypeConverter c = TypeDescriptor.GetConverter (obj.GetType ());
			//Retrieves the component properties
			System.ComponentModel.PropertyDescriptorCollection allProperties = c.GetProperties (obj);
			
			//Creates the objects for the wrapped properties
			return CreateWrapper (allProperties, obj);
		}

		/// <summary>
		/// Unlike CreateWrapper, the converter comes from the declared property type, so a value of
		/// a derived type is described by its base type's converter.
		/// </summary>
		public ComponentPropertiesWrapper CreateWrapper2(object obj)
		{
			//Gets the type converter
			TypeConverter c = TypeDescriptor.GetConverter (this.pd.PropertyType);
			//Retrieves the component properties
			System.ComponentModel.PropertyDescriptorCollection allPropertiesNew = c.GetProperties (obj);
			
			//Creates the objects for the wrapped properties
			return CreateWrapper (allPropertiesNew, obj);
		}


		public override object GetValue(object component) 
		{
			//Gets the original value
			object value = pd.GetValue (component);

			// A null value stays null and is never wrapped.
			if (value == null)
			{
				return null;
			}

			if (IsSimple)
			{
				return value;
			}
			
			// Each read builds a new wrapper around the current value.
			return CreateWrapper2 (value);
		}

		public override void SetValue(object component, object value) 
		{
			// The grid hands back wrappers for non-simple values, so the inner descriptor is given
			// the component itself.
			ComponentPropertiesWrapper wrapper = value as ComponentPropertiesWrapper;
			if (wrapper != null)
			{
				//Unwrap the property value
				value = wrapper.Component;
			}

			//Calls the set
			pd.SetValue (component, value);
		}

		public override string DisplayName 
		{
			get
			{
				if (!string.IsNullOrEmpty (displayName))
				{
					return displayName;
				}
				
				return pd.DisplayName;
			}
		}

		public override string Description 
		{
			get
			{
				if (!string.IsNullOrEmpty (description))
				{
					return description;
				}
				
				return pd.Description;
			}
		}

		public override string Category
		{
			get
			{ 
				return pd.Category;
			}
		}

		public override Type ComponentType 
		{
			get 
			{
				return typeof (ComponentPropertiesWrapper);
			}
		}


		public override bool CanResetValue(object component) 
		{
			return pd.CanResetValue(component);
		}

		public override void ResetValue(object component) 
		{
			pd.ResetValue(component);
		}

		public override bool IsReadOnly 
		{
			get 
			{
				return pd.IsReadOnly;
			}
		}

		public override Type PropertyType
		{
			get
			{
				// Non-simple properties report the wrapper type, which matches what GetValue
				// returns for them.
				if (IsSimple)
				{
					return pd.PropertyType;
				}

				return typeof (ComponentPropertiesWrapper);
			}
		}

		public override bool ShouldSerializeValue(object component) 
		{
			// Always false, so the grid never shows the value as changed from its default.
			return false;
		}

		public override TypeConverter Converter
		{
			get 
			{
				if (IsSimple)
				{
					return pd.Converter;
				}

				// Reads the current value to use the wrapper's own converter; when that value is
				// null, a converter built from the property type is returned.
				ComponentPropertiesWrapper w = GetValue (pd.PropertyOwner) as ComponentPropertiesWrapper;
				
				if (w == null)
				{
					return new ComponentPropertiesWrapperConverter (pd.PropertyType);
				}

				return w.GetConverter ();
			}
		}

		public void SetConverter (TypeConverter converter)
		{
		}


		public override System.ComponentModel.PropertyDescriptorCollection GetChildProperties(object instance, System.Attribute[] filter)
		{
			return new Special.Design.PropertyDescriptorCollection ();
		}

		public static object GetPropertyOwner(ITypeDescriptorContext context)
		{
			// Special descriptors are checked first, then wrapper descriptors, which give their
			// inner descriptor's owner; any other descriptor, or none, gives null.
			if (context.PropertyDescriptor is Special.Design.PropertyDescriptor)
			{ 
				return (context.PropertyDescriptor as Special.Design.PropertyDescriptor).PropertyOwner;
			}
			
			WrapperPropertyDescriptor wpd = context.PropertyDescriptor as WrapperPropertyDescriptor;
			if (wpd != null)
			{
				return wpd.PropertyOwner;
			}

			return null;
		}
	}
}
