/*
 * Adapts an ImageBlock to the renderer's ImageAdapter: the base is built with a null image, and
 * every read of Image asks the stored block for it through GetImage(false).
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;
using TheArtOfDev.HtmlRenderer.Compact.Adapters;

using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
    public class CssCacheImageAdapter : ImageAdapter
    {
        ImageBlock _imageBlock;
        public CssCacheImageAdapter(ImageBlock ib)
            :
            base(((Image)null))
        {
            _imageBlock = ib;
        }
        public override Image Image
        {
            get
            {
                return _imageBlock.GetImage(false);
            }
        }

            
    }
}
