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
}
