using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's splash: shown while the main window is made (087's Program, closed once the main window
	/// shows, SetMainForm), and as the "about" window (EditorMainForm). In no part; written from its callers.
	/// </summary>
	public class SplashForm : Form
	{
		public SplashForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Size = new Size(400, 200);
			System.Windows.Forms.Label label = new System.Windows.Forms.Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = Application.ProductName + " " + Application.ProductVersion };
			label.Click += delegate { OnClick(System.EventArgs.Empty); };
			Controls.Add(label);
		}

		/// <summary>The splash closes once the main window shows.</summary>
		public void SetMainForm(Form mainForm)
		{
			mainForm.Shown += delegate { Close(); };
		}
	}
}
