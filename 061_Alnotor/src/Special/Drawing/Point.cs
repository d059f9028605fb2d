namespace Special.Drawing
{
	/// <summary>
	/// A point of the design surface in whole units; it converts to and from System.Drawing's point.
	/// </summary>
	public struct Point
	{
		public Point(int x, int y) : this()
		{
			X = x;
			Y = y;
		}

		public int X { get; set; }

		public int Y { get; set; }

		public static Point operator +(Point a, Point b)
		{
			return new Point(a.X + b.X, a.Y + b.Y);
		}

		public static Point operator -(Point a, Point b)
		{
			return new Point(a.X - b.X, a.Y - b.Y);
		}

		public static implicit operator System.Drawing.Point(Point p)
		{
			return new System.Drawing.Point(p.X, p.Y);
		}

		public static implicit operator Point(System.Drawing.Point p)
		{
			return new Point(p.X, p.Y);
		}
	}
}
