// Stand-in (with Adapters.cs and Core.cs) for the client's HtmlRenderer fork: the drawing surface base (RGraphics) and the
// entities, adapter, font and brush bases that 060's Android GraphicsAdapter overrides and takes, with only those members.
using System;
using System.Collections.Generic;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace TheArtOfDev.HtmlRenderer.Adapters.Entities
{
	public struct RRect
	{
		public RRect(double x, double y, double width, double height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public double Left => X;
		public double Top => Y;
		public double Right => X + Width;
		public double Bottom => Y + Height;
	}

	public struct RSize
	{
		public RSize(double width, double height)
		{
			Width = width;
			Height = height;
		}

		public double Width { get; set; }
		public double Height { get; set; }
	}

	public struct RColor
	{
		public static RColor Black => FromArgb(255, 0, 0, 0);

		public static RColor FromArgb(int alpha, int red, int green, int blue) => new RColor { A = (byte)alpha, R = (byte)red, G = (byte)green, B = (byte)blue };

		public byte A { get; private set; }
		public byte R { get; private set; }
		public byte G { get; private set; }
		public byte B { get; private set; }
	}
}

namespace TheArtOfDev.HtmlRenderer.Adapters
{
	/// <summary>The platform's adapter (fonts, colours, images).</summary>
	public abstract class RAdapter
	{
	}

	public abstract class RFont
	{
		/// <summary>The line height (negative until measured).</summary>
		public abstract double Height { get; }
	}

	public abstract class RBrush : IDisposable
	{
		public abstract void Dispose();
	}

	/// <summary>The surface the layout draws on: a stack of clip rectangles (the first the surface's bounds) and the
	/// drawing operations each platform's graphics implements.</summary>
	public abstract class RGraphics : IDisposable
	{
		protected readonly RAdapter _adapter;
		protected readonly Stack<RRect> _clipStack = new Stack<RRect>();

		protected RGraphics(RAdapter adapter, RRect initialClip)
		{
			_adapter = adapter;
			_clipStack.Push(initialClip);
		}

		public abstract bool SaveAndResetDrawingContext();
		public abstract bool RestoreDrawingContext();
		public abstract void PopClip();
		public abstract void PushClip(RRect rect);
		public abstract void PushClipExclude(RRect rect);
		public abstract object SetAntiAliasSmoothingMode();
		public abstract void ReturnPreviousSmoothingMode(object prevMode);
		public abstract RSize MeasureString(string str, RFont font);
		public abstract void MeasureString(string str, RFont font, double maxWidth, out int charFit, out double charFitWidth);
		public abstract void DrawString(string str, RFont font, RColor color, RPoint point, RSize size, bool rtl);
		public abstract IntPtr GetHDC();
		public abstract object GetGraphicsObject();
		public abstract RBrush GetTextureBrush(RImage image, RRect dstRect, RPoint translateTransformLocation);
		public abstract RGraphicsPath GetGraphicsPath();
		public abstract void Dispose();
		public abstract void DrawEdge(RRect r, int edge, int grfFlags);
		public abstract void DrawLine(RPen pen, double x1, double y1, double x2, double y2);
		public abstract void DrawRectangle(RPen pen, double x, double y, double width, double height);
		public abstract void DrawRectangle(RBrush brush, double x, double y, double width, double height);
		public abstract void DrawImage(RImage image, RRect destRect, RRect srcRect);
		public abstract void DrawImage(RImage image, RRect destRect);
		public abstract void DrawPath(RPen pen, RGraphicsPath path);
		public abstract void DrawPath(RBrush brush, RGraphicsPath path);
		public abstract void DrawRoundedBox(RRect r, double radiusX, double radiusY, RBrush brush);
		public abstract void DrawPolygon(RBrush brush, RPoint[] points);
	}
}

namespace TheArtOfDev.HtmlRenderer.Core.Utils
{
	public static class ArgChecker
	{
		public static void AssertArgNotNull(object arg, string argName)
		{
			if (arg == null)
				throw new ArgumentNullException(argName);
		}
	}
}
