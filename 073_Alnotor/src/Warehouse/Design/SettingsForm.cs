using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's settings: its pages (general, data sources, the handheld's program) over the settings
	/// object, saved on OK. In no part; written from its callers (EditorMainForm.EditSettings, TerminalForm).
	/// </summary>
	public class SettingsForm : Form
	{
		private readonly TabControl pages = new TabControl { Dock = DockStyle.Fill };

		public SettingsForm(Settings settings)
		{
			foreach (string name in new[] { "General", "Data sources", "Terminal" })
			{
				TabPage page = new TabPage(MultiLang.TR.Translate(this, name));
				page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = settings });
				pages.TabPages.Add(page);
			}
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(pages);
			Controls.Add(ok);
		}

		public void ShowPage(int index)
		{
			pages.SelectedIndex = index;
		}

		/// <summary>The page of the handheld's program (its folder, the debugging).</summary>
		public void ShowDebugPage()
		{
			ShowPage(2);
		}
	}
}
