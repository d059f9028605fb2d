namespace Special.Gui
{
	/// <summary>
	/// A glyph that shows a line of text in its font (TextGlyphModelDesigner gives a new one its caption). Written
	/// from its callers.
	/// </summary>
	public class TextGlyph : Glyph
	{
		private string text;

		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				Invalidate();
			}
		}

		protected override void Render(RenderingPaintEventArgs e)
		{
			var graphics = (System.Drawing.Graphics)e.Surface.RealSurface;
			graphics.DrawString(text, Font ?? System.Drawing.SystemFonts.DefaultFont, System.Drawing.Brushes.Black, ClientRectangle);
		}
	}
}
