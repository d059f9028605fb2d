/*
 * Carries the horizontal and vertical offsets a grip inspector reports through its
 * LocationChanging event.
 */
using System;

namespace Alnotor.GlyphDesigner
{
	public class LocationChangingEventArgs : EventArgs
	{
		private int dx;
		private int dy;

		public LocationChangingEventArgs(int dx, int dy)
		{
			this.dx = dx;
			this.dy = dy;
		}

		public int Dx
		{
			get
			{
				return dx;
			}
		}

		public int Dy
		{
			get
			{
				return dy;
			}
		}
	}
}
