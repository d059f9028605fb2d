using Android.Graphics;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace TheArtOfDev.HtmlRenderer.Compact.Utilities
{
  /// <summary>
  /// Conversions between Android's and the renderer's geometry (in no part: written from GraphicsAdapter).
  /// </summary>
  internal static class Utils
  {
    public static RRect Convert(this Rect r)
    {
      return new RRect(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top);
    }
  }
}
