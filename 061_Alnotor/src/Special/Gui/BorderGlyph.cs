namespace Special.Gui
{
	/// <summary>
	/// A glyph drawn as a frame of BorderWidth in BorderColor, which only its frame hits. Written from its callers
	/// (the selection boxes).
	/// </summary>
	public class BorderGlyph : Glyph
	{
		private int borderWidth = 1;
		private System.Drawing.Color borderColor = System.Drawing.Color.Gray;

		public int BorderWidth
		{
			get { return borderWidth; }
			set
			{
				if (borderWidth != value)
				{
					borderWidth = value;
					OnBorderWidthChanged();
				}
			}
		}

		public System.Drawing.Color BorderColor
		{
			get { return borderColor; }
			set
			{
				borderColor = value;
				Invalidate();
			}
		}

		protected virtual void OnBorderWidthChanged()
		{
			Invalidate();
		}

		public override bool ContainsPoint(System.Drawing.Point point)
		{
			System.Drawing.Rectangle inner = ClientRectangle;
			inner.Inflate(-borderWidth, -borderWidth);
			return ClientRectangle.Contains(point) && !inner.Contains(point);
		}

		protected override void Render(RenderingPaintEventArgs e)
		{
			int half = borderWidth / 2;
			e.Surface.DrawRectangle(new Special.Drawing.Pen(borderColor, borderWidth), half, half,
				Width - borderWidth, Height - borderWidth);
		}
	}
}
