/*
 * Draws a glyph as a rectangle filled with the shape's brush and outlined with its pen, inset from
 * the client area by the pen thickness on every side, under the shared render lock.
 */
using Special.Gui;
using Special.Drawing;
using Alnotor.GlyphDesigner.LabelDesign;

namespace Alnotor.GlyphDesigner
{
	public class RectangleGlyph : ShapeGlyph
	{
		public RectangleGlyph():base()
		{
		}

		protected override void Render(Special.Gui.RenderingPaintEventArgs e)
		{
			lock (DevXGlyph.LockForRender)
			{
				base.Render(e);
				int pd = (int)Pen.Thickness;
				Rectangle rect = new Rectangle(pd, pd, ClientRectangle.Width-2*pd, ClientRectangle.Height-2*pd);
				if(Brush != null)
					e.Surface.FillRectangle(Brush, rect);
				if(Pen != null)
					e.Surface.DrawRectangle(Pen, rect);
			}
		}
	}
}
