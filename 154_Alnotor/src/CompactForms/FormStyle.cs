using System.Drawing;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' look: the fonts and colours the controls and list items draw with when they are given none of
	/// their own. CurrentStyle is the one in use. Written from the controls and forms that read it, with the
	/// plain Windows look as its values.
	/// </summary>
	public class FormStyle
	{
		private static FormStyle currentStyle = new FormStyle();

		public static FormStyle CurrentStyle
		{
			get { return currentStyle; }
			set { currentStyle = value ?? new FormStyle(); }
		}

		public FormStyle()
		{
			NormalFont = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Regular);
			LargeFont = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
			BiggerFont = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
			ListFont = NormalFont;
			MainForeColor = ForeColor = ButtonForeColor = Color.Black;
			MainBackColor = Color.White;
			ButtonFocusForeColor = SystemColors.HighlightText;
			ListFocusBackColor = SystemColors.Highlight;
			ListFocusForeColor = SystemColors.HighlightText;
			ListPushedBackColor = SystemColors.ControlDark;
			ListPushedForeColor = Color.White;
			AppropriateDialogButtonHeightPx = 34;
		}

		public Font NormalFont { get; set; }

		public Font LargeFont { get; set; }

		public Font BiggerFont { get; set; }

		public Font ListFont { get; set; }

		public Color MainForeColor { get; set; }

		public Color MainBackColor { get; set; }

		public Color ForeColor { get; set; }

		public Color ButtonForeColor { get; set; }

		public Color ButtonFocusForeColor { get; set; }

		public Color ListFocusBackColor { get; set; }

		public Color ListFocusForeColor { get; set; }

		public Color ListPushedBackColor { get; set; }

		public Color ListPushedForeColor { get; set; }

		/// <summary>
		/// Whether a form control draws a frame round the control that has the focus.
		/// </summary>
		public bool AutoFocusBorder { get; set; }

		/// <summary>
		/// The least height of a dialog's button.
		/// </summary>
		public int AppropriateDialogButtonHeightPx { get; set; }

		/// <summary>
		/// The faces of a button (a page's button block) as it is, under the focus, pushed and unavailable: the plain
		/// Windows look, a frame round a face of one colour.
		/// </summary>
		public ControlFace ButtonNormal { get; set; } = Face(SystemColors.ControlDark, SystemColors.Control);

		public ControlFace ButtonHovered { get; set; } = Face(SystemColors.Highlight, SystemColors.Control);

		public ControlFace ButtonPushed { get; set; } = Face(SystemColors.ControlDarkDark, SystemColors.ControlDark);

		public ControlFace ButtonDisabled { get; set; } = Face(SystemColors.ControlDark, SystemColors.ControlLight);

		private static ControlFace Face(Color frame, Color face)
		{
			Bitmap image = new Bitmap(3, 3);
			using (Graphics g = Graphics.FromImage(image))
				g.Clear(frame);
			image.SetPixel(1, 1, face);
			return new ControlFace(image, new Rectangle(1, 1, 1, 1));
		}

		/// <summary>
		/// The least height of a page's (menu's) button, as 152's CP30 driver sets it for wide screens: the one the button
		/// block reads as AppropriateDialogButtonHeightPx.
		/// </summary>
		public int AppropriateMenuButtonHeight
		{
			get { return AppropriateDialogButtonHeightPx; }
			set { AppropriateDialogButtonHeightPx = value; }
		}
	}
}
