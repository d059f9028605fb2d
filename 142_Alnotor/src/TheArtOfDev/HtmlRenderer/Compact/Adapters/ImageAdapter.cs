/*
 * Wraps a System.Drawing image as an HtmlRenderer RImage, carrying transparency and stretch flags
 * for the painter. Width and Height read the virtual Image property, so subclasses can supply the
 * picture another way, and both report 0 when there is no picture.
 */
using System.Drawing;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace TheArtOfDev.HtmlRenderer.Compact.Adapters
{
    public class ImageAdapter : RImage
    {
        private Color _transparentColor = System.Drawing.Color.Empty;
        public Color TransparentColor
        {
            get { return _transparentColor; }
            set { _transparentColor = value; }
        }
        private bool _isTransparent = false;
        public bool IsTransparent
        {
            get { return _isTransparent; }
            set { _isTransparent = value; }
        }
        private System.Drawing.Image _image;

        private bool _isStretch;
        public override bool IsStretech
        {
            get { return _isStretch; }
            set { _isStretch = value; }
        }



        public ImageAdapter(Image image)
        {
            _image = image;
        }

        public virtual Image Image
        {
            get { return _image; }
        }

        public override double Width
        {
            get
            {
                Image image = Image;
                return image != null ? image.Width : 0;
            }
        }

        public override double Height
        {
            get
            {
                Image image = Image;
                return image != null ? image.Height : 0;
            }
        }

        /// <summary>
        /// Disposes only the image given to the constructor and clears it, so a second call does
        /// nothing; an image supplied through an override of Image is not disposed here.
        /// </summary>
        public override void Dispose()
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }
        }
    }
}
