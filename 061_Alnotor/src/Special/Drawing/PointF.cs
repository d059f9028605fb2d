namespace Special.Drawing
{
	/// <summary>
	/// A point of the design surface in fractional units.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = "Special.Drawing")]
	public struct PointF
	{
		public static readonly PointF Zero = new PointF(0, 0);

		public PointF(float x, float y) : this()
		{
			X = x;
			Y = y;
		}

		public float X { get; set; }

		public float Y { get; set; }

		public static bool operator ==(PointF a, PointF b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(PointF a, PointF b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is PointF && this == (PointF)obj;
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ Y.GetHashCode();
		}

		public static explicit operator System.Drawing.PointF(PointF p)
		{
			return new System.Drawing.PointF(p.X, p.Y);
		}
	}
}
