// Stand-in for ZintNet's ZintNetLib, the barcode encoder and renderer that no package registry serves. It keeps
// the settings its callers set and hands the encoding on to ZXing.Net (DataMatrixWriter):
//  - EncodingMode.GS1 takes ZintNet's "[ai]value[ai]value" text, joins the elements with the group separator
//    (ASCII 29); with GS1Separator.FNC1 it is encoded in GS1 form (a leading FNC1, each separator an FNC1
//    codeword), with GS1Separator.GS the separators stay GS characters;
//  - DataMatrixSize other than AUTO fixes the symbol's rows and columns, except in the FNC1 form, where ZXing.Net's
//    GS1 encoder always picks the smallest symbol that holds the data;
//  - DrawBarcodeToRawMemory renders the symbol at a printer's resolution: one module is Multiplier x dpi / 96
//    dots (at least one), rows packed 8 dots to a byte, most significant bit first, a set bit black.
using System;
using System.Collections.Generic;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;

namespace ZintNet
{
    /// <summary>An error of the library while making or drawing a symbol.</summary>
    public class ZintNetDLLException : Exception
    {
        public ZintNetDLLException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class ZintNetLib
    {
        private BitMatrix symbol;

        public float Multiplier { get; set; } = 1f;
        public EncodingMode EncodingMode { get; set; }
        public GS1Separator SeparatorGS1 { get; set; }
        public DataMatrixSize DataMatrixSize { get; set; }

        // Settings 120's designer passes on (kept; the DataMatrix encoder above picks the size from
        // DataMatrixSize alone)
        public float Rotation { get; set; }
        public System.Drawing.Font Font { get; set; }
        public CompositeMode CompositeMode { get; set; }
        public int DatabarExpandedSegments { get; set; }
        public bool DataMatrixSquare { get; set; }
        public bool DataMatrixRectExtn { get; set; }

        /// <summary>True once a symbol has been created.</summary>
        public bool IsValid { get { return symbol != null; } }

        /// <summary>The symbol's size: Multiplier units a module.</summary>
        public System.Drawing.Size SymbolSize(System.Drawing.Graphics graphics)
        {
            if (symbol == null) return System.Drawing.Size.Empty;
            return new System.Drawing.Size((int)Math.Ceiling(symbol.Width * Multiplier), (int)Math.Ceiling(symbol.Height * Multiplier));
        }

        /// <summary>Draws the symbol's dark modules (Multiplier units each) at the point.</summary>
        public void DrawBarcode(System.Drawing.Graphics graphics, System.Drawing.PointF position)
        {
            if (symbol == null)
                throw new InvalidOperationException("No barcode has been created.");
            for (int y = 0; y < symbol.Height; y++)
                for (int x = 0; x < symbol.Width; x++)
                    if (symbol[x, y])
                        graphics.FillRectangle(System.Drawing.Brushes.Black, position.X + x * Multiplier, position.Y + y * Multiplier, Multiplier, Multiplier);
        }

        public void CreateBarcode(Symbology symbology, string barcodeData)
        {
            if (symbology != Symbology.DataMatrix)
                throw new NotSupportedException("Symbology " + symbology + " is not supported.");
            var options = new DatamatrixEncodingOptions { Margin = 0, PureBarcode = true };
            string text = barcodeData;
            if (EncodingMode == EncodingMode.GS1)
            {
                text = GS1ElementString(barcodeData);
                options.GS1Format = true;
                options.CompactEncoding = SeparatorGS1 == GS1Separator.FNC1;
            }
            if (DataMatrixSize != DataMatrixSize.AUTO && !options.CompactEncoding)
            {
                string[] rowsCols = DataMatrixSize.ToString().Substring(2).Split('X');
                var size = new Dimension(int.Parse(rowsCols[1]), int.Parse(rowsCols[0]));
                options.MinSize = size;
                options.MaxSize = size;
                options.SymbolShape = size.Width == size.Height ? SymbolShapeHint.FORCE_SQUARE : SymbolShapeHint.FORCE_RECTANGLE;
            }
            symbol = new DataMatrixWriter().encode(text, BarcodeFormat.DATA_MATRIX, 0, 0, options.Hints);
        }

        // "[01]04601234567893[21]ABC" -> "0104601234567893" GS "21ABC"
        private static string GS1ElementString(string bracketed)
        {
            var elements = new List<string>();
            foreach (string part in bracketed.Split(new[] { '[' }, StringSplitOptions.RemoveEmptyEntries))
                elements.Add(part.Replace("]", ""));
            return string.Join("\u001d", elements);
        }

        public byte[] DrawBarcodeToRawMemory(int dpi, out int width, out int height)
        {
            if (symbol == null)
                throw new InvalidOperationException("No barcode has been created.");
            int module = Math.Max(1, (int)Math.Round(Multiplier * dpi / 96f));
            int dots = symbol.Width * module;
            width = (dots + 7) / 8;
            height = symbol.Height * module;
            var raw = new byte[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < dots; x++)
                    if (symbol[x / module, y / module])
                        raw[y * width + x / 8] |= (byte)(0x80 >> (x % 8));
            return raw;
        }
    }
}
