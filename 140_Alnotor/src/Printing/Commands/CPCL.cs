using Alnotor.Warehouse.Compact;
using System.Drawing;
using ActionInfoAttribute = Alnotor.Warehouse.Compact.ActionInfoAttribute;
using ActionInfoPropertiesAttribute = Alnotor.Warehouse.Compact.ActionInfoPropertiesAttribute;
using ActionInfoPropertyAttribute = Alnotor.Warehouse.Compact.ActionInfoPropertyAttribute;
using ReportDataColumnAttribute = Alnotor.Warehouse.Compact.ReportDataColumnAttribute;
using ReportParameterAttribute = Alnotor.Warehouse.Compact.ReportParameterAttribute;

namespace Alnotor.Printing.Commands
{
    /// <summary>
    /// Some simple methods to create the CPCL commands
    /// </summary>
    [Intellisense(true, ContextInfo = ContextInfo.InCode)]
    public static class CPCL
    {
		/// <summary>
		/// Starts construction of the CPCL command string
		/// </summary>
		public static void BeginLabel()
		{
			// The void methods here return nothing, so the command text they produce is kept by
			// Zebra.CPCL between calls. Call BeginLabel before the other methods.
			Zebra.CPCL.BeginLabel();
		}

		/// <summary>
		/// Sets LP (line print) mode.
		/// It has to be done to get sane results with println.
		/// </summary>
		public static void LinePrintMode()
		{
			// Set line print mode before adding lines. Otherwise line output does not come out as
			// expected.
			Zebra.CPCL.LinePrintMode();
		}

		/// <summary>
		/// Set the font and its size
		/// </summary>
		public static void SetFont(string fontName, float fontSize)
		{
			Zebra.CPCL.SetFont(fontName, fontSize);
		}

		/// <summary>
		/// Align text to the left (default)
		/// </summary>
		public static void LeftAlign()
		{
			Zebra.CPCL.LeftAlign();
		}

		/// <summary>
		/// Center the text
		/// </summary>
		public static void CenterAlign()
		{
			Zebra.CPCL.CenterAlign();
		}

		/// <summary>
		/// Align text to the right
		/// </summary>
		public static void RightAlign()
		{
			Zebra.CPCL.RightAlign();
		}

		/// <summary>
		/// Align text using standard System.Drawing numbers
		/// </summary>
		public static void SetAlign(ContentAlignment alignment)
		{
			// Takes System.Drawing.ContentAlignment values, so callers do not need the CPCL
			// alignment keywords.
			Zebra.CPCL.SetAlign(alignment);
		}

		/// <summary>
		/// Make the text bold. Requires the font to support *BOLD.
		/// </summary>
		public static void SetBold()
		{
			Zebra.CPCL.SetBold();
		}

		/// <summary>
		/// Use the regular variant of the font.
		/// </summary>
		public static void SetRegular()
		{
			Zebra.CPCL.SetRegular();
		}

		/// <summary>
		/// Make the text italic. Requires the font to support *ITALIC.
		/// </summary>
		public static void SetItalic()
		{
			Zebra.CPCL.SetItalic();
		}

		/// <summary>
		/// Underline the text
		/// </summary>
		public static void SetUnderline()
		{
			Zebra.CPCL.SetUnderline();
		}

		/// <summary>
		/// Create an empty line
		/// May be used for adding space between other lines
		/// </summary>
		/// <param name="before">Distance in dots from the previous line</param>
		public static void SetLP(int before)
		{
			// Only the gap before the line is given here. The two-argument overload also sets the
			// gap after it.
			Zebra.CPCL.SetLP(before);
		}

		/// <summary>
		/// Create an empty line
		/// May be used for adding space between other lines
		/// </summary>
		/// <param name="before">Distance in dots from the previous line</param>
		/// <param name="after">Distance in dots to the next line</param>
		public static void SetLP(int before, int after)
		{
			Zebra.CPCL.SetLP(before, after);
		}

        /// <summary>
        /// Create a CPCL Text command
        /// </summary>
        /// <param name="text">The text</param>
        /// <param name="width">Maximum width of the text</param>
        public static string Text(
            string text,
            int width)
        {
            // This overload has no x or y, so the position is left to Zebra.CPCL. Use the overload
            // with x and y to place text explicitly.
            return Zebra.CPCL.Text(text, width);
        }

