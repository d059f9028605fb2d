/*
 * Supplies the drop-down values for a property-grid list editor: the names of the users linked to
 * the environment host, reached through an EnvPropertiesWrapper instance. For any other edited
 * object, or when the host returns no collection, it returns null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Design;
using System.Drawing.Design;
using System.Windows.Forms;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	class UserSelector : UIListEditor
	{
		public UserSelector()
		{
		}

		protected override ICollection GetListValues(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			UserCollection users = null;

			if(context.Instance is EnvPropertiesWrapper)
			{
				EnvPropertiesWrapper wrapper = context.Instance as EnvPropertiesWrapper;

				users = wrapper.EnvHost.LinkUsers();
			}

			if (users == null)
				return null;

			string[] list = new string[users.Count];

			for(int i = 0; i < users.Count; i++)
				list[i] = users[i].Name;

			return list;
		}
	}
}
