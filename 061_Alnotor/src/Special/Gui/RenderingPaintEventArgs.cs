namespace Special.Gui
{
	public delegate void RenderingPaintEventHandler(object sender, RenderingPaintEventArgs e);

	/// <summary>
	/// What a glyph's Render gets: the surface to draw on and the part of the glyph to draw (Rectangle.Infinite: all
	/// of it). Written from its callers.
	/// </summary>
	public class RenderingPaintEventArgs : System.EventArgs
	{
		public RenderingPaintEventArgs(Special.Drawing.Surface surface, Special.Drawing.Rectangle clipRectangle)
		{
			Surface = surface;
			ClipRectangle = clipRectangle;
		}

		public Special.Drawing.Surface Surface { get; private set; }

		public Special.Drawing.Rectangle ClipRectangle { get; private set; }
	}
}
