namespace Special.Drawing
{
	/// <summary>
	/// A rectangle of the design surface in whole units: its corner and size; it converts to and from
	/// System.Drawing's rectangle.
	/// </summary>
	public struct Rectangle
	{
		public Rectangle(int x, int y, int width, int height) : this()
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public int X { get; set; }

		public int Y { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public static implicit operator System.Drawing.Rectangle(Rectangle r)
		{
			return new System.Drawing.Rectangle(r.X, r.Y, r.Width, r.Height);
		}

		public static implicit operator Rectangle(System.Drawing.Rectangle r)
		{
			return new Rectangle(r.X, r.Y, r.Width, r.Height);
		}
	}
}
