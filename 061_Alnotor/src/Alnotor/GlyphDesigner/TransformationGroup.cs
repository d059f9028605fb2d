using System;
using System.Drawing.Drawing2D;
using Special.Gui;
using Special.Drawing;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// Represents transformation group in the scene.
	/// </summary>
	public class TransformationGroup
	{
		/// <summary>
		/// The parent glyph.
		/// </summary>
		private Glyph parentGlyph;

		/// <summary>
		/// Children.
		/// </summary>
		private GlyphCollection glyphs = new GlyphCollection();

		/// <summary>
		/// Transformation matrix.
		/// </summary>
		private Matrix matrix = new Matrix();

		/// <summary>
		/// Last matrix used for inverted matrix cache.
		/// </summary>
		private Matrix lastMatrix;

		/// <summary>
		/// Inverted matrix.
		/// </summary>
		private Matrix inverted;

		/// <summary>
		/// Center point.
		/// </summary>
		private Point centerPoint = Point.Zero;

		/// <summary>
		/// Rotation angle.
		/// </summary>
		private float rotationAngle;

		/// <summary>
		/// Location of glyph.
		/// </summary>
		private PointF location = new PointF(0.0f, 0.0f);

		/// <summary>
		/// Initializes a new instance of the <see cref="TransformationGroup"/> class.
		/// </summary>
		public TransformationGroup(Glyph parentGlyph)
		{
			if (parentGlyph == null)
				throw new ArgumentNullException("parentGlyph");

			this.parentGlyph = parentGlyph;
		}

		/// <summary>
		/// Gets the parent glyph.
		/// </summary>
		/// <value>The parent glyph.</value>
		public Glyph ParentGlyph
		{
			get { return parentGlyph; }
		}

		/// <summary>
		/// Gets glyphs belonging to this group.
		/// </summary>
		/// <value>The glyphs.</value>
		public GlyphCollection Glyphs
		{
			get { return glyphs; }
		}

		/// <summary>
		/// Gets or sets the matrix describing transformation.
		/// </summary>
		/// <value>The matrix.</value>
		/// <exception cref="ArgumentNullException">Given value is null.</exception>
		public Matrix Matrix
		{
			get { return matrix; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// Only a different instance resets the cache. Changing the current matrix in place
				// is caught instead by the Equals check in InvertedMatrix.
				if (matrix != value)
				{
					matrix = value;
					if (inverted != null)
						inverted.Dispose();
					inverted = null;
					lastMatrix = null;
				}
			}
		}

		/// <summary>
		/// Gets the inverted matrix describing transformation of points in
		/// opposite direction, from scene to glyph.
		/// </summary>
		/// <value>The inverted matrix.</value>
		public Matrix InvertedMatrix
		{
			get
			{
				// The inverse is rebuilt whenever the matrix no longer equals the snapshot taken
				// at the last inversion, which covers in-place Scale or Translate. Invert throws
				// if the matrix is singular, for example after a zero scale.
				if (!matrix.Equals(lastMatrix))
				{
					lastMatrix = matrix.Clone();
					// The previous inverted instance is replaced here without being disposed.
					inverted = matrix.Clone();
					inverted.Invert();
				}

				return inverted;
			}
		}

		/// <summary>
		/// Gets or sets the center point.
		/// </summary>
		/// <value>The center point.</value>
		public Point CenterPoint
		{
			get { return centerPoint; }
			set
			{
				if (centerPoint != value)
				{
					centerPoint = value;
					OnCenterPointChanged();
				}
			}
		}

		/// <summary>
		/// Called when center point changed.
		/// </summary>
		protected virtual void OnCenterPointChanged()
		{ }

		/// <summary>
		/// Gets or sets the rotation angle.
		/// </summary>
		/// <value>The rotation angle.</value>
		public float RotationAngle
		{
			get { return rotationAngle; }
			set
			{
				if (rotationAngle != value)
				{
					// The rotation is applied as a change from the current angle, turning about
					// CenterPoint. Example: going from 30 to 45 rotates by 15 more degrees.
					Rotate(value - rotationAngle);
				}
			}
		}

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>The location.</value>
		public PointF Location
		{
			get { return location; }
			set
			{
				if (location != value)
				{
					float dx = value.X - location.X;
					float dy = value.Y - location.Y;
					location = value;
					// Appended, so the move happens in scene space after any rotation and is not
					// itself rotated.
					matrix.Translate(dx, dy, MatrixOrder.Append);
					InvalidateGlyphs();
				}
			}
		}

		/// <summary>
		/// Rotates the group at the point with given angle.
		/// </summary>
		/// <param name="center">The center.</param>
		/// <param name="angle">The angle.</param>
		public void RotateAt(Point center, float angle)
		{
			// The new centre is also stored, so later Rotate calls turn about the same point.
			CenterPoint = center;
			matrix.RotateAt(angle, (System.Drawing.PointF)center, MatrixOrder.Append);
			rotationAngle += angle;
			InvalidateGlyphs();
		}

		/// <summary>
		/// Rotates the group using center point and given angle.
		/// </summary>
		/// <param name="angle">The angle.</param>
		public void Rotate(float angle)
		{
			matrix.RotateAt(angle, (System.Drawing.PointF)centerPoint, MatrixOrder.Append);
			rotationAngle += angle;
			InvalidateGlyphs();
		}

		/// <summary>
		/// Invalidates all glyphs in this group.
		/// </summary>
		protected void InvalidateGlyphs()
		{
			ParentGlyph.Invalidate();

			foreach (Glyph glyph in glyphs)
			{
				glyph.Invalidate();
			}
		}

		/// <summary>
		/// Transforms the given point to visible.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>Returns transformed point.</returns>
		public Point PointToVisible(Point point)
		{
			System.Drawing.Point[] points = { (System.Drawing.Point)point };
			Matrix.TransformPoints(points);
			return (Point)points[0];
		}

		/// <summary>
		/// Transforms the given rectangle to visible.
		/// </summary>
		/// <param name="rect">The rect.</param>
		/// <returns>
		/// Returns array of transformed points.
		/// </returns>
		public System.Drawing.Point[] RectToVisible(Rectangle rect)
		{
			// Corners run clockwise in screen terms from the top-left, matching QuadrangleF P0 to
			// P3. Integer points are rounded after the transform.
			System.Drawing.Point[] points =
			{
				   (System.Drawing.Point)rect.Location,
				   (System.Drawing.Point)new Point(rect.Location.X + rect.Width, rect.Location.Y),
				   (System.Drawing.Point)new Point(rect.Location.X + rect.Width, rect.Location.Y + rect.Height),
				   (System.Drawing.Point)new Point(rect.Location.X, rect.Location.Y + rect.Height)
			   };

			Matrix.TransformPoints(points);

			return points;
		}

		/// <summary>
		/// Rects to visible F.
		/// </summary>
		/// <param name="rect">The rect.</param>
		/// <returns>Returns transformed array.</returns>
		public System.Drawing.PointF[] RectToVisibleF(RectangleF rect)
		{
			System.Drawing.PointF[] points = 
			{
				   (System.Drawing.PointF)rect.Location,
				   (System.Drawing.PointF)new PointF(rect.Location.X + rect.Width, rect.Location.Y),
				   (System.Drawing.PointF)new PointF(rect.Location.X + rect.Width, rect.Location.Y + rect.Height),
				   (System.Drawing.PointF)new PointF(rect.Location.X, rect.Location.Y + rect.Height)
			   };

			Matrix.TransformPoints(points);

			return points;
		}
	}
}
