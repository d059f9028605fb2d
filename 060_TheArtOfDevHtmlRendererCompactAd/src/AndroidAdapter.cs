using TheArtOfDev.HtmlRenderer.Adapters;

namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
  /// <summary>
  /// The Android platform's adapter, one for the process (in no part: written from GraphicsAdapter, which hands it to
  /// its base).
  /// </summary>
  public sealed class AndroidAdapter : RAdapter
  {
    public static AndroidAdapter Instance { get; } = new AndroidAdapter();

    private AndroidAdapter()
    {
    }
  }
}
