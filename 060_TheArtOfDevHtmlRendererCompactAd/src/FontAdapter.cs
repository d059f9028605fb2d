using Android.Graphics;
using TheArtOfDev.HtmlRenderer.Adapters;

namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
  /// <summary>
  /// A font over an Android typeface of a size in pixels; its height is unknown (-1) until GraphicsAdapter measures a
  /// string with it and sets the metrics (in no part: written from GraphicsAdapter).
  /// </summary>
  public sealed class FontAdapter : RFont
  {
    private double _height = -1;

    public FontAdapter(FontFamilyAdapter fontFamily, int sizeInPx)
    {
      FontFamily = fontFamily;
      SizeInPx = sizeInPx;
    }

    public FontFamilyAdapter FontFamily { get; }

    public int SizeInPx { get; }

    public override double Height
    {
      get { return _height; }
    }

    public void SetMetrics(int height, int underlineOffset, double ascent)
    {
      _height = height;
    }

    /// <summary>A size in points in pixels of the display (154's Font measures by it).</summary>
    public static float ConvertPtToPx(float sizeInPt)
    {
      return global::Android.Util.TypedValue.ApplyDimension(global::Android.Util.ComplexUnitType.Pt, sizeInPt,
        global::Alnotor.HtmlRenderer.Compact.Android.Adapters.DisplayMetricsHelper.Instance.DisplayMetrics);
    }
  }

  /// <summary>
  /// A font family as an Android typeface.
  /// </summary>
  public sealed class FontFamilyAdapter
  {
    public FontFamilyAdapter(Typeface typeface)
    {
      Typeface = typeface;
    }

    public Typeface Typeface { get; }
  }
}
