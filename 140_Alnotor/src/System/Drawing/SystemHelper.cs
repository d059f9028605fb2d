/*
 * Small helpers for System.Drawing structs. The RectangleF helpers take the rectangle by ref, so
 * they change the caller's variable rather than a copy.
 */
namespace System.Drawing
{
	/// <summary>
	/// This utility class provides utility methods for RectangleF.
	/// </summary>
	public static class RectangleFHelper
	{
		public static void Offset(ref RectangleF self, float x, float y)
		{
			self.X += x;
			self.Y += y;
		}

		public static void SetLocation(ref RectangleF self, ref RectangleF source)
		{
			self.X = source.X;
			self.Y = source.Y;
		}

		/// <summary>
		/// Grows the rectangle by x and y on each side: {0, 0, 10, 10} inflated by 1, 1 becomes
		/// {-1, -1, 12, 12}.
		/// </summary>
		public static void Inflate(ref RectangleF self, float x, float y)
		{
			self.X -= x;
			self.Y -= y;
			self.Width += 2 * x;
			self.Height += 2 * y;
		}

		public static PointF GetLocation(ref RectangleF self)
		{
			return new PointF(self.X, self.Y);
		}

		public static Rectangle CreateRectangle(Point p, Size size)
		{
			return new Rectangle(p.X, p.Y, size.Width, size.Height);
		}
	}

	public static class SizeHelper
	{
		/// <summary>
		/// Rounds up, not to the nearest integer: 2.1 x 3.0 becomes 3 x 3.
		/// </summary>
		public static Size Round(SizeF size)
		{
			int width = (int)Math.Ceiling(size.Width);
			int height = (int)Math.Ceiling(size.Height);
			return new Size(width, height);
		}
	}

	public static class ColorHelper
	{
		public static Color FromName(string name)
		{
			var result = (Color)ColorConverter.GetNamedColor(name);
			return result;
		}
	}
}
