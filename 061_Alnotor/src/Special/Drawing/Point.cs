namespace Special.Drawing
{
	/// <summary>
	/// A point of the design surface in whole units; it converts to and from System.Drawing's point.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = "Special.Drawing")]
	public struct Point
	{
		public static readonly Point Zero = new Point(0, 0);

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

		public static Point operator +(Point a, System.Drawing.Size b)
		{
			return new Point(a.X + b.Width, a.Y + b.Height);
		}

		public static bool operator ==(Point a, Point b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(Point a, Point b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Point && this == (Point)obj;
		}

		public override int GetHashCode()
		{
			return X ^ (Y << 16);
		}

		public static explicit operator System.Drawing.PointF(Point p)
		{
			return new System.Drawing.PointF(p.X, p.Y);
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
