/*
 * Builds an Android Path from the renderer's path calls; GraphicsAdapter.DrawPath reads the result
 * through GraphicsPath. Start must come first because it moves to the first point and records it.
 * Each LineTo and ArcTo then updates _lastPoint, which ArcTo needs to place the bounding box of
 * its arc.
 */
using System;
using Android.Graphics;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
  /// <summary>
  /// Adapter for Android Graphics Path object.
  /// </summary>
  internal sealed class GraphicsPathAdapter : RGraphicsPath
  {
    private Path _graphicsPath = new Path();
    /// <summary>
    /// Gets the underline graphics path object.
    /// </summary>
    public Path GraphicsPath { get { return _graphicsPath; } }

    private RPoint _lastPoint;
    private RPoint _firstPoint;

    /// <summary>
    /// True when the last point lies within 0.00001 of the first, measured as the sum of the x and
    /// y differences.
    /// </summary>
    private bool IsClosedNow()
    {
      if (Math.Abs(_lastPoint.X - _firstPoint.X) + Math.Abs(_lastPoint.Y - _firstPoint.Y) < 0.00001)
        return true;
      return false;
    }

    public override void Start(double x, double y)
    {
      _lastPoint = new RPoint(x, y);
      _firstPoint = _lastPoint;
      _graphicsPath.MoveTo((float)_lastPoint.X, (float)_lastPoint.Y);
    }

    public override void LineTo(double x, double y)
    {
      _graphicsPath.LineTo((float)x, (float)y);

      _lastPoint = new RPoint(x, y);
    }

    /// <summary>
    /// Adds a quarter circle of radius size inside a square of side 2·size. Example: last point
    /// (90,0), corner TopRight, target (100,10), size 10 gives x3 = 90−10 = 80 and y3 = 0, so the
    /// square is (80,0)–(100,20). The arc starts at 270° and sweeps 90°, ending at (100,10).
    /// </summary>
    public override void ArcTo(double x, double y,double size, Corner corner)
    {
      var x2 = Math.Min(x, _lastPoint.X);
      var xOffset = (corner == Corner.TopRight || corner == Corner.BottomRight) ? size : 0;
      float x3 = (float)(x2 - xOffset);

      var y2 = Math.Min(y, _lastPoint.Y);
      var yOffset = (corner == Corner.BottomLeft || corner == Corner.BottomRight) ? size : 0;
      float y3 = (float)(y2 - yOffset);

      _lastPoint = new RPoint(x, y);

      using (var r = new RectF(x3, y3, x3 + ((float)size * 2), y3 + ((float)size * 2)))
      {
        _graphicsPath.ArcTo(r, (float)GetStartAngle(corner), 90);
      }
    }

    /// <summary>
    /// Nulling the path makes a second Dispose do nothing.
    /// </summary>
    public override void Dispose()
    {
      if (_graphicsPath != null)
      {
        _graphicsPath.Dispose();
        _graphicsPath = null;
      }
    }

    /// <summary>
    /// Angles follow Android's convention of degrees clockwise from the positive x-axis, so 270 is
    /// the top of the oval; any other Corner value throws.
    /// </summary>
    private static int GetStartAngle(Corner corner)
    {
      switch (corner)
      {
        case Corner.TopLeft:
          return 180;
        case Corner.TopRight:
          return 270;
        case Corner.BottomLeft:
          return 90;
        case Corner.BottomRight:
          return 0;
        default:
          throw new ArgumentOutOfRangeException("corner");
      }
    }
  }
}
