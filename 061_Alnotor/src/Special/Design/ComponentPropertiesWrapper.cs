using System;
using System.ComponentModel;

namespace Special.Design
{
	/// <summary>
	/// Shows a component in the property grid with the properties its designers kept (DesignPage.
	/// GetSelectedComponentsWrappers, WrapperPropertyDescriptor); the rest of its description is the component's own.
	/// Written from its callers.
	/// </summary>
	public class ComponentPropertiesWrapper : ICustomTypeDescriptor
	{
		private object component;
		private PropertyDescriptorCollection properties;

		public ComponentPropertiesWrapper(object component, PropertyDescriptorCollection properties)
		{
			this.component = component;
			this.properties = properties;
		}

		public object Component
		{
			get { return component; }
		}

		public TypeConverter GetConverter()
		{
			return new ComponentPropertiesWrapperConverter(this);
		}

		public System.ComponentModel.PropertyDescriptorCollection GetProperties()
		{
			return properties;
		}

		public System.ComponentModel.PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return properties;
		}

		public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
		{
			return component;
		}

		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(component); }
		public string GetClassName() { return TypeDescriptor.GetClassName(component); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(component); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(component); }
		public System.ComponentModel.PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(component); }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(component, editorBaseType); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(component); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(component, attributes); }
	}
}
