namespace Special.Drawing
{
	/// <summary>
	/// A rectangle of the design surface in whole units: its corner and size.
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
	}
}
