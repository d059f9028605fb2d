/*
 * Draws bitmaps and text onto an Android Canvas through a System.Drawing-style Graphics. An
 * instance either wraps a canvas it was handed or, via FromImage, creates one over a bitmap and
 * owns it, and that choice decides whether Dispose releases the canvas. Every clip change reuses
 * one saved canvas state. Text calls build a Paint sized from the font's pixel size and place the
 * baseline from font metrics.
 */
using System.Windows.Forms;
using Android.Views;
using Android.Widget;
using Alnotor.Compact;
using Alnotor.CompactForms;
using Alnotor.CompactForms.Layout;

namespace System.Drawing
{
    public class Graphics : IDisposable
    {
        /// <summary>
        /// True only when this instance created the canvas; Dispose then releases it.
        /// </summary>
        bool _ownCanvas = false;
        /// <summary>
        /// Save count from the last clip's Save, or -1 before any clip is set.
        /// </summary>
        int _clipSaveCount = -1;

        public Graphics(Android.Graphics.Canvas cnv, bool ownCanvas)
        {
            this.Cnv = cnv;
            _ownCanvas = ownCanvas;
        }

        public Android.Graphics.Canvas Cnv { get; private set; }

        public static Graphics FromImage(Android.Graphics.Bitmap bmp)
        {
            return new Graphics(new Android.Graphics.Canvas(bmp), true);
        }

        public static Graphics FromImage(Image img)
        {
            return Graphics.FromImage(img.Bitmap);
        }
        
        public Rectangle Clip
        {
            get
            {
                var rect = Cnv.ClipBounds;
                return new Rectangle(rect.Left, rect.Top, rect.Width(), rect.Height());
            }
            // Restoring the saved state discards any earlier clip, so nested clips do not intersect.
            set
            {
                using (var area = new Android.Graphics.Rect(value.Left, value.Top, value.Right, value.Bottom))
                {
                    // Going back to the last clip's save first keeps at most one clip level from
                    // Clip on the canvas stack.
                    if (_clipSaveCount >= 0)
                        Cnv.RestoreToCount(_clipSaveCount);
                    _clipSaveCount = Cnv.Save();
                    Cnv.ClipRect(area);
                }
            }
        }

        public void ResetClip()
        {
            // Clips to the full canvas instead of undoing the save, so one clip level stays.
            this.Clip = new Rectangle(0, 0, Cnv.Width, Cnv.Height);
        }
 
        public void Dispose()
        {
            // Borrowed canvases are left to their owner; clearing Cnv makes a second Dispose do
            // nothing.
            if (Cnv != null && _ownCanvas)
            {
                Cnv.Dispose();
                Cnv = null;
            }
        }

        public void DrawImage(Image image, int x, int y, Rectangle srcRect, GraphicsUnit srcUnit)
        {
            // The destination keeps the source's size at (x, y), so nothing scales: srcRect (10,
            // 10, 30, 20) drawn at (5, 5) fills (5, 5)-(35, 25).
            using (var paint = new Android.Graphics.Paint(Android.Graphics.PaintFlags.AntiAlias))
            using (var areaSrc = new Android.Graphics.Rect(srcRect.X, srcRect.Y, srcRect.Right, srcRect.Bottom))
            using (var areaDest = new Android.Graphics.Rect(x, y, x + srcRect.Width, y + srcRect.Height))
                Cnv.DrawBitmap(image.Bitmap, areaSrc, areaDest, paint);
        }

        public void DrawString(string str, Alnotor.CompactForms.Font fnt, int x, int y, Color clr)
        {
            // Passes R, G, B, A in the order Android's Color constructor takes them.
            DrawString(str, fnt, x, y, new Android.Graphics.Color(clr.R, clr.G, clr.B, clr.A));
        }

        public void DrawString(string str, Alnotor.CompactForms.Font fnt, int x, int y, Android.Graphics.Color clr)
        {
            using (var paint = new Android.Graphics.Paint(Android.Graphics.PaintFlags.AntiAlias))
            {
                paint.Color = clr;
                paint.TextSize = fnt.SizeInPx;
				paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			    // With metrics Top = -20 and Descent = 5, text drawn at y = 100 gets its baseline
			    // at 100 + 20 - 5 = 115.
			    using (Android.Graphics.Paint.FontMetrics fm = paint.GetFontMetrics())
			    {
				    //y added minus align to top, subtract height to align to bottom
				    Cnv.DrawText(str, x, y - fm.Top - fm.Descent, paint);
			    }
            }
        }

        public SizeF MeasureString(string str, Alnotor.CompactForms.Font fnt, float width, float height)
        {
            using (var paint = new Android.Graphics.Paint(Android.Graphics.PaintFlags.AntiAlias))
            {
                var size = (SizeF)Size.Empty;
                if (string.IsNullOrEmpty(str))
                {
                    return size;
                }

                paint.TextSize = fnt.SizeInPx;
                paint.SetStyle(Android.Graphics.Paint.Style.Fill);
                size.Width = paint.MeasureText(str);
			    using (Android.Graphics.Paint.FontMetrics fm = paint.GetFontMetrics())
			    {
				    // Top is negative, so Top -20 and Bottom 6 give a height of 26.
				    size.Height = -fm.Top + fm.Bottom;
			    }

                // Zero or negative limits leave a dimension unclamped; width 100 cuts a 140-wide
                // string to 100.
                if (width > 0 && size.Width > width)
                {
                    size.Width = width;
                }

                if (height > 0 && size.Height > height)
                {
                    size.Height = height;
                }

                return size;
            }
        }

        public void DrawString(string str, Alnotor.CompactForms.Font fnt, int x, int y, Rectangle rect, Android.Graphics.Color clr, HorizontalAlignment align)
        {
            using (var paint = new Android.Graphics.Paint(Android.Graphics.PaintFlags.AntiAlias))
            {
                paint.Color = clr;
				paint.TextSize = fnt.SizeInPx;
				paint.SetStyle(Android.Graphics.Paint.Style.Fill);
                var width = paint.MeasureText(str);

                // Left or any other value keeps the caller's x; centering text 40 wide in rect X
                // 10, Width 100 gives x = 10 + 30 = 40.
                switch (align)
                {
                    case HorizontalAlignment.Center: x = rect.X + (rect.Width - (int)width) / 2; break;
                    // Right alignment ends one pixel inside rect.Right, so Right 110 and width 40
                    // give x = 69.
                    case HorizontalAlignment.Right: x = rect.Right - (int)width - 1; break;		
                }

			    // Same baseline placement as the simpler overload; rect only affects x, never y.
			    using (Android.Graphics.Paint.FontMetrics fm = paint.GetFontMetrics())
			    {
				    Cnv.DrawText(str, x, y - fm.Top - fm.Descent, paint);
			    }
            }
        }
    }
}
