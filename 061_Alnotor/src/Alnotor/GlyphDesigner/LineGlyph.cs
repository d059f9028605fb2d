/*
 * Draws a glyph as one straight line across its client rectangle in one of six directions, and
 * hit-tests points by their distance from that line. GetPoints turns the direction into two end
 * points, and both Render and ContainsPoint use it, so drawing and hit-testing agree on where the
 * line lies.
 */
using System;
using Special.Gui;
using Special.Drawing;
using Alnotor.GlyphDesigner.LabelDesign;

namespace Alnotor.GlyphDesigner
{
	public class LineGlyph : ShapeGlyph
	{
		private LineDirection lineDirection;

		public LineGlyph()
		{
		}

		public LineDirection Direction
		{
			get
			{
				return lineDirection;
			}
			set
			{
				lineDirection = value;
			}
		}
		
		/// <summary>
		/// End points are in client coordinates: horizontal and vertical lines run through the
		/// middle, diagonals join opposite corners; e.g. a 40x20 area with Horizontal gives (0,10)
		/// to (40,10). A direction not listed throws.
		/// </summary>
		public void GetPoints(out System.Drawing.Point p0, out System.Drawing.Point p1)
		{
			switch(lineDirection)
			{
				case LineDirection.Horizontal:
					p0 = new System.Drawing.Point(0, ClientRectangle.Height/2);
					p1 = new System.Drawing.Point(ClientRectangle.Width, ClientRectangle.Height/2);
					break;
				case LineDirection.Vertical:
					p0 = new System.Drawing.Point(ClientRectangle.Width/2, 0);
					p1 = new System.Drawing.Point(ClientRectangle.Width/2, ClientRectangle.Height);
					break;
				case LineDirection.BottomLeftToTopRight:
					p0 = new System.Drawing.Point(0, ClientRectangle.Height);
					p1 = new System.Drawing.Point(ClientRectangle.Width, 0);
					break;
				case LineDirection.TopLeftToBottomRight:
					p0 = new System.Drawing.Point(0, 0);
					p1 = new System.Drawing.Point(ClientRectangle.Width, ClientRectangle.Height);
					break;
				case LineDirection.TopRightToBottomLeft:
					p0 = new System.Drawing.Point(ClientRectangle.Width, 0);
					p1 = new System.Drawing.Point(0, ClientRectangle.Height);
					break;
				case LineDirection.BottomRightToTopLeft:
					p0 = new System.Drawing.Point(ClientRectangle.Width, ClientRectangle.Height);
					p1 = new System.Drawing.Point(0, 0);
					break;
				default:
					throw new Exception();
			}
		}
		
		public override bool ContainsPoint(System.Drawing.Point point)
		{
			// Points outside the client rectangle never count, even if they lie near the line's
			// extension.
			if(!ClientRectangle.Contains(point))
				return false;
			
			System.Drawing.Point p0;
			System.Drawing.Point p1;
			
			this.GetPoints(out p0, out p1);
			
			// Projects the point onto the line through p0 and p1 and measures back to it; with a
			// 1.2 pen, whole distances up to 3 (below 3.6) count as hits.
			System.Drawing.Point pr = System.Drawing.Point.Round(Geom.ProjectPointToDirection(point,
				p0,
				p1));
			int dist = Geom.GetDistance(pr, point);
			if(dist < 3 * this.Pen.Thickness)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		protected override void Render(Special.Gui.RenderingPaintEventArgs e)
		{
			base.Render (e);
			System.Drawing.Point p0;
			System.Drawing.Point p1;
			this.GetPoints(out p0, out p1);
			lock (DevXGlyph.LockForRender)
				e.Surface.DrawLine(this.Pen, p0, p1);
		}
	}
}
