using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>One of the given warehouses chosen (a user's or group's warehouse). In no part; written from its callers.</summary>
	public class WarehouseSelectedForm : Form
	{
		private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

		public WarehouseSelectedForm(Alnotor.Warehouse.Warehouse[] warehouses)
		{
			list.Items.AddRange(warehouses);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(list);
			Controls.Add(ok);
		}

		public Alnotor.Warehouse.Warehouse Result
		{
			get { return list.SelectedItem as Alnotor.Warehouse.Warehouse; }
		}
	}
}
