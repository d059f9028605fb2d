/*
 * Computes a pixel height from a length setting, the measured size's height and a cap.
 */
using System.Drawing;

namespace Alnotor.CompactForms
{
    public class BlockHeightHelper
    {
        public const int OFFSET = 8;
        public static int DetermineButtonHeight( Length lengthHeight, int width, int realMaxHeight, int maxHeight, SizeF size )
        {
            // A value of -1 in percent units returns the given width as the height, bypassing the
            // cap below.
            if( lengthHeight.Value == -1 && lengthHeight.Units == LengthUnits.Percents )
            {
                return width;
            }
            int height = 0;
            // The converted length wins only if nonzero and above the size height plus OFFSET; a
            // size height of 20.7 truncates to 20, giving 28.
            if( lengthHeight.Value != 0 && lengthHeight.ConvertToPixels( realMaxHeight ) > (int)size.Height + OFFSET )
            {
                height = lengthHeight.ConvertToPixels( realMaxHeight );
            }
            else
            {
                height = (int)size.Height + OFFSET;
            }
            // Caps the result at maxHeight.
            if( height > maxHeight )
                return maxHeight;
            else
                return height;
        }
    }
}
