namespace Special.Drawing
{
	/// <summary>
	/// A rectangle of the design surface in fractional units: its corner and size.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = "Special.Drawing")]
	public struct RectangleF
	{
		public RectangleF(float x, float y, float width, float height) : this()
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public float X { get; set; }

		public float Y { get; set; }

		public float Width { get; set; }

		public float Height { get; set; }

		public PointF Location
		{
			get { return new PointF(X, Y); }
		}
	}
}
