/*
 * Wraps an Android Bitmap as a renderer image: GraphicsAdapter draws the bitmap it exposes, Width
 * and Height come from that bitmap, and Dispose releases it.
 */
using Android.Graphics;
using TheArtOfDev.HtmlRenderer.Adapters;

namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
  public class ImageAdapter : RImage
  {
    private Bitmap _image;
    private bool _isStretch;
    private bool _isTransparent;
    private Color _transparentColor;

    public ImageAdapter(Bitmap image)
    {
      _image = image;
    }
    public virtual Bitmap Image
    {
      get { return _image; }
    }

    /// <summary>
    /// With the base Image getter, this and Height throw once Dispose has nulled the bitmap.
    /// </summary>
    public override double Width
    {
      get { return Image.Width; }
    }

    public override double Height
    {
      get { return Image.Height; }
    }

    public override bool IsStretech
    {
      get { return _isStretch; }
      set { _isStretch = value; }
    }

    /// <summary>
    /// IsTransparent and TransparentColor are only stored; nothing in this class reads them.
    /// </summary>
    public bool IsTransparent
    {
      get { return _isTransparent; }
      set { _isTransparent = value; }
    }

    public Color TransparentColor
    {
      get { return _transparentColor; }
      set { _transparentColor = value; }
    }

    public override void Dispose()
    {
      // Nulling the field makes a repeated Dispose do nothing.
      if (_image != null)
      {
        _image.Dispose();
        _image = null;
      }
    }
  }
}
