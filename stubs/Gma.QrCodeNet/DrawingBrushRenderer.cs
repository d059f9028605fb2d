// Stand-in for QrCode.Net's WPF renderer (see QrEncoder.cs): draws a QR matrix as a DrawingBrush of dark
// module rectangles over the light background, sized by an ISizeCalculation.
using System.Windows;
using System.Windows.Media;

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public struct DrawingSize
    {
        public DrawingSize(int codeWidth, int moduleSize, int quietZoneModules)
            : this()
        {
            CodeWidth = codeWidth;
            ModuleSize = moduleSize;
            QuietZoneModules = quietZoneModules;
        }

        /// <summary>The symbol's width with its quiet zone, in pixels.</summary>
        public int CodeWidth { get; private set; }

        public int ModuleSize { get; private set; }

        public int QuietZoneModules { get; private set; }
    }

    /// <summary>A symbol of a fixed width whatever its module count.</summary>
    public class FixedCodeSize : ISizeCalculation
    {
        public FixedCodeSize(int qrCodeWidth, QuietZoneModules quietZone)
        {
            QrCodeWidth = qrCodeWidth;
            QuietZoneModules = quietZone;
        }

        public int QrCodeWidth { get; set; }

        public QuietZoneModules QuietZoneModules { get; set; }

        public DrawingSize GetSize(int matrixWidth)
        {
            int modules = matrixWidth + 2 * (int)QuietZoneModules;
            return new DrawingSize(QrCodeWidth, modules == 0 ? 0 : QrCodeWidth / modules, (int)QuietZoneModules);
        }
    }

    public class DrawingBrushRenderer
    {
        public DrawingBrushRenderer(ISizeCalculation sizeCalculator)
            : this(sizeCalculator, Brushes.Black, Brushes.White)
        {
        }

        public DrawingBrushRenderer(ISizeCalculation sizeCalculator, Brush darkBrush, Brush lightBrush)
        {
            SizeCalculator = sizeCalculator;
            DarkBrush = darkBrush;
            LightBrush = lightBrush;
        }

        public ISizeCalculation SizeCalculator { get; set; }

        public Brush DarkBrush { get; set; }

        public Brush LightBrush { get; set; }

        /// <summary>The matrix as a brush the size the calculator gives (modules scaled to fill it).</summary>
        public DrawingBrush DrawBrush(BitMatrix matrix)
        {
            DrawingSize size = SizeCalculator.GetSize(matrix.Width);
            int modules = matrix.Width + 2 * size.QuietZoneModules;
            double module = modules == 0 ? 0 : (double)size.CodeWidth / modules;
            double offset = size.QuietZoneModules * module;

            var dark = new GeometryGroup();
            for (int x = 0; x < matrix.Width; x++)
                for (int y = 0; y < matrix.Height; y++)
                    if (matrix[x, y])
                        dark.Children.Add(new RectangleGeometry(new Rect(offset + x * module, offset + y * module, module, module)));

            var drawing = new DrawingGroup();
            drawing.Children.Add(new GeometryDrawing(LightBrush, null, new RectangleGeometry(new Rect(0, 0, size.CodeWidth, size.CodeWidth))));
            drawing.Children.Add(new GeometryDrawing(DarkBrush, null, dark));
            return new DrawingBrush(drawing) { Stretch = Stretch.None };
        }
    }
}
