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
