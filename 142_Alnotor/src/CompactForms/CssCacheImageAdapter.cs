/*
 * Image adapter for an ImageBlock: the base holds no image, and each read of Image asks the block
 * for its picture through GetImage(false).
 */
using TheArtOfDev.HtmlRenderer.Compact.Adapters;
using System.Drawing;

namespace Alnotor.CompactForms
{
    public class CssCacheImageAdapter : ImageAdapter
    {
        private ImageBlock _imageBlock;

        public CssCacheImageAdapter(ImageBlock ib) : base(null)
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
