namespace Special.Gui
{
	/// <summary>
	/// A visual element of the design surface (the page's DesignSurface, each component's Visual). Written from its
	/// callers, with only the members they call: DesignPage.Place sets its location.
	/// </summary>
	public class Glyph
	{
		private System.Drawing.Point location;

		public System.Drawing.Point Location
		{
			get { return location; }
		}

		public virtual void SetLocation(int x, int y)
		{
			location = new System.Drawing.Point(x, y);
		}
	}
}
