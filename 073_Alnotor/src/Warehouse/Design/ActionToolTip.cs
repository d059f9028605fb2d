using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// An action's help shown under its node (ActionManager.ShowHelp): the action's icon and text in a borderless
	/// window that closes when it loses the focus or is clicked. In no part; written from its caller.
	/// </summary>
	internal class ActionToolTip : Form
	{
		private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Left, Width = 40, SizeMode = PictureBoxSizeMode.CenterImage };
		private readonly System.Windows.Forms.Label label = new System.Windows.Forms.Label { Dock = DockStyle.Fill, AutoSize = false };

		public ActionToolTip()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			BackColor = SystemColors.Info;
			Size = new Size(340, 120);
			Controls.Add(label);
			Controls.Add(picture);
			label.Click += delegate { Close(); };
			Deactivate += delegate { Close(); };
		}

		public Image Image
		{
			get { return picture.Image; }
			set { picture.Image = value; }
		}

		public override string Text
		{
			get { return label.Text; }
			set { label.Text = value; }
		}
	}
}
