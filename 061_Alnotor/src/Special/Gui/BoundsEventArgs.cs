namespace Special.Gui
{
	public delegate void BoundsChangedEventHandler(object sender, BoundsChangedEventArgs e);

	public delegate void BoundsChangingEventHandler(object sender, BoundsChangingEventArgs e);

	/// <summary>
	/// A glyph's bounds have changed. Written from its callers (their handlers read the glyph, not the arguments).
	/// </summary>
	public class BoundsChangedEventArgs : System.EventArgs
	{
	}

	/// <summary>
	/// A glyph's bounds are about to change. Written from its callers (their handlers read the glyph, not the arguments).
	/// </summary>
	public class BoundsChangingEventArgs : System.EventArgs
	{
	}

	/// <summary>
	/// The state of a drag that moves or sizes a glyph: whether one is on, where the mouse was last and the bounds
	/// the glyph had when it began. Written from its callers.
	/// </summary>
	public class BoundsChangingInfo
	{
		public BoundsChangingInfo(bool enabled)
		{
			Enabled = enabled;
		}

		public bool Enabled { get; set; }

		public System.Drawing.Point PickPoint { get; set; }

		public System.Drawing.Rectangle RememberedBounds { get; set; }
	}
}
