using System;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// How far the view is panned (PanEventHandler; GlyphPanel rounds Dx and Dy to whole pixels). Written from its
	/// callers.
	/// </summary>
	public class PanEventArgs : EventArgs
	{
		public PanEventArgs(float dx, float dy)
		{
			Dx = dx;
			Dy = dy;
		}

		public float Dx { get; private set; }

		public float Dy { get; private set; }
	}
}
