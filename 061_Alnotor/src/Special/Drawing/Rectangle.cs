namespace Special.Drawing
{
	/// <summary>
	/// A rectangle of the design surface in whole units: its corner and size; it converts to and from
	/// System.Drawing's rectangle.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = "Special.Drawing")]
	public struct Rectangle
	{
		/// <summary>
		/// The rectangle that holds every point: a clip that cuts nothing.
		/// </summary>
		public static readonly Rectangle Infinite = new Rectangle(int.MinValue / 2, int.MinValue / 2, int.MaxValue, int.MaxValue);

		public Rectangle(int x, int y, int width, int height) : this()
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public Rectangle(System.Drawing.Point location, System.Drawing.Size size)
			: this(location.X, location.Y, size.Width, size.Height)
		{
		}

		public int X { get; set; }

		public int Y { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public Point Location
		{
			get { return new Point(X, Y); }
		}

		public System.Drawing.Size Size
		{
			get { return new System.Drawing.Size(Width, Height); }
		}

		/// <summary>
		/// Grows the rectangle by x on the left and right and by y on the top and bottom.
		/// </summary>
		public void Inflate(int x, int y)
		{
			X -= x;
			Y -= y;
			Width += 2 * x;
			Height += 2 * y;
		}

		public bool Contains(System.Drawing.Point point)
		{
			return ((System.Drawing.Rectangle)this).Contains(point);
		}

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
