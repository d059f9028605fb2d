namespace Special.Gui
{
	/// <summary>
	/// The WinForms control that hosts a tree of glyphs (in no part; written from its caller, 061's PrintingService,
	/// which hangs the printed page's design surface under its glyph): its root glyph takes the control's client area.
	/// </summary>
	public class GlyphHostControl : System.Windows.Forms.Control
	{
		private readonly Glyph glyph = new Glyph();

		public Glyph Glyph
		{
			get { return glyph; }
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
			glyph.Size = ClientSize;
		}
	}
}
