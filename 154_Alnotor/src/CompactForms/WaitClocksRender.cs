/*
 * Draws a clock image loaded from an embedded resource, with the color of its top-left pixel
 * treated as transparent. The image is loaded lazily on the first use of Draw or a size property.
 * Loading is retried on each later use for as long as it keeps failing, and meanwhile the sizes
 * report 0 and Draw does nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Alnotor.CompactForms
{
    public class WaitClocksRender
    {
        Bitmap waitClocks;
        ImageAttributes waitClockAttrs;

        public int ClocksWidth
        {
            get
            {
                ValidateWaitClocksImage();
                if (waitClocks == null)                
                    return 0;                
                return waitClocks.Width;                
            }
        }

        public int ClocksHeight
        {
            get
            {
                ValidateWaitClocksImage();
                if (waitClocks == null)
                    return 0;
                return waitClocks.Height;
            }
        }

        public void Draw(Graphics gr, int x, int y)
        {
            ValidateWaitClocksImage();
            if (waitClocks == null)
                return;
            gr.DrawImage(waitClocks,
                        new Rectangle(x, y, waitClocks.Width, waitClocks.Height),
                        0, 0, waitClocks.Width, waitClocks.Height,
                          GraphicsUnit.Pixel, waitClockAttrs);
        }

        void ValidateWaitClocksImage()
        {
            try
            {
                if (waitClocks == null)
                {
                    // The resource is read from the assembly that defines Button; GetPixel(0,0)
                    // supplies the color key, so every pixel of that exact color is skipped when
                    // drawing.
                    waitClocks = new Bitmap(typeof(Button).Assembly.GetManifestResourceStream("Alnotor.CompactForms.Themes.clock.png"));
                    waitClockAttrs = new ImageAttributes();
                    Color clr = waitClocks.GetPixel(0, 0);
                    waitClockAttrs.SetColorKey(clr, clr);
                }
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Errors);
            }
        }


    }

}
