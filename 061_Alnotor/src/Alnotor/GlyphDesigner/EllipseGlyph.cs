/*
 * Draws a glyph as an ellipse inside its client area, inset by the pen thickness, and hit-tests
 * points against the ellipse inscribed in the glyph's full width and height.
 */
using Special.Gui;
using Special.Drawing;
using Alnotor.GlyphDesigner.LabelDesign;

namespace Alnotor.GlyphDesigner
{
	public class EllipseGlyph : ShapeGlyph
	{
		public EllipseGlyph():base()
		{
		}

		public override bool ContainsPoint(System.Drawing.Point point)
		{
			int delta_x = point.X - CenterPoint.X;
			int delta_y = CenterPoint.Y - point.Y;
			
			float x_div_a = (float)delta_x/((float)Width/2.0f);
			
			// Uses the ellipse rule dy^2 <= b^2(1 - (dx/a)^2) with a = Width/2 and b = Height/2;
			// e.g. Width 100, Height 50 and a point 25 right of centre give dy^2 <= 625*0.75, so
			// up to about 21.6 above or below is inside.
			if((float)delta_y*delta_y <= (Height * Height)/4.0f * (1-x_div_a*x_div_a))
				return true;
			else
				return false;
		}		
		
		protected override void Render(Special.Gui.RenderingPaintEventArgs e)
		{
			lock (DevXGlyph.LockForRender)
			{
				base.Render(e);
				int pd = (int)Pen.Thickness;
				// Inset keeps the stroke inside the glyph; the cast truncates, so a 1.2 pen gives
				// 1.
				Rectangle rect = new Rectangle(pd, pd, ClientRectangle.Width-2*pd, ClientRectangle.Height-2*pd);
				if(Brush != null)
					e.Surface.FillEllipse(Brush, rect.X, rect.Y, rect.Width, rect.Height);
				if(Pen != null)
					e.Surface.DrawEllipse(Pen, rect.X, rect.Y, rect.Width, rect.Height);
			}
		}
	}
}
