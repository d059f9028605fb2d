// Written from its caller (in no part): 140's GraphicsHelper draws a line between two points rounded as GDI does.
using System.Drawing;

namespace Alnotor.Printing.Labels
{
	public static class PointFExtensions
	{
		public static Point ToPoint(this PointF point)
		{
			return Point.Round(point);
		}
	}
}
