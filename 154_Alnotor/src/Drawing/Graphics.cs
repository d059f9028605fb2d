/*
 * Wraps an Android Canvas in a small WinForms-style drawing API: clipping by Rectangle, drawing
 * bitmaps and text, and measuring text using a Font's pixel size. FromImage creates its own Canvas
 * over a bitmap, and Dispose then releases it; a Canvas passed in with ownCanvas false remains the
 * caller's. Each drawing call builds and disposes its own anti-aliased Paint, so no paint state
 * carries from one call to the next.
 */
using Android.Graphics;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.Drawing
{
    public class Graphics : IDisposable
    {
        private bool _ownCanvas;
        /// <summary>
        /// Canvas save count taken when the clip was last set, or -1 before any clip has been set.
        /// </summary>
        private int _clipSaveCount = -1;

        public Graphics(Canvas cnv, bool ownCanvas)
        {
            Cnv = cnv;
            _ownCanvas = ownCanvas;
        }

        public Canvas Cnv { get; private set; }

        public static Graphics FromImage(Android.Graphics.Bitmap bmp)
        {
            return new Graphics(new Canvas(bmp), true);
        }

        public static Graphics FromImage(Image img)
        {
            return FromImage(img.Bitmap);
        }

        public Rectangle Clip
        {
            get
            {
                // Converts the canvas clip bounds from edges into a Rectangle with a width and
                // height.
                var r = Cnv.ClipBounds;
                return new Rectangle(r.Left, r.Top, r.Width(), r.Height());
            }
            set
            {
                using (var r = new Android.Graphics.Rect(value.Left, value.Top, value.Right, value.Bottom))
                {
                    // Restoring the saved state discards any previous clip.
                    if (_clipSaveCount >= 0)
                        Cnv.RestoreToCount(_clipSaveCount);
                    // The save taken here is what the next assignment restores to, so saved states
                    // do not pile up on the canvas.
                    _clipSaveCount = Cnv.Save();
                    Cnv.ClipRect(r);
                }
            }
        }

        public void ResetClip()
        {
            // Goes through the Clip setter, so it sets a clip covering the whole canvas instead of
            // restoring the saved state.
            Clip = new Rectangle(0, 0, Cnv.Width, Cnv.Height);
        }

        public void Dispose()
        {
            // Only an owned canvas, such as one made by FromImage, is disposed and set to null, so
            // a repeated call does nothing; a borrowed canvas is left alone.
            if (Cnv != null)
            {
                if (_ownCanvas)
                {
                    Cnv.Dispose();
                    Cnv = null;
                }
            }
        }

        /// <summary>
        /// Copies srcRect from the bitmap to a rectangle of the same size at (x, y), so nothing is
        /// scaled; srcUnit is not read.
        /// </summary>
        public void DrawImage(Image image, int x, int y, Rectangle srcRect, GraphicsUnit srcUnit)
        {
            using (var p = new Paint(PaintFlags.AntiAlias))
            {
                using (var r1 = new Android.Graphics.Rect(srcRect.X, srcRect.Y, srcRect.Right, srcRect.Bottom))
                {
                    using (var r2 = new Android.Graphics.Rect(x, y, x + srcRect.Width, y + srcRect.Height))
                    {
                        Cnv.DrawBitmap(image.Bitmap, r1, r2, p);
                    }
                }
            }
        }

        public void DrawString(string str, Alnotor.CompactForms.Font fnt, int x, int y, System.Drawing.Color clr)
        {
            // Builds an Android Color with the same R, G, B and A components.
            DrawString(str, fnt, x, y, new Android.Graphics.Color(clr.R, clr.G, clr.B, clr.A));
        }

        public void DrawString(string str, Alnotor.CompactForms.Font fnt, int x, int y, Android.Graphics.Color clr)
        {
            using (var p = new Paint(PaintFlags.AntiAlias))
            {
                p.Color = clr;
                p.TextSize = fnt.SizeInPx;
                p.SetStyle(Paint.Style.Fill);
                // y is treated as the top of the text, with the baseline at y - Top - Descent; for
                // Top -20 and Descent 5, a y of 10 puts the baseline at 25.
                using (var fm = p.GetFontMetrics())
                    Cnv.DrawText(str, x, y - fm.Top - fm.Descent, p);
            }
        }

        public SizeF MeasureString(string str, Alnotor.CompactForms.Font fnt, float width, float height)
        {
            using (var p = new Paint(PaintFlags.AntiAlias))
            {
                // Null or empty text measures as zero by zero.
                SizeF szf = SizeF.Empty;

                if (string.IsNullOrEmpty(str))
                {
                    return szf;
                }

                p.TextSize = fnt.SizeInPx;
                p.SetStyle(Paint.Style.Fill);
                szf.Width = p.MeasureText(str);
                using (var fm = p.GetFontMetrics())
                {
                    // Height spans the font's Top to Bottom metrics, whatever the characters are;
                    // Top -20 and Bottom 6 give 26.
                    szf.Height = -fm.Top + fm.Bottom;
                }

                // A positive width or height is an upper bound; zero or a negative value means no
                // limit.
                if ((width > 0) && (szf.Width > width))
                    szf.Width = width;
                if ((height > 0) && (szf.Height > height))
                    szf.Height = height;

                return szf;
            }
        }

        public void DrawString(string str, Alnotor.CompactForms.Font fnt, int x, int y, System.Drawing.Rectangle rect,
                    Android.Graphics.Color clr, HorizontalAlignment align)
        {
            using (var p = new Paint(PaintFlags.AntiAlias))
            {
                p.Color = clr;
                p.TextSize = fnt.SizeInPx;
                p.SetStyle(Paint.Style.Fill);
                var w = p.MeasureText(str);
                // Left keeps the x passed in, while Center and Right place the measured width
                // inside rect. With rect X 10, width 100 and a text width of 40, x is 40 when
                // centred and 69 when right-aligned (110 - 40 - 1). rect's vertical position is
                // not used.
                switch (align)
                {
                    case HorizontalAlignment.Center:
                        x = rect.X + (rect.Width - (int)w) / 2;
                        break;
                    case HorizontalAlignment.Right:
                        x = (rect.Right - (int)w) - 1;
                        break;
                }
                using (var fm = p.GetFontMetrics())
                    Cnv.DrawText(str, x, y - fm.Top - fm.Descent, p);
            }
        }
    }
}
