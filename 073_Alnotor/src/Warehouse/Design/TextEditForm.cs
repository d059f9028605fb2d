using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>A text edited in a window (an object's comment). In no part; written from its caller (ObjectManager).</summary>
	public class TextEditForm : Form
	{
		private readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true };

		public TextEditForm()
		{
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(text);
			Controls.Add(ok);
		}

		public string Value
		{
			get { return text.Text; }
			set { text.Text = value; }
		}
	}
}
