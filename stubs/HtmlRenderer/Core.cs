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
		// the object the layout's creator tags a box with (142's HTMLAdapterCoreUtils reads the client's TextBlock from it)
		public object TagObject { get; set; }
	}
}

namespace TheArtOfDev.HtmlRenderer.Adapters
{
	/// <summary>
	/// The host's evaluation of a box's expressions and units, which the layout asks (142's HTMLAdapterCoreUtils
	/// implements it): the members it implements.
	/// </summary>
	public interface IAdapterCoreUtils
	{
		object GetLocalScope(Core.Dom.CssBox box);
		string EvalExpressionString(string s, object localScope);
		double EvalPx(double value);
		double EvalPtToPx(double value);
		double EvalSpToPx(double value);
		int EvalColorName(string colorName);
	}
}

namespace TheArtOfDev.HtmlRenderer.Compact.Utilities
{
	public static class Utils
	{
		// a CSS colour name as System.Drawing names it
		public static System.Drawing.Color GetNamedColor(string colorName)
		{
			return System.Drawing.Color.FromName(colorName);
		}
	}
}

namespace TheArtOfDev.HtmlRenderer.Compact
{
	internal static class Namespace
	{
	}
}
