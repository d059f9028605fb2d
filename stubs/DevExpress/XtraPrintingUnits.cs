// Stand-in for DevExpress.XtraPrinting's unit conversion (DevExpress printing): only the members the label
// designer (061) calls. A size measured at one dpi is measured again at another (a millimetre is 25.4 per inch).
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public static class GraphicsDpi
    {
        public const float Millimeter = 25.4f;
    }

    public static class GraphicsUnitConverter
    {
        public static SizeF Convert(SizeF size, float fromDpi, float toDpi)
        {
            return new SizeF(size.Width * toDpi / fromDpi, size.Height * toDpi / fromDpi);
        }

        public static Point Convert(Point point, float fromDpi, float toDpi)
        {
            return Point.Round(new PointF(point.X * toDpi / fromDpi, point.Y * toDpi / fromDpi));
        }
    }
}
