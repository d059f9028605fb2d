namespace Special.Drawing
{
	/// <summary>
	/// A solid fill of the design surface. Written from its callers.
	/// </summary>
	public class Brush
	{
		public Brush(System.Drawing.Color color)
		{
			Color = color;
		}

		public System.Drawing.Color Color { get; private set; }

		internal virtual System.Drawing.Brush ToGdi()
		{
			return new System.Drawing.SolidBrush(Color);
		}
	}

	/// <summary>
	/// A hatched fill in the brush's colour on a transparent ground.
	/// </summary>
	public class HatchBrush : Brush
	{
		private readonly System.Drawing.Drawing2D.HatchStyle style;

		public HatchBrush(System.Drawing.Color color, System.Drawing.Drawing2D.HatchStyle style)
			: base(color)
		{
			this.style = style;
		}

		internal override System.Drawing.Brush ToGdi()
		{
			return new System.Drawing.Drawing2D.HatchBrush(style, Color, System.Drawing.Color.Transparent);
		}
	}
}
