/*
 * Turns a text value into a Data Matrix bitmap and wraps it in one of four label-printer command
 * languages. Each public static Create method builds a new instance, whose constructor sets up
 * ZintNetLib (module multiplier, size, encoding mode, GS1 separator) and encodes the symbol. The
 * matching private Get method then renders the bitmap at the given dpi and formats its bytes for
 * CPCL, ZPL, TSPL2 or EZPL. Size names reach the enum through their position in DmSizes, and
 * separator names go through GetSeparator.
 */
using ZintNet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alnotor.Barcoding;
using Alnotor.Printing.Commands;

namespace Alnotor.Printing
{
    public class DataMatrixGS1BarcodeCreator
    {
        /// <summary>
        /// Set once by the constructor and read by every Get method, so one instance always renders
        /// the same symbol.
        /// </summary>
        private ZintNetLib Barcode;
        
        /// <summary>
        /// Maps a size name to DataMatrixSize by its index in DmSizes; null, empty or unlisted
        /// names leave AUTO.
        /// </summary>
        private static DataMatrixSize GetDataMatrixSize(string size)
        {
            DataMatrixSize res = DataMatrixSize.AUTO;
            if (!string.IsNullOrEmpty(size))
            {
                // Lowercasing makes the lookup case-insensitive: "16X16" becomes "16x16", found at
                // index 4, so the cast yields the enum member whose value is 4.
                int idx = DmSizes.IndexOf(size.ToLower());
                if (idx >-1)
                {
                    res = (DataMatrixSize)idx;
                }
            }
            return res;
        }

        public DataMatrixGS1BarcodeCreator(float Multiplier, string str, string dmSize, GS1Separator gS1Separator)
        {
            string TEXT = str;
            BarcodeData data = new BarcodeData(TEXT);
            //init barcode
            Barcode = new ZintNetLib();
            Barcode.Multiplier = Multiplier;
            Symbology symb = Symbology.DataMatrix;
            // With no GS1 content detected by BarcodeData, the raw text is encoded in AUTO mode
            // and the separator argument is ignored.
            if (data.GS1 == null)
            {
                Barcode.EncodingMode = EncodingMode.AUTO;
            }
            else 
            {
                // For GS1 input the text is replaced by its ZInt printable form and encoded in GS1
                // mode with the chosen separator.
                TEXT = data.GS1.GetZIntPrintableBarcode();
                Barcode.SeparatorGS1 = gS1Separator;
                Barcode.EncodingMode = EncodingMode.GS1;
            }
            Barcode.DataMatrixSize = GetDataMatrixSize(dmSize);
            Barcode.CreateBarcode(symb, TEXT);
            
        }
        /// <summary>
        /// Builds a CPCL EG command: width, height, position, then every bitmap byte as two
        /// uppercase hex digits. No line terminator is added.
        /// </summary>
        private string GetCPCLEG(int xpos, int ypos, int printDpi)
        {
            int width;
            int height;
            byte[] rawMemory = Barcode.DrawBarcodeToRawMemory(printDpi, out width, out height);
            StringBuilder sbLine = new StringBuilder();
            foreach (byte b in rawMemory)
                sbLine.Append(b.ToString("X2"));
            return $"EG {width} {height} {xpos} {ypos} " + sbLine.ToString();
        }
        private string GetZPLEG(int xpos, int ypos, int printDpi)
        {
            int width;
            int height;
            byte[] rawMemory = Barcode.DrawBarcodeToRawMemory(printDpi, out width, out height);
            StringBuilder sb = new StringBuilder();
            // The ^GFA header repeats the total byte count for both count fields and passes width
            // as bytes per row; for example, 4 bytes per row by 32 rows gives "^GFA,128,128,4,".
            sb.AppendFormat("^FO{0},{1}^GFA,{2},{2},{3},", xpos, ypos, rawMemory.Length, width);

            foreach (byte b in rawMemory)
                sb.Append(b.ToString("X2"));
            // ^FS closes the field opened by ^FO.
            sb.Append("^FS");
            return sb.ToString();
        }

