/*
 * Wraps an Android bitmap so drawing code can pass it around as an Image.
 */
using Android.Graphics;

namespace System.Drawing
{
    public class Image
    {
        public Image(Bitmap bmp)
        {
            Bitmap = bmp;
        }

        public Bitmap Bitmap { get; }
    }
}
