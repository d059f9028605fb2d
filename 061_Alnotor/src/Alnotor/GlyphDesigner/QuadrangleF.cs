using System;
using Special.Drawing;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// Represents quatrangle based on floating coordinates.
	/// </summary>
	public class QuadrangleF
	{
		/// <summary>
		/// Point 0.
		/// </summary>
		private PointF p0 = PointF.Zero;

		/// <summary>
		/// Point 1.
		/// </summary>
		private PointF p1 = PointF.Zero;

		/// <summary>
		/// Point 2.
		/// </summary>
		private PointF p2 = PointF.Zero;

		/// <summary>
		/// Point 3.
		/// </summary>
		private PointF p3 = PointF.Zero;

		/// <summary>
		/// Initializes a new instance of the <see cref="QuadrangleF"/> class.
		/// </summary>
		public QuadrangleF()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="QuadrangleF"/> class.
		/// </summary>
		/// <param name="p0">Point 0.</param>
		/// <param name="p1">Point 1.</param>
		/// <param name="p2">Point 2.</param>
		/// <param name="p3">Point 3.</param>
		public QuadrangleF(PointF p0, PointF p1, PointF p2, PointF p3)
		{
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
			this.p3 = p3;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuadrangleF"/> class.
		/// </summary>
		/// <param name="p0">Point 0.</param>
		/// <param name="p1">Point 1.</param>
		/// <param name="p2">Point 2.</param>
		/// <param name="p3">Point 3.</param>
		public QuadrangleF(Point p0, Point p1, Point p2, Point p3)
		{
			this.p0 = new PointF(p0.X, p0.Y);
			this.p1 = new PointF(p1.X, p1.Y);
			this.p2 = new PointF(p2.X, p2.Y);
			this.p3 = new PointF(p3.X, p3.Y);
		}

		/// <summary>
		/// Gets the points.
		/// </summary>
		/// <value>The points.</value>
		public PointF[] Points
		{
			get
			{
				// Returns a new array each time, so changing it does not change the quadrangle.
				return new PointF[] { p0, p1, p2, p3 };
			}
		}

		/// <summary>
		/// Gets or sets the point 0.
		/// </summary>
		/// <value>The P0.</value>
		public PointF P0
		{
			get { return p0; }
			set { p0 = value; }
		}

		/// <summary>
		/// Gets or sets the point 1.
		/// </summary>
		/// <value>The P1.</value>
		public PointF P1
		{
			get { return p1; }
			set { p1 = value; }
		}

		/// <summary>
		/// Gets or sets the point 2.
		/// </summary>
		/// <value>The P2.</value>
		public PointF P2
		{
			get { return p2; }
			set { p2 = value; }
		}

		/// <summary>
		/// Gets or sets the point 3.
		/// </summary>
		/// <value>The P3.</value>
		public PointF P3
		{
			get { return p3; }
			set { p3 = value; }
		}

		/// <summary>
		/// Gets the bounding rectangle (floating coordinates).
		/// </summary>
		/// <returns>Returns rectangle.</returns>
		public RectangleF GetBoundsF()
		{
			PointF[] points = Points;

			float left;
			float right;
			float top;
			float bottom;

			// Starting from the first point avoids sentinel values; with the default corners, all
			// at zero, the result is an empty rectangle at the origin.
			left = right = points[0].X;
			top = bottom = points[0].Y;

			for (Int32 i = 1; i < points.Length; i++)
			{
				if (points[i].X < left)
				{
					left = points[i].X;
				}

				if (points[i].X > right)
				{
					right = points[i].X;
				}

				if (points[i].Y < top)
				{
					top = points[i].Y;
				}

				if (points[i].Y > bottom)
				{
					bottom = points[i].Y;
				}
			}

			return new RectangleF(left, top, right - left, bottom - top);
		}

		/// <summary>
		/// Gets the bounding rectangle (integer coordinates).
		/// </summary>
		/// <returns>Returns rectangle.</returns>
		public Rectangle GetBounds()
		{
			// Each field is truncated toward zero separately, so the integer rectangle can be up
			// to a pixel smaller than the float bounds.
			RectangleF rect = GetBoundsF();

			return new Rectangle(
				(Int32)rect.X,
				(Int32)rect.Y,
				(Int32)rect.Width,
				(Int32)rect.Height
				);
		}
	}
}