        private string GetTSPL2BITMAP(int xpos, int ypos, int printDpi)
        {
            int width;
            int height;
            byte[] rawMemory = Barcode.DrawBarcodeToRawMemory(printDpi, out width, out height);
            
            StringBuilder sb = new StringBuilder();
            // BITMAP x,y,widthbytes,height,mode,bitdata
            sb.AppendFormat("BITMAP {0},{1},{2},{3},0,", xpos, ypos, width, height);

            foreach (byte b in rawMemory)
                sb.Append("<\\").Append((byte)~b).Append(">");
            return sb.ToString();
        }
        /// <summary>
        /// Writes one G line per row: the row length, then that row's bytes, read row-major with
        /// width as the bytes per row.
        /// </summary>
        private string GetEzplBITMAPOld(int xpos, int ypos, int printDpi)
        {
            int width;
            int height;
            byte[] rawMemory = Barcode.DrawBarcodeToRawMemory(printDpi, out width, out height);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("~G");
            for (int l = 0; l < height; l++)
            {
                sb.AppendFormat("G");
                sb.Append("<\\").Append(width).Append(">");
                for (int r = 0; r < width; r++)
                {
                    sb.Append("<\\").Append(rawMemory[l * width + r]).Append(">");
                }
                sb.AppendLine();
            }
            
            return sb.ToString();
        }
        private string GetEzplBITMAP(int xpos, int ypos, int printDpi)
        {
            int width;
            int height;
            byte[] rawMemory = Barcode.DrawBarcodeToRawMemory(printDpi, out width, out height);
            StringBuilder sb = new StringBuilder();
            // A Q header with position and size, followed by every byte in decimal escapes without
            // the inversion used for TSPL2.
            sb.Append(string.Format("Q{0},{1},{2},{3}", xpos, ypos, width, height));
            sb.Append("<\\10>");
            for (int i = 0; i < rawMemory.Length; i++)
            {
                sb.Append("<\\").Append(rawMemory[i]).Append(">");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Order matters: each entry's index is the enum value GetDataMatrixSize casts to, so
        /// inserting or reordering entries shifts every size after it.
        /// </summary>
        private static List<string> DmSizes = new List<string>()
        {
            "auto",
            "10x10",
            "12x12",
            "14x14",
            "16x16",
            "18x18",
            "20x20",
            "22x22",
            "24x24",
            "26x26",
            "32x32",
            "36x36",
            "40x40",
            "44x44",
            "48x48",
            "52x52",
            "64x64",
            "72x72",
            "80x80",
            "88x88",
            "96x96",
            "104x104",
            "120x120",
            "132x132",
            "144x144",
            "8x18",
            "8x32",
            "12x26",
            "12x36",
            "16x36",
            "16x48",
            "8x48",
            "8x64",
            "12x64",
            "16x64",
            "24x48",
            "24x64",
            "26x40",
            "26x48",
            "26x64"
        };

        /// <summary>
        /// Only "GS", in any letter case, selects GS; null, empty, "CHAR_29" or any other text
        /// yields CHAR_29.
        /// </summary>
        private static GS1Separator GetSeparator(string gs1Separator)
        {
            GS1Separator result =  GS1Separator.CHAR_29;
            if ("GS".Equals(gs1Separator, StringComparison.CurrentCultureIgnoreCase)) 
            {
                result = GS1Separator.GS;
            }
            return result;
        }
                
        /// <summary>
        /// Overloads without a separator argument always use CHAR_29. CPCL and ZPL divide the
        /// module size by 2.5, so mod 5 gives a multiplier of 2.0.
        /// </summary>
        public static string CreateDatamatrixCPCLBarcode(int offsetX, int offsetY, float mod, int dpi, string data, string dmSize)
        {
            // A new instance per call means no barcode state is shared between calls.
            var matrix = new DataMatrixGS1BarcodeCreator(mod / 2.5f, data, dmSize, GS1Separator.CHAR_29);
            return matrix.GetCPCLEG(offsetX, offsetY, dpi);
        }
        
        public static string CreateDatamatrixCPCLBarcode(int offsetX, int offsetY, float mod, int dpi, string data, string dmSize, string gs1Separator)
        {
            var matrix = new DataMatrixGS1BarcodeCreator(mod / 2.5f, data, dmSize, GetSeparator(gs1Separator));
            return matrix.GetCPCLEG(offsetX, offsetY, dpi);
        }

        public static string CreateDatamatrixZPLBarcode(int offsetX, int offsetY, float mod, int dpi, string data, string dmSize)
        {
            var matrix = new DataMatrixGS1BarcodeCreator(mod / 2.5f, data, dmSize, GS1Separator.CHAR_29);
            return matrix.GetZPLEG(offsetX, offsetY, dpi);
        }

        public static string CreateDatamatrixZPLBarcode(int offsetX, int offsetY, float mod, int dpi, string data, string dmSize, string gs1Separator)
        {
            var matrix = new DataMatrixGS1BarcodeCreator(mod / 2.5f, data, dmSize, GetSeparator(gs1Separator));
            return matrix.GetZPLEG(offsetX, offsetY, dpi);
        }

        /// <summary>
        /// EZPL and TSPL2 divide by 2.0 instead, so the same mod 5 gives a multiplier of 2.5.
        /// </summary>
        public static string CreateDatamatrixEzplBarcode(int offsetX, int offsetY, float mod, int dpi, string data, string dmSize)
        {
            var matrix = new DataMatrixGS1BarcodeCreator(mod / 2.0f, data, dmSize, GS1Separator.CHAR_29);
            return matrix.GetEzplBITMAP(offsetX, offsetY, dpi);
        }

        public static string CreateDatamatrixEzplBarcode(int offsetX, int offsetY, float mod, int dpi, string data, string dmSize, string gs1Separator)
        {
            var matrix = new DataMatrixGS1BarcodeCreator(mod / 2.0f, data, dmSize, GetSeparator(gs1Separator));
            return matrix.GetEzplBITMAP(offsetX, offsetY, dpi);
        }

        public static string CreateDatamatrixTSPL2Barcode(int offsetX, int offsetY, float mod, int dpi, string data, string dmSize)
        {
            var matrix = new DataMatrixGS1BarcodeCreator(mod / 2.0f, data, dmSize, GS1Separator.CHAR_29);
            return matrix.GetTSPL2BITMAP(offsetX, offsetY, dpi);
        }

        public static string CreateDatamatrixTSPL2Barcode(int offsetX, int offsetY, float mod, int dpi, string data, string dmSize, string gs1Separator)
        {
            var matrix = new DataMatrixGS1BarcodeCreator(mod / 2.0f, data, dmSize, GetSeparator(gs1Separator));
            return matrix.GetTSPL2BITMAP(offsetX, offsetY, dpi);
        }
    }
}
