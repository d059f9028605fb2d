using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The property grid's service of property value glyphs (Editor.AddServise hangs its handler on it): the
	/// handlers give the items of a property. In no part (the framework's is internal); written from its callers.
	/// </summary>
	public class PropertyValueUIService : IPropertyValueUIService
	{
		private PropertyValueUIHandler handlers;

		public event System.EventHandler PropertyUIValueItemsChanged;

		public void AddPropertyValueUIHandler(PropertyValueUIHandler newHandler)
		{
			handlers += newHandler;
		}

		public void RemovePropertyValueUIHandler(PropertyValueUIHandler newHandler)
		{
			handlers -= newHandler;
		}

		public PropertyValueUIItem[] GetPropertyUIValueItems(ITypeDescriptorContext context, PropertyDescriptor propDesc)
		{
			ArrayList items = new ArrayList();
			if (handlers != null)
				handlers(context, propDesc, items);
			return (PropertyValueUIItem[])items.ToArray(typeof(PropertyValueUIItem));
		}

		public void NotifyPropertyValueUIItemsChanged()
		{
			if (PropertyUIValueItemsChanged != null)
				PropertyUIValueItemsChanged(this, System.EventArgs.Empty);
		}
	}
}
