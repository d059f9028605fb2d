// Stand-in (with Core.cs) for the client's HtmlRenderer fork: the pen and path bases that 060's Android PenAdapter and
// GraphicsPathAdapter override, with only the members they override.
using System;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace TheArtOfDev.HtmlRenderer.Adapters.Entities
{
	public enum RDashStyle
	{
		Solid,
		Dash,
		Dot
	}
}

namespace TheArtOfDev.HtmlRenderer.Adapters
{
	public abstract class RPen
	{
		public abstract double Width { get; set; }

		public abstract RDashStyle DashStyle { get; set; }
	}

	public abstract class RGraphicsPath : IDisposable
	{
		public enum Corner
		{
			TopLeft,
			TopRight,
			BottomLeft,
			BottomRight
		}

		public abstract void Start(double x, double y);

		public abstract void LineTo(double x, double y);

		public abstract void ArcTo(double x, double y, double size, Corner corner);

		public abstract void Dispose();
	}
}
