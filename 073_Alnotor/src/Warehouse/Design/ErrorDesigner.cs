/*
 * Designer for an Error object that returns the error as its component and hides its Fields
 * property from the property list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	class ErrorDesigner : IDesigner
	{
		Alnotor.Warehouse.Error error;
		
		public ErrorDesigner(Error error, EnvironmentHost host)
		{
			this.error = error;
		}

		#region IDesigner Members

		public object Component
		{
			get { return error; }
		}

		public void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
			// Find ignores case here; if no such property exists, nothing is removed.
			PropertyDescriptor prop = properties.Find("Fields", true);
			if (prop != null) properties.Remove(prop);
		}

		#endregion
	}
}
