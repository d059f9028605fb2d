using System.Drawing;
using TheArtOfDev.HtmlRenderer.Adapters;

namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
  /// <summary>
  /// A solid brush of one colour, as PenAdapter holds its colour (in no part: written from GraphicsAdapter).
  /// </summary>
  internal sealed class BrushAdapter : RBrush
  {
    public BrushAdapter(Color clr)
    {
      Clr = clr;
    }

    public Color Clr { get; }

    public override void Dispose()
    {
    }
  }
}
