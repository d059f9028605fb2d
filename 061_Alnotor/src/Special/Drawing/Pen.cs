namespace Special.Drawing
{
	/// <summary>
	/// A line style of the design surface: a brush (or a colour) and a thickness. Written from its callers.
	/// </summary>
	public class Pen
	{
		public Pen(System.Drawing.Color color, float thickness)
			: this(new Brush(color), thickness)
		{
		}

		public Pen(Brush brush, float thickness)
		{
			Brush = brush;
			Thickness = thickness;
		}

		public Brush Brush { get; private set; }

		public float Thickness { get; private set; }

		internal System.Drawing.Pen ToGdi()
		{
			return new System.Drawing.Pen(Brush.ToGdi(), Thickness);
		}
	}
}
