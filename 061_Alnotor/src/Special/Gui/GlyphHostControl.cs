namespace Special.Gui
{
	/// <summary>
	/// The WinForms control that hosts a tree of glyphs (in no part; written from its caller, 061's PrintingService,
	/// which hangs the printed page's design surface under its glyph, and the designer's label editor window): its root
	/// glyph takes the control's client area and is drawn when the control paints.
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

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			glyph.ReceivePaint(new RenderingPaintEventArgs(new Special.Drawing.Surface(e.Graphics), Special.Drawing.Rectangle.Infinite));
		}
	}
}
