/*
 * Renders an image as an inline block of formatted text. Path names a normal image and an optional
 * pushed one, and both are fetched from ImageCache. Measure works out the on-screen size from the
 * given width, the MaxWidth and MaxHeight limits and the size mode, and caches that result with
 * the arguments it was computed for. Draw reuses the cached size when there is one, so measuring
 * before drawing decides how big the image is painted. The Draw variants differ only in which
 * image they pick and whether they record LastRectangle, and ToFormattedString writes the settings
 * back as an img tag.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    public class ImageBlock : TextBlock, IHardBlock, IInteractableBlock
    {
        /// <summary>
        /// Zero-pixel limits mean no limit: ToFormattedString leaves them out and Measure skips
        /// them.
        /// </summary>
        public ImageBlock()
            : base(TextBlockType.Image)
        {
            this.MaxWidth = new Length(0, LengthUnits.Pixels);
            this.MaxHeight = new Length(0, LengthUnits.Pixels);
        }

        public ITextMarkup RootMarkuper { get; set; }

        /// <summary>
        /// The block appears as a single "¶" character in displayed text, while TemplatedText
        /// carries the full img tag.
        /// </summary>
        public override string DisplayedText { get { return "¶"; } }
        public override string TemplatedText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                ToFormattedString(sb);
                return sb.ToString();
            }
        }

        public override bool IsWhitespace { get { return false; } }

        /// <summary>
        /// Attributes are written only when they differ from the defaults, so a stretched,
        /// top-aligned image with path "a.png" becomes &lt;img size="Stretch"
        /// align="top"&gt;a.png&lt;/img&gt;. Nothing is written when the block is trimmed out.
        /// </summary>
        public override void ToFormattedString(StringBuilder sb)
        {
            if (trimmedOut) return;
            sb.Append("<img");
            if (sizeMode == PictureBoxSizeMode.StretchImage) sb.Append(" size=\"Stretch\"");
            // An explicit colour wins over the IsTransparent flag, which is written as
            // tcolor="yes" only when no colour is set.
            if (transparentColor != Color.Empty) { sb.Append(" tcolor=\"").Append(colorConverter.ConvertToString(transparentColor)).Append("\""); }
            else if (IsTransparent) { sb.Append(" tcolor=\"").Append("yes").Append("\""); }
            if (MaxWidth.Value > 0) sb.Append(" maxwidth=\"").Append(MaxWidth.ToString()).Append("\"");
            if (MaxHeight.Value > 0) sb.Append(" maxheight=\"").Append(MaxHeight.ToString()).Append("\"");
            // Only Top and None are written; any other alignment is left implicit.
            if (VerticalAlignment == AnchorStyles.Top) sb.Append(" align=\"top\"");
            else if (VerticalAlignment == AnchorStyles.None) sb.Append(" align=\"center\"");
            if (Direction != null) sb.Append(" direction=\"").Append(Direction).Append("\"");
            // The path is appended as stored, so a block with a pushed image keeps its
            // "normal|pushed" form.
            sb.Append(">").Append(path).Append("</img>");
        }

        /// <summary>
        /// Combines the settings and the hash codes of the inner blocks by multiplying by 37 and
        /// adding each term; Direction and path add a term only when they are not null.
        /// </summary>
        public override int GetHashCode()
        {
            int ret = 23;
            ret = ret * 37 + sizeMode.GetHashCode();
            ret = ret * 37 + transparentColor.GetHashCode();
            ret = ret * 37 + transparentColor.GetHashCode();
            ret = ret * 37 + IsTransparent.GetHashCode();
            ret = ret * 37 + MaxWidth.GetHashCode();
            ret = ret * 37 + MaxHeight.GetHashCode();
            ret = ret * 37 + VerticalAlignment.GetHashCode();
            if (Direction != null) ret = ret * 37 + Direction.GetHashCode();
            if (path != null) ret = ret * 37 + path.GetHashCode();
            foreach (TextBlock tb in EnumerateInnerBlocks()) ret = ret * 37 + tb.GetHashCode();
            return ret;
        }

        public string Direction { get; set; }

        PictureBoxSizeMode sizeMode;
        public PictureBoxSizeMode SizeMode
        {
            get { return sizeMode; }
            set { sizeMode = value; }
        }

        public Length MaxWidth { get; set; }
        public Length MaxHeight { get; set; }

        public bool IsTransparent { get; set; }

        Color transparentColor = Color.Empty;
        public Color TransparentColor
        {
            get { return transparentColor; }
            set { transparentColor = value; }
        }

        static ColorConverter colorConverter = new ColorConverter();

        string path = "";
        string pathNorm = "";
        string pathPush = "";
        /// <summary>
        /// The value may hold two file names separated by '|', so "up.png|down.png" gives normal
        /// "up.png" and pushed "down.png". Any other number of parts keeps the whole string as the
        /// normal path with no pushed image, and null clears both.
        /// </summary>
        public string Path
        {
            get { return path; }
            set
            {
                path = value;
                if (value != null)
                {
                    var pair = value.Split('|');
                    if (pair.Length == 2)
                    {
                        pathNorm = pair[0];
                        pathPush = pair[1];
                    }
                    else { pathNorm = value; pathPush = ""; }

                }
                else { pathNorm = ""; pathPush = ""; }
            }
        }

        AnchorStyles valign;
        public AnchorStyles VerticalAlignment
        {
            get { return valign; }
            set { valign = value; }
        }
        /// <summary>
        /// Built on the first draw and reused afterwards, unless IsTransparent is set; then it is
        /// rebuilt on every draw so the colour key follows the current image's top-left pixel.
        /// </summary>
        ImageAttributes imageAttrs = null;

        /// <summary>
        /// Draws the normal image and records where it was painted in LastRectangle; DrawHover does
        /// the same.
        /// </summary>
        public void Draw(Graphics g, Rectangle rect)
        {
            Draw(g, rect, false, true);
        }

        /// <summary>
        /// Draws the normal image without touching LastRectangle.
        /// </summary>
        public void DrawNotPushed(Graphics g, Rectangle rect)
        {
            Draw(g, rect, false, false);
        }

        /// <summary>
        /// Draws the pushed image, or the normal one when no pushed path is set, without touching
        /// LastRectangle.
        /// </summary>
        public void DrawPushed(Graphics g, Rectangle rect)
        {
            Draw(g, rect, true, false);
        }

        public void DrawHover(Graphics g, Rectangle rect)
        {
            Draw(g, rect);
        }

        private void Draw(Graphics g, Rectangle rect, Boolean pushed, Boolean rememberPosition)
        {
            Image img = GetImage(pushed);
            // With no image in the cache, nothing is drawn and LastRectangle keeps its old value.
            if (img == null) return;

            if (imageAttrs == null || IsTransparent)
            {
                imageAttrs = new ImageAttributes();
                // A set TransparentColor becomes the colour key; otherwise, for a transparent
                // bitmap, the colour of the pixel at (0,0) is keyed out.
                if (transparentColor != Color.Empty)
                    imageAttrs.SetColorKey(transparentColor, transparentColor);
                else if (IsTransparent && img is Bitmap)
                {
                    var c = (img as Bitmap).GetPixel(0, 0);
                    imageAttrs.SetColorKey(c, c);
                }
            }

            Rectangle lastPaintedRect = Rectangle.Empty;
            // Stretch scales the whole image into the measured size, or into rect when nothing has
            // been measured yet.
            if (sizeMode == PictureBoxSizeMode.StretchImage)
            {
                if (lastMeasure == null)
                {
                    lastPaintedRect = rect;
                    g.DrawImage(img, rect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imageAttrs);
                }
                else
                {
                    lastPaintedRect = new Rectangle(rect.X, rect.Y, lastMeasure.Value.Width, lastMeasure.Value.Height);
                    g.DrawImage(img, lastPaintedRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imageAttrs);
                }
            }
            else
            {
                // Otherwise the image is drawn at its own scale, taking only the top-left region
                // of size sz, so a 400x200 image measured to 300x200 loses its right 100 pixels.
                Size sz = System.Drawing.Size.Empty;
                if (lastMeasure == null)
                    sz = Measure(rect.Width, rect.Height);
                else sz = lastMeasure.Value;

                lastPaintedRect = new Rectangle(rect.X, rect.Y, sz.Width, sz.Height);
                g.DrawImage(img, lastPaintedRect, 0, 0, sz.Width, sz.Height, GraphicsUnit.Pixel, imageAttrs);
            }
            // lastImg lets RefreshImpl notice when the cache returns a different image for the
            // normal path.
            lastImg = img;
            if (rememberPosition)
            {
                lastRectangle = lastPaintedRect;
            }
        }

        public Image GetImage(Boolean pushed)
        {
            Image img = null;
            if (pushed && pathPush != "") img = ImageCache.GetImage(pathPush);
            else img = ImageCache.GetImage(pathNorm);
            return img;
        }

        Image lastImg = null;
        /// <summary>
        /// Reports that a refresh is needed until something has been drawn, and afterwards whenever
        /// the cached normal image is no longer the same object as the one last drawn.
        /// </summary>
        protected override bool RefreshImpl(object source, Alnotor.Parsing.ILocalScope localScope, Alnotor.Parsing.IGlobalScope globalScope, IMath math)
        {
            if (lastImg == null) return true;
            if (GetImage(false) != lastImg) return true;
            return false;
        }

        private Rectangle lastRectangle = Rectangle.Empty;
        public Rectangle LastRectangle { get { return lastRectangle; } }

        /// <summary>
        /// The last Measure result. lmW and lmH hold the width and maxHeight it was computed for,
        /// and are -1 before any measurement.
        /// </summary>
        Size? lastMeasure = null;
        int lmW = -1;
        int lmH = -1;

        /// <summary>
        /// Measures the image for the given width; the height is automatic
        /// </summary>
        /// <param name="width"></param>
        public Size Measure(int width)
        {
            return Measure(width, -1);
        }

        public Size Measure(int width, int maxHeight)
        {
            return Measure(width, maxHeight, -1);
        }

        /// <summary>
        /// heightHundreedPercent is the value that the MaxHeight conversion is taken against; a
        /// negative value falls back to the primary screen height.
        /// </summary>
        public Size Measure(int width, int maxHeight, int heightHundreedPercent)
        {
            try
            {
                // A repeat call with the same width and maxHeight returns the cached size, and
                // int.MinValue as the width returns whatever was last measured without
                // recomputing.
                if (lastMeasure != null && (width == lmW && maxHeight == lmH || width == int.MinValue))
                {
                    return lastMeasure.Value;
                }
                lastMeasure = null;
                Image image = ImageCache.GetImage(pathNorm);
                // A missing image, or a width outside 0 to 20000, measures as empty, and that
                // empty size is cached too.
                if (image == null || width > 20000 || width < 0)
                {
                    lastMeasure = System.Drawing.Size.Empty;
                    lmW = width;
                    lmH = maxHeight;
                    return System.Drawing.Size.Empty;
                }
                int maxH = 0;
                int heightHundreedPercentValue = Screen.PrimaryScreen.Bounds.Height;
                if (heightHundreedPercent >= 0)
                {
                    heightHundreedPercentValue = heightHundreedPercent;
                }
                // A caller's maxHeight is only tightened by a positive MaxHeight. With no caller
                // limit, MaxHeight alone applies, and a result of 0 falls back to the screen
                // height.
                if (maxHeight > -1)
                {
                    maxH = maxHeight;
                    int maxheigh = MaxHeight.ConvertToPixels(heightHundreedPercentValue);
                    if (maxheigh > 0 && maxheigh < maxH) maxH = maxheigh;
                }
                else maxH = MaxHeight.ConvertToPixels(heightHundreedPercentValue);
                if (maxH == 0) maxH = Screen.PrimaryScreen.Bounds.Height;
                int mW = width;
                // MaxWidth is converted against the available width and can only shrink mW.
                if (MaxWidth.Value > 0)
                {
                    int maxWidth = MaxWidth.ConvertToPixels(width);
                    if (maxWidth > 0 && mW > maxWidth) mW = maxWidth;
                }
                // Stretch keeps the aspect ratio: the image is first scaled to mW and then, if too
                // tall, to maxH. For a 400x200 image with width 300 and maxH 100, scale 0.75 gives
                // 300x150; that is over 100, so scale 0.5 gives 200x100.
                if (sizeMode == PictureBoxSizeMode.StretchImage)
                {
                    int resW = mW;
                    float scale = (float)mW / (float)image.Size.Width;
                    int resH = (int)Math.Round(image.Height * scale);
                    if (resH > maxH)
                    {
                        resH = maxH;
                        scale = (float)maxH / (float)image.Size.Height;
                        resW = (int)Math.Round(image.Width * scale);
                    }
                    lastMeasure = new Size(resW, resH);
                }
                else
                {
                    // Otherwise the natural size is only clipped to mW and maxH, without scaling.
                    int resW = image.Width;
                    int resH = image.Height;
                    if (resW > mW) resW = mW;
                    if (resH > maxH) resH = maxH;
                    lastMeasure = new Size(resW, resH);
                }
                lmW = width;
                lmH = maxHeight;
                return lastMeasure.Value;
            }
            catch (Exception ex)
            {
                // Any failure is logged and measures as 0x0; lastMeasure stays cleared, so the
                // next call measures again.
                Log.Write("Image measure", ex, Log.LogType.Technical);
                return new Size(0, 0);
            }
        }

        #region IHardBlock Members

        /// <summary>
        /// The block ignores the font it is given, always reports Enabled, ignores writes to
        /// Enabled, and RefreshContent does nothing.
        /// </summary>
        public System.Drawing.Font Font { set { } }

        public Boolean Enabled { get { return true; } set { } }

        public void RefreshContent()
        {
        }

        #endregion
    }
}
