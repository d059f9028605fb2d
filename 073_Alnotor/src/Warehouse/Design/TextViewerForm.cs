using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The read-only text window of StringViewer (a connector's text the designer shows, not edits). Written from
	/// its caller.
	/// </summary>
	internal class TextViewerForm : Form
	{
		private readonly TextBox textBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

		public TextViewerForm()
		{
			Controls.Add(textBox);
		}

		public void SetText(string text)
		{
			textBox.Text = text;
		}
	}
}
