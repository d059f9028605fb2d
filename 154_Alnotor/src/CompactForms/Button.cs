namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' button (AdvButton's base): the WinForms button. Written from the forms that use it.
	/// </summary>
	public class Button : System.Windows.Forms.Button
	{
		/// <summary>
		/// Gives the button the width its text needs (FormControl.CalcSystemButtons then fits the row to the form).
		/// </summary>
		public void RecalcSizeOfSystemButtonsDependingOnText()
		{
			Width = GetPreferredSize(System.Drawing.Size.Empty).Width;
		}

		private System.Windows.Forms.Keys quickKey;

		/// <summary>
		/// The key that presses the button in its form (Keys.None: none); the forms raise their keys through
		/// Form.GlobalKeyDown.
		/// </summary>
		public System.Windows.Forms.Keys QuickKey
		{
			get { return quickKey; }
			set
			{
				Form.GlobalKeyDown -= Form_GlobalKeyDown;
				quickKey = value;
				if (value != System.Windows.Forms.Keys.None)
					Form.GlobalKeyDown += Form_GlobalKeyDown;
			}
		}

		/// <summary>The number key (0-9) that presses the button: QuickKey's digit.</summary>
		public int QuickNumber
		{
			get { return QuickKey - System.Windows.Forms.Keys.D0; }
			set { QuickKey = System.Windows.Forms.Keys.D0 + value; }
		}

		private void Form_GlobalKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == quickKey && Visible && Enabled && FindForm() == sender)
			{
				PerformClick();
				e.Handled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			Form.GlobalKeyDown -= Form_GlobalKeyDown;
			base.Dispose(disposing);
		}

		/// <summary>
		/// The faces the button is drawn with, normal, disabled, pushed and under the pointer (the RFID read action's
		/// power buttons; written from them): the button is drawn as its face.
		/// </summary>
		public ControlFace ButtonFace { get; set; }
		public ControlFace ButtonFaceDisabled { get; set; }
		public ControlFace ButtonFacePushed { get; set; }
		public ControlFace ButtonFaceHovered { get; set; }

		// Mono's button draws no text whose line is taller than its text box, its area less 4 px a side: the forms'
		// 23 px buttons keep 15 px, and their 10 pt font takes 16 (the Select and Cancel of the warehouse choice showed
		// none). The button is drawn without its text, and the text over it, centred, as the scanner box draws its own.
		private bool paintingBase;

		public override string Text
		{
			get { return paintingBase ? "" : base.Text; }
			set { base.Text = value; }
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			ControlFace face = Enabled ? (Capture && ButtonFacePushed != null ? ButtonFacePushed : ButtonFace) : ButtonFaceDisabled;
			if (face == null)
			{
				paintingBase = true;
				base.OnPaint(e);
				paintingBase = false;
				System.Windows.Forms.TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : System.Drawing.SystemColors.GrayText,
					System.Windows.Forms.TextFormatFlags.HorizontalCenter | System.Windows.Forms.TextFormatFlags.VerticalCenter);
			}
			else
				face.Render(e.Graphics, ClientRectangle);
		}
	}
}
