// Stand-in for DevExpress.XtraPrinting's unit conversion (DevExpress printing): only the members the label
// designer (061) calls. A size measured at one dpi is measured again at another (a millimetre is 25.4 per inch, a
// screen pixel 96); a text alignment is split into its horizontal and vertical string alignment; a string is
// measured on a screen graphics in the given unit.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public static class GraphicsDpi
    {
        public const float Millimeter = 25.4f;
        public const float Pixel = 96f;
    }

    public static class GraphicsUnitConverter
    {
        public static SizeF Convert(SizeF size, float fromDpi, float toDpi)
        {
            return new SizeF(size.Width * toDpi / fromDpi, size.Height * toDpi / fromDpi);
        }

        public static Size Convert(Size size, float fromDpi, float toDpi)
        {
            return Size.Round(Convert((SizeF)size, fromDpi, toDpi));
        }

        public static Point Convert(Point point, float fromDpi, float toDpi)
        {
            return Point.Round(new PointF(point.X * toDpi / fromDpi, point.Y * toDpi / fromDpi));
        }

        public static StringAlignment ToHorzStringAlignment(TextAlignment alignment)
        {
            return (StringAlignment)((int)alignment % 3);
        }

        public static StringAlignment ToVertStringAlignment(TextAlignment alignment)
        {
            return (StringAlignment)((int)alignment / 3);
        }
    }

    /// <summary>Rows top, middle, bottom; in each the columns left (near), center, right (far).</summary>
    public enum TextAlignment
    {
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight
    }

    [System.Flags]
    public enum BorderSide
    {
        None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15
    }
}

namespace DevExpress.XtraPrinting.Native
{
    public static class Measurement
    {
        public static SizeF MeasureString(string text, Font font, int width, StringFormat format, GraphicsUnit unit)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.PageUnit = unit;
                return g.MeasureString(text, font, width, format);
            }
        }
    }
}
