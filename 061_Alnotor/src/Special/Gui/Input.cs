namespace Special.Gui
{
	/// <summary>
	/// The mouse as the glyphs see it (Glyph.Input): its screen position, and the glyph that takes the mouse while it
	/// drags. Written from its callers.
	/// </summary>
	public class Input
	{
		internal static readonly Input Current = new Input();

		public System.Drawing.Point MousePosition
		{
			get { return System.Windows.Forms.Control.MousePosition; }
		}

		/// <summary>
		/// The glyph that gets the mouse until it is released; the host hands it the moves.
		/// </summary>
		public Glyph Capture { get; private set; }

		public void SetCapture(Glyph glyph)
		{
			Capture = glyph;
		}
	}
}
