using Android.Graphics;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace Alnotor.HtmlRenderer.Compact.Android.Utilities
{
  /// <summary>
  /// A text paint of a colour, typeface and size, which GraphicsAdapter caches and reuses: holders of the same three
  /// are equal; one in use (between BeginPaint and EndPaint) is not handed out again (in no part: written from
  /// GraphicsAdapter).
  /// </summary>
  public sealed class PaintHolder
  {
    private readonly RColor _color;
    private readonly Typeface _typeface;
    private readonly int _sizeInPx;
    private Paint _paint;

    public PaintHolder(RColor color, Typeface typeface, int sizeInPx)
    {
      _color = color;
      _typeface = typeface;
      _sizeInPx = sizeInPx;
    }

    public bool InUse { get; private set; }

    public void BeginPaint()
    {
      InUse = true;
    }

    public void EndPaint()
    {
      InUse = false;
    }

    public Paint GetPaint()
    {
      if (_paint == null)
      {
        _paint = new Paint(PaintFlags.AntiAlias);
        _paint.Color = new Color(_color.R, _color.G, _color.B, _color.A);
        _paint.SetTypeface(_typeface);
        _paint.TextSize = _sizeInPx;
      }
      return _paint;
    }

    public Paint.FontMetrics GetFontMetrics()
    {
      return GetPaint().GetFontMetrics();
    }

    public override bool Equals(object obj)
    {
      var other = obj as PaintHolder;
      return other != null && other._color.Equals(_color) && Equals(other._typeface, _typeface) && other._sizeInPx == _sizeInPx;
    }

    public override int GetHashCode()
    {
      return _color.GetHashCode() ^ _sizeInPx;
    }
  }
}
