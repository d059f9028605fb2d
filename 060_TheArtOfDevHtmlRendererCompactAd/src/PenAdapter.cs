/*
 * Holds a stroke's color, width and dash style. GraphicsAdapter casts RPen to this type and builds
 * an Android color from Clr's R, G, B and A.
 */
using System.Drawing;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
  internal sealed class PenAdapter : RPen
  {
    private Color _clr;
    private double _width;
    /// <summary>
    /// Stays default(RDashStyle) until DashStyle is set; GraphicsAdapter draws dots or dashes only
    /// for Dot and Dash.
    /// </summary>
    private RDashStyle _style;

    public PenAdapter(Color clr, double width)
    {
      Clr = clr;
      this._width = width;
    }

    public override double Width
    {
      get { return this._width; }
      set { this._width = value; }
    }

    public override RDashStyle DashStyle
    {
      get { return this._style; }
      set { this._style = value; }
    }

    public Color Clr
    {
      get { return this._clr; }
      set { this._clr = value; }
    }
  }
}