        /// <summary>
        /// Create a CPCL Text command
        /// </summary>
        /// <param name="x">The X position</param>
        /// <param name="y">The Y position</param>
        /// <param name="text">The text</param>
        /// <param name="width">Maximum width of the text</param>
        public static string Text(
            int x,
            int y,
            string text,
            int width)
        {
            return Zebra.CPCL.Text(x, y, text, width);
        }

        /// <summary>
        /// Create a CPCL Text command
        /// </summary>
        /// <param name="fontName">The font name</param>
        /// <param name="fontSize">Font size</param>
        /// <param name="text">The text</param>
        /// <param name="width">Maximum width of the text</param>
        public static string Text(
            string fontName,
            float fontSize,
            string text,
            int width)
        {
            // The font is passed with the text here, so it does not depend on an earlier SetFont
            // call.
            return Zebra.CPCL.Text(fontName, fontSize, text, width);
        }

        /// <summary>
        /// Create a CPCL Text command
        /// </summary>
        /// <param name="fontName">The font name</param>
        /// <param name="fontSize">Font size</param>
        /// <param name="x">The X position</param>
        /// <param name="y">The Y position</param>
        /// <param name="text">The text</param>
        /// <param name="width">Maximum width of the text</param>
        public static string Text(
            string fontName,
            float fontSize,
            int x,
            int y,
            string text,
            int width)
        {
            return Zebra.CPCL.Text(fontName, fontSize, x, y, text, width);
        }

        /// <summary>
        /// Creates command for datamatrix 2d barcode for cpcl printer language
        /// </summary>
        /// <param name="offsetX">X-offset in dots</param>
        /// <param name="offsetY">Y-offset in dots</param>
        /// <param name="mod">0,1 - 0,99 is smallest, 1 is for printers 300 dpi, 0,9 - for printers 200 dpi, 0,75 - for printers 150 dpi</param>
        /// <param name="dpi">Printer dots-per-inch</param>
        /// <param name="data">Barcode data</param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string data)
        {
            // A null size lets the creator choose the matrix size. No separator is passed, so the
            // creator's default applies. The documented default is "`". mod is a float, so 0,9 for
            // 200 dpi is written 0.9f in code.
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixCPCLBarcode(offsetX, offsetY, mod, dpi, data, null);
        }


        /// <summary>
        /// Creates command for datamatrix 2d barcode for cpcl printer language
        /// </summary>
        /// <param name="offsetX">X-offset in dots</param>
        /// <param name="offsetY">Y-offset in dots</param>
        /// <param name="mod">0,1 - 0,99 is smallest, 1 is for printers 300 dpi, 0,9 - for printers 200 dpi, 0,75 - for printers 150 dpi</param>
        /// <param name="dpi">Printer dots-per-inch</param>
        /// <param name="dmSize">Datamatrix size. Default value is null</param>
        /// <param name="data">Barcode data</param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data)
        {
            // The public signature takes dmSize before data, but the creator takes data before
            // dmSize. Keep that swap when editing, because both are strings and the compiler will
            // not catch a mix-up.
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixCPCLBarcode(offsetX, offsetY, mod, dpi, data, dmSize);
        }


        /// <summary>
        /// Creates command for datamatrix 2d barcode for cpcl printer language
        /// </summary>
        /// <param name="offsetX">X-offset in dots</param>
        /// <param name="offsetY">Y-offset in dots</param>
        /// <param name="mod">0,1 - 0,99 is smallest, 1 is for printers 300 dpi, 0,9 - for printers 200 dpi, 0,75 - for printers 150 dpi</param>
        /// <param name="dpi">Printer dots-per-inch</param>
        /// <param name="dmSize">Datamatrix size. Default value is null</param>
        /// <param name="data">Barcode data</param>
        /// <param name="gs1Separator">GS1 separator. Default value: "`"</param>
        public static string PrintDatamatrix(int offsetX, int offsetY, float mod, int dpi, string dmSize, string data, string gs1Separator)
        {
            // Same argument swap as above. gs1Separator is passed last and replaces the default
            // "`".
            return DataMatrixGS1BarcodeCreator.CreateDatamatrixCPCLBarcode(offsetX, offsetY, mod, dpi, data, dmSize, gs1Separator);
        }
    }
}
