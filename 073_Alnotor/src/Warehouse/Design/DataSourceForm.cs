using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The choice of one of the designer's data sources (its settings' servers). In no part; written from its
	/// callers (EditorMainForm).
	/// </summary>
	public class DataSourceForm : Form
	{
		private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
		private readonly Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

		public DataSourceForm(Settings settings)
		{
			foreach (DataSource dataSource in settings.DataSources)
				list.Items.Add(dataSource);
			Controls.Add(list);
			Controls.Add(ok);
			AcceptButton = ok;
		}

		public string OkButtonText
		{
			get { return ok.Text; }
			set { ok.Text = value; }
		}

		public DataSource SelectedDataSource
		{
			get { return list.SelectedItem as DataSource; }
		}
	}
}
