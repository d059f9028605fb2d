namespace Special.Drawing
{
	/// <summary>
	/// A point of the design surface in whole units.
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
	}
}
