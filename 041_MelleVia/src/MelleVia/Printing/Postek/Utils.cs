/*
 * Static helpers in two groups. DrawOnBitmap uses RotateImage to turn a copy of an image upside
 * down and stamp repeated "DEMO" text over it. The string and byte helpers map each char to one
 * byte and back by plain casts, and PrinterCommunicator.SendOverTheNetwork uses them for its TCP
 * data.
 */
using System;
using System.Linq;
using System.Text;

namespace MelleVia.Printing.Postek
{
    public static class Utils
    {
        /// <summary>
        /// Returns a new bitmap and leaves sourse untouched: a copy rotated 180° with red "DEMO"
        /// lines at the top, middle and bottom inside a 2-pixel margin. The text is repeated until
        /// it measures at least the width minus 4 (196 for a 200-pixel image), and the clip cuts
        /// off the overflow.
        /// </summary>
        public static System.Drawing.Bitmap DrawOnBitmap(System.Drawing.Bitmap sourse)
        {
            System.Drawing.Bitmap searchBitmap = RotateImage(new System.Drawing.Bitmap(sourse), 180);
            using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(searchBitmap))
            using (System.Drawing.Font typeface = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12, System.Drawing.FontStyle.Bold))
            using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.Red))
            {
                string text = string.Empty;
                do
                { text += "DEMO "; }
                while (!(gfx.MeasureString(text, typeface).Width >= searchBitmap.Width - 4));
                text = text.Trim();
                gfx.Clip = new System.Drawing.Region(new System.Drawing.RectangleF(2, 2, searchBitmap.Width - 4, searchBitmap.Height - 4));
                gfx.DrawString(text, typeface, System.Drawing.Brushes.Red, 2, 2);
                // The middle line starts 5 pixels above half height; for a 100-pixel-high image
                // that is y 45.
                int j = searchBitmap.Height / 2 - 5;
                gfx.DrawString(text, typeface, System.Drawing.Brushes.Red, 2, j);
                gfx.DrawString(text, typeface, System.Drawing.Brushes.Red, 2, (searchBitmap.Height - typeface.Height - 4));
            }

            return searchBitmap;
        }

        /// <summary>
        /// Draws bmp onto a same-size canvas rotated about its centre, keeping its DPI. The centre
        /// uses integer division (width 201 gives 100). At 180° the image maps onto itself; at
        /// angles such as 45° the corners outside the canvas are lost.
        /// </summary>
        public static System.Drawing.Bitmap RotateImage(System.Drawing.Bitmap bmp, float angle)
        {
            System.Drawing.Bitmap rotatedImage = new System.Drawing.Bitmap(bmp.Width, bmp.Height);
            rotatedImage.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);

            using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(rotatedImage))
            {
                gfx.TranslateTransform((bmp.Width / 2), (bmp.Height / 2));
                gfx.RotateTransform(angle);
                gfx.TranslateTransform(-(bmp.Width / 2), -(bmp.Height / 2));
                gfx.DrawImage(bmp, new System.Drawing.Point(0, 0));
            }

            return rotatedImage;
        }

        /// <summary>
        /// Casts each byte to a char with the same code. It reads data[startIndex] through
        /// data[startIndex + count - 1] and throws IndexOutOfRangeException past the array's end.
        /// </summary>
        public static string GetString(byte[] data, int startIndex, int count)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = startIndex; i < (count + startIndex); i++)
            {
                sb.Append((char)data[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Keeps only the low 8 bits of each char, so codes up to 255 round-trip through GetString
        /// while U+20AC becomes 0xAC.
        /// </summary>
        public static byte[] GetBytes(string data)
        {
            var arr = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                arr[i] = (byte)data[i];
            }

            return arr;
        }
        /// <summary>
        /// Joins decimal byte values with no separator, so {1, 23} and {12, 3} both give "123".
        /// </summary>
        public static string GetStringLikeByteArrayInOneLine(byte[] data)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// The array is as long as the whole string, but only positions startIndex to startIndex +
        /// count - 1 are filled and the rest stay 0. For example, "ABCD", 1, 2 gives {0, 66, 67,
        /// 0}.
        /// </summary>
        public static byte[] GetBytes(string data, int startIndex, int count)
        {
            var arr = new byte[data.Length];
            for (int i = startIndex; i < (count + startIndex); i++)
            {
                arr[i] = (byte)data[i];
            }

            return arr;
        }
    }
}
