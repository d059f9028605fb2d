using System.Windows.Forms;
using Point = Special.Drawing.Point;

namespace Special.Gui
{
	/// <summary>
	/// How a glyph hands painting and the mouse on to its children, and maps points between its own coordinates and
	/// theirs. Written from its callers.
	/// </summary>
	public abstract class DispatchingStrategy
	{
		private readonly Glyph ownerGlyph;

		protected DispatchingStrategy(Glyph ownerGlyph)
		{
			this.ownerGlyph = ownerGlyph;
		}

		public Glyph OwnerGlyph
		{
			get { return ownerGlyph; }
		}

		public abstract Point TranslateFromChildPoint(Glyph child, Point point);

		public abstract Point TranslateToChildPoint(Glyph child, Point point);

		/// <summary>
		/// Paints the owner's children, first child first.
		/// </summary>
		public void DispatchPaint(RenderingPaintEventArgs e)
		{
			foreach (Glyph child in ownerGlyph.PrivateChildren)
				DispatchPaint(child, null, e);
			foreach (Glyph child in ownerGlyph.Children)
				DispatchPaint(child, null, e);
		}

		protected abstract void DispatchPaint(Glyph glyph, System.Drawing.Region clipRegion, RenderingPaintEventArgs e);

		protected abstract bool DispatchMouseWheel(MouseEventArgs e);
	}

	/// <summary>
	/// Children placed by their location: a child's point is the owner's point less the child's corner, and each
	/// child paints in its own coordinates.
	/// </summary>
	public class StandardDispatcher : DispatchingStrategy
	{
		public StandardDispatcher(Glyph ownerGlyph)
			: base(ownerGlyph)
		{
		}

		public override Point TranslateFromChildPoint(Glyph child, Point point)
		{
			return new Point(point.X + child.Left, point.Y + child.Top);
		}

		public override Point TranslateToChildPoint(Glyph child, Point point)
		{
			return new Point(point.X - child.Left, point.Y - child.Top);
		}

		protected override void DispatchPaint(Glyph glyph, System.Drawing.Region clipRegion, RenderingPaintEventArgs e)
		{
			if (!glyph.Visible)
				return;

			e.Surface.TranslateTransform(glyph.Left, glyph.Top);
			glyph.ReceivePaint(new RenderingPaintEventArgs(e.Surface, Special.Drawing.Rectangle.Infinite));
			e.Surface.TranslateTransform(-glyph.Left, -glyph.Top);
		}

		protected override bool DispatchMouseWheel(MouseEventArgs e)
		{
			return false;
		}
	}
}
