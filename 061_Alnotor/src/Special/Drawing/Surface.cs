namespace Special.Drawing
{
	/// <summary>
	/// The drawing surface a glyph renders on (RenderingPaintEventArgs.Surface): the design surface's shapes over a
	/// GDI+ Graphics, which RealSurface hands out. Written from its callers.
	/// </summary>
	public class Surface
	{
		private readonly System.Drawing.Graphics graphics;

		public Surface(System.Drawing.Graphics graphics)
		{
			this.graphics = graphics;
		}

		public object RealSurface
		{
			get { return graphics; }
		}

		public void DrawLine(Pen pen, Point p0, Point p1)
		{
			using (var gdiPen = pen.ToGdi())
				graphics.DrawLine(gdiPen, p0, p1);
		}

		public void DrawRectangle(Pen pen, Rectangle rect)
		{
			using (var gdiPen = pen.ToGdi())
				graphics.DrawRectangle(gdiPen, rect);
		}

		public void DrawRectangle(Pen pen, int x, int y, int width, int height)
		{
			DrawRectangle(pen, new Rectangle(x, y, width, height));
		}

		public void FillRectangle(Brush brush, int x, int y, int width, int height)
		{
			FillRectangle(brush, new Rectangle(x, y, width, height));
		}

		public void MultiplyTransform(System.Drawing.Drawing2D.Matrix matrix)
		{
			graphics.MultiplyTransform(matrix);
		}

		public void TranslateTransform(float dx, float dy)
		{
			graphics.TranslateTransform(dx, dy);
		}

		public void FillRectangle(Brush brush, Rectangle rect)
		{
			using (var gdiBrush = brush.ToGdi())
				graphics.FillRectangle(gdiBrush, rect);
		}

		public void DrawEllipse(Pen pen, int x, int y, int width, int height)
		{
			using (var gdiPen = pen.ToGdi())
				graphics.DrawEllipse(gdiPen, x, y, width, height);
		}

		public void FillEllipse(Brush brush, int x, int y, int width, int height)
		{
			using (var gdiBrush = brush.ToGdi())
				graphics.FillEllipse(gdiBrush, x, y, width, height);
		}

		/// <summary>
		/// The ellipse around a centre with the two radii.
		/// </summary>
		public void DrawEllipse(Pen pen, Point center, int radiusX, int radiusY)
		{
			DrawEllipse(pen, center.X - radiusX, center.Y - radiusY, 2 * radiusX, 2 * radiusY);
		}

		public void FillEllipse(Brush brush, Point center, int radiusX, int radiusY)
		{
			FillEllipse(brush, center.X - radiusX, center.Y - radiusY, 2 * radiusX, 2 * radiusY);
		}
	}
}
