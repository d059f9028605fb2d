using System;
using System.Windows.Forms;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The choice of a new external module's type (ConnectorsManager's and PluginsManager's "add"): the classes of the
	/// loaded assemblies (the add-ins among them) that are connectors, or plug-ins, made new. In no part; written
	/// from its callers.
	/// </summary>
	internal class NewConnectorForm : Form
	{
		private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

		private NewConnectorForm(Type baseType, Type excluded)
		{
			Text = MultiLang.TR.Translate("BLJVaA-2196", "New external module");
			foreach (Type type in CreateActionForm.LoadedTypes())
				if (type.IsClass && !type.IsAbstract && baseType.IsAssignableFrom(type) && (excluded == null || !excluded.IsAssignableFrom(type)) && type.GetConstructor(Type.EmptyTypes) != null)
					list.Items.Add(new TypeItem(type));
			list.Sorted = true;
			list.DoubleClick += delegate { DialogResult = DialogResult.OK; };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(list);
			Controls.Add(ok);
		}

		private static object Add(Type baseType, Type excluded)
		{
			using (NewConnectorForm form = new NewConnectorForm(baseType, excluded))
			{
				if (form.ShowDialog() != DialogResult.OK || form.list.SelectedItem == null)
					return null;
				return Activator.CreateInstance(((TypeItem)form.list.SelectedItem).Type);
			}
		}

		public static IConnector AddConnector(ConnectorsManager manager)
		{
			return Add(typeof(IConnector), null) as IConnector;
		}

		/// <summary>The modules that are not connectors (plug-ins of the server).</summary>
		public static IConnectivityBase AddPlugin(object manager)
		{
			return Add(typeof(IConnectivityBase), typeof(IConnector)) as IConnectivityBase;
		}
	}
}
