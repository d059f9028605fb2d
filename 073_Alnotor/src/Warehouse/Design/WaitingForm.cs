using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// A small window that says what the designer waits for while a server call runs (DocumentsForm's event
	/// call); closing it cancels the wait. Written from its callers.
	/// </summary>
	internal class WaitingForm : Form
	{
		private readonly System.Windows.Forms.Label label = new System.Windows.Forms.Label();

		public WaitingForm()
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			Width = 360;
			Height = 100;
			label.Dock = DockStyle.Fill;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Controls.Add(label);
		}

		public string MainText
		{
			get { return label.Text; }
			set { label.Text = value; }
		}
	}
}
