namespace Special.Gui
{
	/// <summary>
	/// The mouse as the glyphs see it: its screen position, and the glyph that takes the mouse while it drags.
	/// Written from its callers.
	/// </summary>
	public static class Input
	{
		public static System.Drawing.Point MousePosition
		{
			get { return System.Windows.Forms.Control.MousePosition; }
		}

		public static Glyph Capture { get; private set; }

		public static void SetCapture(Glyph glyph)
		{
			Capture = glyph;
		}
	}
}
