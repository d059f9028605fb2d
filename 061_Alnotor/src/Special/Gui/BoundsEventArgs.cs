namespace Special.Gui
{
	public delegate void BoundsChangedEventHandler(object sender, BoundsChangedEventArgs e);

	public delegate void BoundsChangingEventHandler(object sender, BoundsChangingEventArgs e);

	/// <summary>
	/// A glyph's bounds before and after a change. Written from its callers.
	/// </summary>
	public class BoundsChangedEventArgs : System.EventArgs
	{
		public BoundsChangedEventArgs(System.Drawing.Rectangle oldBounds, System.Drawing.Rectangle newBounds)
		{
			OldBounds = oldBounds;
			NewBounds = newBounds;
		}

		public System.Drawing.Rectangle OldBounds { get; private set; }

		public System.Drawing.Rectangle NewBounds { get; private set; }
	}

	/// <summary>
	/// A glyph's bounds about to change to new ones. Written from its callers.
	/// </summary>
	public class BoundsChangingEventArgs : System.EventArgs
	{
		public BoundsChangingEventArgs(System.Drawing.Rectangle newBounds)
		{
			NewBounds = newBounds;
		}

		public System.Drawing.Rectangle NewBounds { get; private set; }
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
