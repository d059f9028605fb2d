using System;
using System.Drawing;
using Special.Gui;
using ZintNet;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    /// <summary>
    /// The barcode glyph drawn by ZintNet. Written from its callers (GlyphInfo saves its eleven settings, the
    /// property setters and the client make it by symbology): it draws its text's symbol, Module units a module, in
    /// its box by its alignment; DataMatrix_GS1 is DataMatrix in GS1 mode, as Alnotor.Reporting's ZIntBarcodes draws
    /// it; a symbol that can not be made is crossed out in red, as there.
    /// </summary>
    public class ZintBarcodeGlyph : Glyph
    {
        public ZintBarcodeGlyph()
            : this(Symbology.Invalid)
        {
        }

        public ZintBarcodeGlyph(Symbology symbolID)
        {
            SymbolID = symbolID;
        }

        public Symbology SymbolID { get; set; }

        /// <summary>Empty in a new glyph: GlyphInfo saves it through a BinaryFormatter, which refuses null.</summary>
        public string TextToEncode { get; set; } = string.Empty;

        public CompositeMode CompositeMode { get; set; }

        public int DatabarExpandedSegments { get; set; }

        public float Module { get; set; } = 1f;

        public DataMatrixSize DataMatrixSize { get; set; }

        public GS1Separator SeparatorGS1 { get; set; }

        public int QRCodeSize { get; set; }

        public int PDF417RowHeight { get; set; }

        public int PDF417Columns { get; set; }

        public StringAlignment Alignment { get; set; }

        protected override void Render(RenderingPaintEventArgs e)
        {
            Graphics g = e.Surface.RealSurface as Graphics;
            try
            {
                ZintNetLib barcode = new ZintNetLib
                {
                    Multiplier = Module,
                    CompositeMode = CompositeMode,
                    DatabarExpandedSegments = DatabarExpandedSegments,
                    DataMatrixSize = DataMatrixSize,
                    SeparatorGS1 = SeparatorGS1
                };
                Symbology symbol = SymbolID;
                if (symbol == Symbology.DataMatrix_GS1)
                {
                    symbol = Symbology.DataMatrix;
                    barcode.EncodingMode = EncodingMode.GS1;
                }
                barcode.CreateBarcode(symbol, TextToEncode);
                float free = Size.Width - barcode.SymbolSize(g).Width;
                float x = Alignment == StringAlignment.Center ? free / 2 : Alignment == StringAlignment.Far ? free : 0;
                barcode.DrawBarcode(g, new PointF(x, 0));
            }
            catch (Exception)
            {
                using (Pen pen = new Pen(Color.Red, 2))
                {
                    g.DrawLine(pen, 0, 0, Size.Width, Size.Height);
                    g.DrawLine(pen, 0, Size.Height, Size.Width, 0);
                }
            }
        }
    }
}
