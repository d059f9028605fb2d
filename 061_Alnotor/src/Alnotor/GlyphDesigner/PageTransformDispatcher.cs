using System;
using Special.Drawing;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// PageTransformDispatcher dispatches <see cref="MouseEvent"/> objects to children glyphs,
	/// and transforms mouse coordinates using inverted matrix at the same time.
	/// </summary>
	public class PageTransformDispatcher : TransformationPanelDispatcher
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="PageTransformDispatcher"/> class.
		/// </summary>
		/// <param name="ownerGlyph">The owned glyph.</param>
		public PageTransformDispatcher(Glyph ownerGlyph) : base(ownerGlyph)
		{ }

		/// <summary>
		/// Transforms given child coordinates to parent coordinates.
		/// </summary>
		/// <param name="child">The child.</param>
		/// <param name="point">The point.</param>
		/// <returns>Returns the point in parent coordinates.</returns>
		/// <exception cref="ArgumentNullException">Given child is null.</exception>
		/// <exception cref="ArgumentException">Given child glyph parent differs from this dispatcher owner glyph.</exception>
		public override Point TranslateFromChildPoint(Glyph child, Point point)
		{
			if (child == null)
			{
				throw new ArgumentNullException("child");
			}

			// Only direct children of the owner glyph can be translated, since only their Left and
			// Top are relative to it.
			if (child.Parent != OwnerGlyph)
			{
				throw new ArgumentException("Given child glyph parent differs " +
					"from this dispatcher owner glyph.", "child");
			}

			Point result = new Point(point.X + child.Left, point.Y + child.Top);
			return result;
		}
	}
}
