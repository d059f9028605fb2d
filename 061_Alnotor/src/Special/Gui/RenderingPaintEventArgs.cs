namespace Special.Gui
{
	/// <summary>
	/// What a glyph's Render gets: the surface to draw on. Written from its callers.
	/// </summary>
	public class RenderingPaintEventArgs : System.EventArgs
	{
		public RenderingPaintEventArgs(Special.Drawing.Surface surface)
		{
			Surface = surface;
		}

		public Special.Drawing.Surface Surface { get; private set; }
	}
}
