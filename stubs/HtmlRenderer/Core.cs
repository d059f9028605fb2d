// Stand-in for the handheld client's fork of the HtmlRenderer library (TheArtOfDev.HtmlRenderer), which no
// part holds and no registry serves. It keeps the types and members the client's text-markup forms use.
using System;

namespace TheArtOfDev.HtmlRenderer.Adapters.Entities
{
	public struct RPoint
	{
		public static int RoundSize(double value)
		{
			return (int)Math.Ceiling(value);
		}

		public RPoint(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }
	}
}

namespace TheArtOfDev.HtmlRenderer.Adapters
{
	/// <summary>
	/// An image the layout places (142's ImageAdapter wraps a System.Drawing image in it).
	/// </summary>
	public abstract class RImage : IDisposable
	{
		public abstract double Width { get; }

		public abstract double Height { get; }

		public abstract bool IsStretech { get; set; }

		public abstract void Dispose();
	}
}

namespace TheArtOfDev.HtmlRenderer.Core
{
	public class CssData
	{
	}

	public class HtmlContainerInt
	{
	}
}

namespace TheArtOfDev.HtmlRenderer.Core.Dom
{
	public class CssBox
	{
	}
}

namespace TheArtOfDev.HtmlRenderer.Compact
{
	internal static class Namespace
	{
	}
}
