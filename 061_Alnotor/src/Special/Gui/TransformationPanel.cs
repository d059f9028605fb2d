using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Point = Special.Drawing.Point;

namespace Special.Gui
{
	/// <summary>
	/// A glyph that shows its children through a matrix (the label page: zoom and pan), while it draws itself as it is.
	/// Written from its callers.
	/// </summary>
	public class TransformationPanel : Glyph
	{
		private readonly Matrix matrix = new Matrix();

		/// <summary>
		/// From the children's (page) coordinates to the panel's.
		/// </summary>
		public Matrix Matrix
		{
			get { return matrix; }
		}

		/// <summary>
		/// A page point as the panel shows it.
		/// </summary>
		public System.Drawing.Point ToVisiblePoint(System.Drawing.Point point)
		{
			System.Drawing.Point[] points = { point };
			matrix.TransformPoints(points);
			return points[0];
		}

		/// <summary>
		/// A page rectangle as the panel shows it, and back.
		/// </summary>
		public System.Drawing.Rectangle ToVisibleRect(System.Drawing.Rectangle rect)
		{
			return TransformRect(matrix, rect);
		}

		public System.Drawing.Rectangle FromVisibleRect(System.Drawing.Rectangle rect)
		{
			using (Matrix inverted = matrix.Clone())
			{
				inverted.Invert();
				return TransformRect(inverted, rect);
			}
		}

		internal static System.Drawing.Rectangle TransformRect(Matrix matrix, System.Drawing.Rectangle rect)
		{
			System.Drawing.Point[] points = { rect.Location, new System.Drawing.Point(rect.Right, rect.Bottom) };
			matrix.TransformPoints(points);
			return System.Drawing.Rectangle.FromLTRB(System.Math.Min(points[0].X, points[1].X), System.Math.Min(points[0].Y, points[1].Y),
				System.Math.Max(points[0].X, points[1].X), System.Math.Max(points[0].Y, points[1].Y));
		}

		protected override DispatchingStrategy CreateDispatchingStrategy()
		{
			return new TransformationPanelDispatcher(this);
		}
	}

	/// <summary>
	/// Paints the children of a transformation panel through its matrix, and maps points through it and its inverse.
	/// </summary>
	public class TransformationPanelDispatcher : StandardDispatcher
	{
		public TransformationPanelDispatcher(Glyph ownerGlyph)
			: base(ownerGlyph)
		{
		}

		private Matrix Matrix
		{
			get { return ((TransformationPanel)OwnerGlyph).Matrix; }
		}

		public override Point TranslateFromChildPoint(Glyph child, Point point)
		{
			return ToVisiblePoint(base.TranslateFromChildPoint(child, point));
		}

		public override Point TranslateToChildPoint(Glyph child, Point point)
		{
			System.Drawing.Point[] points = { point };
			using (Matrix inverted = Matrix.Clone())
			{
				inverted.Invert();
				inverted.TransformPoints(points);
			}
			return base.TranslateToChildPoint(child, points[0]);
		}

		/// <summary>
		/// A page point as the panel shows it.
		/// </summary>
		public System.Drawing.Point ToVisiblePoint(System.Drawing.Point point)
		{
			System.Drawing.Point[] points = { point };
			Matrix.TransformPoints(points);
			return points[0];
		}

		/// <summary>
		/// A page rectangle as the panel shows it (the box around its shown corners).
		/// </summary>
		public System.Drawing.Rectangle ToVisibleRect(System.Drawing.Rectangle rect)
		{
			return TransformationPanel.TransformRect(Matrix, rect);
		}

		protected override void DispatchPaint(Glyph glyph, System.Drawing.Region clipRegion, RenderingPaintEventArgs e)
		{
			using (Matrix inverted = Matrix.Clone())
			{
				inverted.Invert();
				e.Surface.MultiplyTransform(Matrix);
				base.DispatchPaint(glyph, clipRegion, e);
				e.Surface.MultiplyTransform(inverted);
			}
		}
	}
}
