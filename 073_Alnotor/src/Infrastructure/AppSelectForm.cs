using System.Windows.Forms;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// The designer's choice of a database: the application instances of apps.xml (AppsManager). In no part;
	/// written from its callers (EditorMainForm, CompareConfigForm).
	/// </summary>
	public class AppSelectForm : Form
	{
		private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

		public AppSelectForm()
		{
			Text = MultiLang.TR.Translate("BLJdGA-2323", "Select a database");
			foreach (AppInstance instance in new AppsManager().GetAppInstances())
				list.Items.Add(instance);
			list.DoubleClick += (s, e) => { if (list.SelectedItem != null) DialogResult = DialogResult.OK; };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(list);
			Controls.Add(ok);
			AcceptButton = ok;
		}

		public AppInstance SelectedAppInstance
		{
			get { return list.SelectedItem as AppInstance; }
		}
	}
}
