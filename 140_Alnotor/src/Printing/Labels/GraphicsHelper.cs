/*
 * Extension overloads that let float coordinates reach the Graphics drawing calls that take ints,
 * converting each value before drawing. Graphics' own overloads win when one applies, so the int
 * calls inside these methods resolve to Graphics and not back here.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Alnotor.Printing.Labels
{
	/// <summary>
	/// This Class provides drawing interface for the device context.
	/// All methods mimic the behavior of GDI calls.
	/// </summary>
	public static class GraphicsHelper
	{
		public static void DrawLine(this Graphics dc, Pen pen, PointF point1, PointF point2)
		{
			var p1 = point1.ToPoint();
			var p2 = point2.ToPoint();
			dc.DrawLine(pen, p1.X, p1.Y, p2.X, p2.Y);
		}

		public static void FillRectangle(this Graphics dc, Brush brush, Single x, Single y, Single width, Single height)
		{
			// Each value is rounded up, not to the nearest integer: an x of 1.2 and a width of 3.1
			// become 2 and 4.
			int cx = (int) Math.Ceiling(width);
			int cy = (int) Math.Ceiling(height);
			int x1 = (int) Math.Ceiling(x);
			int y1 = (int) Math.Ceiling(y);

			dc.FillRectangle(brush, x1, y1, cx, cy);
		}

		public static void FillRectangle(this Graphics dc, Brush brush, RectangleF rect)
		{
			int cx = (int) Math.Ceiling(rect.Width);
			int cy = (int) Math.Ceiling(rect.Height);
			int x1 = (int) Math.Ceiling(rect.X);
			int y1 = (int) Math.Ceiling(rect.Y);

			dc.FillRectangle(brush, x1, y1, cx, cy);
		}
	}
}
