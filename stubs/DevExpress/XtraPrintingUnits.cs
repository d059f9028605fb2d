// Stand-in for DevExpress.XtraPrinting's unit conversion (DevExpress printing): only the members the label
// designer (061) calls. A size measured at one dpi is measured again at another (a millimetre is 25.4 per inch, a
// screen pixel 96); a text alignment is split into its horizontal and vertical string alignment; a string is
// measured on a screen graphics in the given unit. A length is measured again in another unit (PixelToDoc: screen
// pixels in documents, 1/300 inch).
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public static class GraphicsDpi
    {
        public const float Millimeter = 25.4f;
        public const float Pixel = 96f;
        public const float Document = 300f;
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

        public static float PixelToDoc(float value)
        {
            return value * GraphicsDpi.Document / GraphicsDpi.Pixel;
        }

        /// <summary>A length in one unit measured in another (a screen pixel is 1/96 inch).</summary>
        public static float Convert(float value, GraphicsUnit fromUnit, GraphicsUnit toUnit)
        {
            return value * UnitsPerInch(toUnit) / UnitsPerInch(fromUnit);
        }

        static float UnitsPerInch(GraphicsUnit unit)
        {
            switch (unit)
            {
                case GraphicsUnit.Point: return 72f;
                case GraphicsUnit.Inch: return 1f;
                case GraphicsUnit.Document: return GraphicsDpi.Document;
                case GraphicsUnit.Millimeter: return GraphicsDpi.Millimeter;
                default: return GraphicsDpi.Pixel;
            }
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

namespace DevExpress.XtraReports.Design
{
    /// <summary>The property grid's editor of a TextAlignment (061's ItemsColumn.Align): the grid's own list of the values.</summary>
    public class TextAlignmentEditor : System.Drawing.Design.UITypeEditor
    {
    }
}
