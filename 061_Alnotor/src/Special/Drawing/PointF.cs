namespace Special.Drawing
{
	/// <summary>
	/// A point of the design surface in fractional units.
	/// </summary>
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
	}
}
