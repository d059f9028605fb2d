/*
 * Holds an Android Bitmap so that drawing code can pass it around as an Image.
 */
using Android.Graphics;

namespace Alnotor.Drawing
{
    public class Image
    {
        public Image(Bitmap bmp)
        {
            Bitmap = bmp;
        }

        public Bitmap Bitmap { get; private set; }
    }
}
