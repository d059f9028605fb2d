/*
 * Implements the renderer's drawing surface on an Android Canvas; the HTML renderer calls these
 * overrides to clip, measure text and draw lines, rectangles, paths, images and strings. Shape
 * drawing reuses one Paint per adapter and sets its color, style and flags from the current Flags
 * value before each draw. Text goes through pooled PaintHolder objects that all adapters share
 * under a lock. SaveAndResetDrawingContext unwinds the canvas's save levels into _savedClips and
 * RestoreDrawingContext replays them; in between, PushClip and PopClip do nothing. MeasureString
 * and DrawString also fill in a font's metrics while its Height is negative.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Alnotor.HtmlRenderer.Compact.Android.Utilities;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Compact.Utilities;
using TheArtOfDev.HtmlRenderer.Core;
using TheArtOfDev.HtmlRenderer.Core.Utils;

namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
  public sealed class GraphicsAdapter : RGraphics
  {
    #region Static

    public static Activity MainActivity { get; set; }

    /// <summary>
    /// Cache of created paint objects for strings so the objects will be reused.
    /// </summary>
    private static Dictionary<PaintHolder, List<PaintHolder>> _stringHolders;

    static GraphicsAdapter()
    {
      // Keyed by a PaintHolder; each list holds every holder created for keys equal to it, so a
      // holder that is in use is not handed out twice.
      _stringHolders = new Dictionary<PaintHolder, List<PaintHolder>>();
    }

    #endregion


    private readonly Canvas _g;
    /// <summary>
    /// Shared by every shape-drawing method; each one sets the color, flags and style it needs
    /// before drawing, and DrawLine clears its path effect afterwards.
    /// </summary>
    private readonly Paint _paint;
    /// <summary>
    /// When true, Dispose also disposes the canvas; otherwise the caller keeps ownership of it.
    /// </summary>
    private readonly bool _releaseGraphics;
    /// <summary>
    /// Copied into the shared Paint by each shape draw, so a change here takes effect on the next
    /// draw.
    /// </summary>
    public PaintFlags Flags { get; set; }
    /// <summary>
    /// Non-empty only between SaveAndResetDrawingContext and RestoreDrawingContext; holds the clip
    /// bounds of each unwound save level, innermost at the bottom.
    /// </summary>
    private readonly Stack<Rect> _savedClips = new Stack<Rect>();

    /// <summary>
    /// The shared Paint is built by the three-argument constructor, which this one calls, so
    /// both constructors give an adapter that draws.
    /// </summary>
    public GraphicsAdapter(Canvas g, bool useGdiPlusTextRendering)
      : this(g, useGdiPlusTextRendering, false)
    {
    }

    /// <summary>
    /// The canvas's current clip bounds, passed through Convert, become the base class's starting
    /// clip.
    /// </summary>
    public GraphicsAdapter(Canvas g, bool useGdiPlusTextRendering, bool releaseGraphics)
      : base(AndroidAdapter.Instance, g.ClipBounds.Convert())
    {
      ArgChecker.AssertArgNotNull(g, "g");


      _g = g;
      _releaseGraphics = releaseGraphics;
      _paint = new Paint();
      _paint.AntiAlias = true;
      _paint.FilterBitmap = true;
      _paint.Dither = true;
      Flags = PaintFlags.AntiAlias | PaintFlags.FilterBitmap | PaintFlags.Dither;
    }

    /// <summary>
    /// Pops every canvas save level above the first and records each level's clip bounds before
    /// Restore, so drawing starts from the base state. For example, with SaveCount 3 it pushes the
    /// level-3 clip and restores, then pushes the level-2 clip and restores, and stops at 1.
    /// Returns true only if at least one clip was saved; if clips are already saved it changes
    /// nothing and returns false.
    /// </summary>
    public override bool SaveAndResetDrawingContext()
    {
      // save the clip on stack
      if (_savedClips.Count <= 0)
      {
        while (_g.SaveCount > 1)
        {
          var clip = new Rect();
          if (_g.GetClipBounds(clip))
          {
            _savedClips.Push(clip);
            _g.Restore();
          }
          else
          {
            // GetClipBounds returned false, so the unused Rect is released and unwinding stops,
            // leaving the remaining save levels in place.
            clip.Dispose();
            break;
          }
        }
      }
      else
      {
        return false;
      }
      return _savedClips.Count > 0;
    }

    /// <summary>
    /// Pops the clips in reverse of the order they were pushed, so the outermost level is reapplied
    /// first. Each clip is applied with ClipRect, a new save level is then opened, and the Rect is
    /// disposed after use.
    /// </summary>
    public override bool RestoreDrawingContext()
    {
      while (_savedClips.Count > 0)
      {
        using (var clip = _savedClips.Pop())
        {
          _g.ClipRect(clip);
          _g.Save();
        }
      }
      return true;
    }

    /// <summary>
    /// Does nothing while _savedClips holds clips, as PushClip does, so a push ignored there is not
    /// popped here. Otherwise it restores the canvas save opened by PushClip and pops the inherited
    /// _clipStack.
    /// </summary>
    public override void PopClip()
    {
      if (_savedClips.Count > 0)
        return;
      _g.Restore();
      _clipStack.Pop();
    }

    public override void PushClip(RRect rect)
    {
      if (_savedClips.Count > 0)
        return;
      // Save comes before ClipRect so that PopClip's Restore removes exactly this clip; the right
      // and bottom edges are Left+Width and Top+Height.
      _g.Save();
      _clipStack.Push(rect);
      _g.ClipRect((float)rect.Left, (float)rect.Top, (float)(rect.Left + rect.Width), (float)(rect.Top + rect.Height));
    }

    public override void PushClipExclude(RRect rect)
    {
      throw new NotImplementedException("Not used");
    }

    /// <summary>
    /// Adds AntiAlias to Flags and returns Flags as it stands after that change;
    /// ReturnPreviousSmoothingMode assigns whatever value it receives back to Flags.
    /// </summary>
    public override object SetAntiAliasSmoothingMode()
    {
      Flags |= PaintFlags.AntiAlias;

      return Flags;
    }

    public override void ReturnPreviousSmoothingMode(object prevMode)
    {
      // A null mode leaves Flags unchanged.
      if (prevMode != null)
      {
        Flags = (PaintFlags)prevMode;
      }
    }

    public override RSize MeasureString(string str, RFont font)
    {
      var fontAdapter = (FontAdapter)font;
      // Measures with black because only the metrics matter. Width comes from MeasureText, and
      // height is Bottom minus Top, where Top is negative above the baseline; for example, Top -20
      // and Bottom 5 give 25.
      var holder = GetStringPaintHolder(RColor.Black, fontAdapter.FontFamily.Typeface, fontAdapter.SizeInPx);
      try
      {
        var metrics = holder.GetFontMetrics();

        var width = holder.GetPaint().MeasureText(str);
        var height = -metrics.Top + metrics.Bottom;

        // Metrics are filled in only while font.Height is negative. Example: height 25 and Descent
        // 4.2 give 25 and round(21.3) = 21, with -Ascent as the third value.
        if (font.Height < 0)
        {
          var leading = metrics.Descent;

          fontAdapter.SetMetrics((int)Math.Round(height), (int)Math.Round(height - leading + 0.5), -metrics.Ascent);
        }

        return new RSize(width, height);
      }
      finally
      {
        // EndPaint runs in finally, so the holder returns to the pool even if measuring throws.
        holder.EndPaint();
      }
    }

    public override void MeasureString(string str, RFont font, double maxWidth, out int charFit, out double charFitWidth)
    {
      throw new NotImplementedException();
    }

    public override void DrawString(string str, RFont font, RColor color, RPoint point, RSize size, bool rtl)
    {
      var fontAdapter = (FontAdapter)font;
      var holder = GetStringPaintHolder(color, fontAdapter.FontFamily.Typeface, fontAdapter.SizeInPx);
      try
      {
        // https://forums.xamarin.com/discussion/147441/how-do-i-get-the-baseline-of-a-paint

        var metrics = holder.GetFontMetrics();
        var paint = holder.GetPaint();
        // DrawText takes a baseline, so subtracting the negative Ascent moves the top-left point
        // down: Y 100 with Ascent -18 draws at baseline 118.
        _g.DrawText(str, (float)point.X, (float)point.Y - metrics.Ascent, paint);

        // Same metrics as MeasureString, except that the third value here is -Top rather than
        // -Ascent.
        if (font.Height < 0)
        {
          var height = -metrics.Top + metrics.Bottom;
          var leading = metrics.Descent;

          fontAdapter.SetMetrics((int)Math.Round(height), (int)Math.Round(height - leading + 0.5), -metrics.Top);
        }
      }
      finally
      {
        holder.EndPaint();
      }
    }

    /// <summary>
    /// Returns a holder marked busy by BeginPaint, and callers must call EndPaint. Under the lock
    /// it reuses the first idle holder equal to the requested color, typeface and size. If every
    /// such holder is busy or none exists yet, the new holder is started and added, so the list
    /// grows by one.
    /// </summary>
    static PaintHolder GetStringPaintHolder(RColor color, Typeface typeface, int sizeInPx)
    {
      var ph = new PaintHolder(color,  typeface, sizeInPx);

      lock (_stringHolders)
      {
        List<PaintHolder> phs;
        if (!_stringHolders.TryGetValue(ph, out phs))
        {
          phs = new List<PaintHolder>();
          _stringHolders[ph] = phs;
        }

        foreach (var p in phs)
        {
          if (!p.InUse && p.Equals(ph))
          {
            p.BeginPaint();
            return p;
          }
        }

        ph.BeginPaint();
        phs.Add(ph);
        return ph;
      }
    }

    /// <summary>
    /// Returns a zero handle; callers get the Canvas itself through GetGraphicsObject.
    /// </summary>
    public override IntPtr GetHDC()
    {
      return IntPtr.Zero;
    }

    public override object GetGraphicsObject()
    {
      return _g;
    }


    public override RBrush GetTextureBrush(RImage image, RRect dstRect, RPoint translateTransformLocation)
    {
      throw new NotImplementedException();
    }

    public override RGraphicsPath GetGraphicsPath()
    {
      return new GraphicsPathAdapter();
    }

    public override void Dispose()
    {
      // The canvas is disposed only when the adapter was built with releaseGraphics true; the
      // shared Paint is always disposed.
      if (_releaseGraphics)
        _g.Dispose();
      if (_paint != null)
        _paint.Dispose();
    }

    public override void DrawEdge(RRect r, int edge, int grfFlags)
    {
      throw new NotImplementedException();
    }

    public override void DrawLine(RPen pen, double x1, double y1, double x2, double y2)
    {
      var penAdapter = (PenAdapter)pen;
      _paint.Color = new Android.Graphics.Color(penAdapter.Clr.R, penAdapter.Clr.G, penAdapter.Clr.B, penAdapter.Clr.A);
      // Dither is forced on for lines even when Flags lacks it.
      _paint.Flags = Flags | PaintFlags.Dither;
      _paint.SetStyle(Paint.Style.Stroke);
      _paint.StrokeWidth = (float)pen.Width;

      PathEffect dashEffect = null;
      try
      {
        if (pen.DashStyle == RDashStyle.Dot)
        {
          // Dots are circles of half the stroke width, stamped every 4 radii (two stroke widths),
          // so neighbouring dots leave a gap one stroke width wide.
          var circleRadius = 0.5f * _paint.StrokeWidth;
          using (var circle = new Path())
          {
            circle.AddCircle(0f, 0f, circleRadius, Path.Direction.Cw);
            dashEffect = new PathDashPathEffect(circle, 4 * circleRadius,
              0f, PathDashPathEffect.Style.Translate);

            //move start and end points so that lines are drawn more like lines and less
            //like parallelograms
            //https://stackoverflow.com/questions/12470411/how-to-make-ends-of-dashed-line-circled-in-android
            var lineLength = Math.Sqrt((y2 - y1) * (y2 - y1) + (x2 - x1) * (x2 - x1));
            // Each end moves inward by one radius along the line. With width 2 the radius is 1, so
            // a line from 0 to 100 is drawn from 1 to 99.
            var circleTangentPos = circleRadius / lineLength; // ratio of circle radius to line length
            var remainderPos = (lineLength - circleRadius) / lineLength;
            var newStartX = x1 + (x2 - x1) * circleTangentPos;
            var newStartY = y1 + (y2 - y1) * circleTangentPos;
            var newEndX = x1 + (x2 - x1) * remainderPos;
            var newEndY = y1 + (y2 - y1) * remainderPos;
            x1 = newStartX;
            y1 = newStartY;
            x2 = newEndX;
            y2 = newEndY;
          }
        }
        else
        {
          if (pen.DashStyle == RDashStyle.Dash)
          {
            //https://developer.android.com/reference/android/graphics/DashPathEffect
            float dashmarksize = 2 * _paint.StrokeWidth;
            // With width 2, this gives dashes 4 long separated by gaps of 2.
            float spacebetweenmarks = _paint.StrokeWidth;
            dashEffect = new DashPathEffect(new[] { dashmarksize, spacebetweenmarks }, 0);
          }
        }

        if (dashEffect != null)
        {
          _paint.SetPathEffect(dashEffect);
        }
        _g.DrawLine((float)x1, (float)y1, (float)x2, (float)y2, _paint);
      }
      finally
      {
        // Clearing the path effect keeps later draws with the shared Paint solid; the effect
        // object is disposed afterwards.
        _paint.SetPathEffect(null);
        dashEffect?.Dispose();
      }
    }

    /// <summary>
    /// Outlines the rectangle with the pen's color and width; the right and bottom edges are
    /// x+width and y+height.
    /// </summary>
    public override void DrawRectangle(RPen pen, double x, double y, double width, double height)
    {
      PenAdapter penAdapter = (PenAdapter)pen;

      _paint.Color = new Android.Graphics.Color(penAdapter.Clr.R, penAdapter.Clr.G, penAdapter.Clr.B, penAdapter.Clr.A);
      _paint.Flags = Flags;
      _paint.SetStyle(Paint.Style.Stroke);
      _paint.StrokeWidth = (float)pen.Width;

      _g.DrawRect((float)x, (float)y, (float)(x + width), (float)(y + height), _paint);
    }

    /// <summary>
    /// Fills the same rectangle as the pen overload, using the brush color.
    /// </summary>
    public override void DrawRectangle(RBrush brush, double x, double y, double width, double height)
    {
      var brushAdapter = (BrushAdapter)brush;

      _paint.Color = new Android.Graphics.Color(brushAdapter.Clr.R, brushAdapter.Clr.G, brushAdapter.Clr.B, brushAdapter.Clr.A);
      _paint.Flags = Flags;
      _paint.SetStyle(Paint.Style.Fill);
      
      _g.DrawRect((float)x, (float)y, (float)(x + width), (float)(y + height), _paint);
    }

    public override void DrawImage(RImage image, RRect destRect, RRect srcRect)
    {
      _paint.Flags = Flags;

      // Both rectangles are truncated to whole pixels by the int casts; for example, X 10.7
      // becomes 10.
      using (var srcDestRect = new Rect((int)srcRect.X, (int)srcRect.Y, (int)srcRect.Right, (int)srcRect.Bottom))
      using (var dstDestRect = new Rect((int)destRect.X, (int)destRect.Y, (int)destRect.Right, (int)destRect.Bottom))
      {
        var imageAdapter = (ImageAdapter)image;

        _g.DrawBitmap(imageAdapter.Image, srcDestRect, dstDestRect, _paint);
      }
    }


    public override void DrawImage(RImage image, RRect destRect)
    {
      var imageAdapter = (ImageAdapter)image;

      // Uses the whole bitmap as the source rectangle.
      var srcRect = new RRect(0, 0, imageAdapter.Width, imageAdapter.Height);

      DrawImage(image, destRect, srcRect);
    }


    public override void DrawPath(RPen pen, RGraphicsPath path)
    {
      PenAdapter penAdapter = (PenAdapter)pen;
      GraphicsPathAdapter pathAdapter = (GraphicsPathAdapter)path;

      _paint.Color = new Android.Graphics.Color(penAdapter.Clr.R, penAdapter.Clr.G, penAdapter.Clr.B, penAdapter.Clr.A);
      _paint.Flags = Flags;
      _paint.SetStyle(Paint.Style.Stroke);
      _paint.StrokeWidth = (float)pen.Width;

      _g.DrawPath(pathAdapter.GraphicsPath, _paint);
    }

    public override void DrawPath(RBrush brush, RGraphicsPath path)
    {
      BrushAdapter brushAdapter = (BrushAdapter)brush;
      GraphicsPathAdapter pathAdapter = (GraphicsPathAdapter)path;

      _paint.Color = new Android.Graphics.Color(brushAdapter.Clr.R, brushAdapter.Clr.G, brushAdapter.Clr.B, brushAdapter.Clr.A);
      _paint.Flags = Flags;
      _paint.SetStyle(Paint.Style.Fill);

      _g.DrawPath(pathAdapter.GraphicsPath, _paint);
    }

    public override void DrawRoundedBox(RRect r, double radiusX, double radiusY, RBrush brush)
    {
      var brushAdapter = (BrushAdapter)brush;

      _paint.Color = new Android.Graphics.Color(brushAdapter.Clr.R, brushAdapter.Clr.G, brushAdapter.Clr.B, brushAdapter.Clr.A);
      _paint.Flags = Flags;
      _paint.SetStyle(Paint.Style.Fill);

      // The RectF is disposed once the rounded fill is drawn.
      using (System.IDisposable v = new RectF((float)r.X, (float)r.Y, (float)r.Right, (float)r.Bottom))
      {
        _g.DrawRoundRect((RectF)v, (float)radiusX, (float)radiusY, _paint);
      }
    }

    /// <summary>
    /// Draws a polygon.
    /// </summary>
    public override void DrawPolygon(RBrush brush, RPoint[] points)
    {
      // Null or empty point arrays draw nothing.
      if (points == null || points.Length == 0)
      {
        return;
      }

      using (var v = new Path())
      {
        // Coordinates are truncated through int before becoming float, so 3.7 is drawn at 3.
        v.MoveTo((float)(int)points[0].X, (float)(int)points[0].Y);

        for (int i = 1; i < points.Length; i++)
        {
          v.LineTo((float)(int)points[i].X, (float)(int)points[i].Y);
        }

        //close with the first point
        v.MoveTo((float)(int)points[0].X, (float)(int)points[0].Y);

        var brushAdapter = (BrushAdapter)brush;

        _paint.Color = new Android.Graphics.Color(brushAdapter.Clr.R, brushAdapter.Clr.G, brushAdapter.Clr.B, brushAdapter.Clr.A);
        _paint.Flags = Flags;
        _paint.SetStyle(Paint.Style.Fill);

        _g.DrawPath(v, _paint);
      }
    }
  }
}
