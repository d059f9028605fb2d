using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The handheld devices the database's server knows (StorageConnector.GetDevices), in a grid; Refresh reads them
	/// again. In no part; written from its callers (EditorMainForm, PDAServerManager).
	/// </summary>
	public class DeviceInfoForm : Form
	{
		private readonly StorageConnector connector;
		private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };

		public DeviceInfoForm(StorageConnector connector)
		{
			this.connector = connector;
			Text = MultiLang.TR.Translate("BLJcLA-2303", "Devices");
			Controls.Add(grid);
			Refresh();
		}

		public override void Refresh()
		{
			grid.DataSource = new System.Collections.ArrayList(connector.GetDevices());
			base.Refresh();
		}
	}
}
