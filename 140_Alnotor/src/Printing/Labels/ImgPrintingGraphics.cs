using System.Drawing;
using System.IO;

namespace Alnotor.Printing.Labels
{
	/// <summary>
	/// Options for text formatting
	/// </summary>
	public struct TextFormatOptions
	{
		/// <summary>
		/// True - multiline text, false - singleline text
		/// </summary>
		public bool Multiline { get; set; }

		/// <summary>
		/// Wraps the text with words. Multiline text setting is required!
		/// </summary>
		public bool WordWrap { get; set; }
		/// <summary>
		/// Horizontal alignment of the text within its area; the enum's meaning is defined by
		/// TextAlignment, not here.
		/// </summary>
		public TextAlignment TextAlignment { get; set; }
	}

	/// <summary>
	/// Options for adjusting font size when it is too short to fit the text to the provided bounds
	/// </summary>
	public struct TextFitOptions
	{
		/// <summary>
		/// Choose the resizing behavior in case the font is too big or too small. Extends or Shrink
		/// </summary>
		public FitText FitText { get; set; }

		/// <summary>
		/// Minimal font size if FitText is Shrink. 0 - no limit
		/// </summary>
		public float MinFontSize { get; set; }

		/// <summary>
		/// Maximum font size if FitText is Extend. 0 - not limit
		/// </summary>
		public float MaxFontSize { get; set; }
	}

	/// <summary>
	/// Surface that renders through ImgPrintingGraphicsCommon and emits CPCL. All the sibling
	/// classes below differ only in which PrinterLanguage they create, so drawing behaviour lives
	/// in the base class.
	/// </summary>
	public class ImgPrintingGraphicsCPCL : ImgPrintingGraphicsCommon
	{
		/// <summary>
		/// Arguments pass unchanged to the base; coefficientX and coefficientY are kept separate so
		/// horizontal and vertical scaling may differ.
		/// </summary>
		public ImgPrintingGraphicsCPCL(Size sizeInPoints, PrintLabelSettings printLabelSettings, float coefficientX, float coefficientY)
			: base(sizeInPoints, printLabelSettings, coefficientX, coefficientY)
		{
		}

		/// <summary>
		/// Called with the output stream and settings; a new language writer is created per call,
		/// so no writer state is shared between print jobs from this object.
		/// </summary>
		public override PrinterLanguage GetPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
		{
			return new CPCLPrinterLanguage(stream, printLabelSettings);
		}
	}

	/// <summary>
	/// Same surface, writing ZPL commands instead.
	/// </summary>
	public class ImgPrintingGraphicsZPL : ImgPrintingGraphicsCommon
	{
		public ImgPrintingGraphicsZPL(Size sizeInPoints, PrintLabelSettings printLabelSettings, float coefficientX, float coefficientY)
			: base(sizeInPoints, printLabelSettings, coefficientX, coefficientY)
		{
		}

		public override PrinterLanguage GetPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
		{
			return new ZPLPrinterLanguage(stream, printLabelSettings);
		}
	}

	/// <summary>
	/// Same surface, writing TSPL commands.
	/// </summary>
	public class ImgPrintingGraphicsTSPL : ImgPrintingGraphicsCommon
	{
		public ImgPrintingGraphicsTSPL(Size sizeInPoints, PrintLabelSettings printLabelSettings, float coefficientX, float coefficientY)
			: base(sizeInPoints, printLabelSettings, coefficientX, coefficientY)
		{
		}

		public override PrinterLanguage GetPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
		{
			return new TSPLPrinterLanguage(stream, printLabelSettings);
		}
	}

	/// <summary>
	/// Same surface, writing EZPL commands.
	/// </summary>
	public class ImgPrintingGraphicsEZPL : ImgPrintingGraphicsCommon
	{
		public ImgPrintingGraphicsEZPL(Size sizeInPoints, PrintLabelSettings printLabelSettings, float coefficientX, float coefficientY)
			: base(sizeInPoints, printLabelSettings, coefficientX, coefficientY)
		{
		}

		public override PrinterLanguage GetPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
		{
			return new EZPLPrinterLanguage(stream, printLabelSettings);
		}
	}

	/// <summary>
	/// Same surface, writing ESC/POS commands for receipt printers.
	/// </summary>
	public class ImgPrintingGraphicsEscPos : ImgPrintingGraphicsCommon
	{
		public ImgPrintingGraphicsEscPos(Size sizeInPoints, PrintLabelSettings printLabelSettings, float coefficientX, float coefficientY)
			: base(sizeInPoints, printLabelSettings, coefficientX, coefficientY)
		{
		}

		public override PrinterLanguage GetPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
		{
			return new EscPosPrinterLanguage(stream, printLabelSettings);
		}
	}

	/// <summary>
	/// Same surface, writing TPCL commands.
	/// </summary>
	public class ImgPrintingGraphicsTPCL : ImgPrintingGraphicsCommon
	{
		public ImgPrintingGraphicsTPCL(Size sizeInPoints, PrintLabelSettings printLabelSettings, float coefficientX, float coefficientY)
			: base(sizeInPoints, printLabelSettings, coefficientX, coefficientY)
		{
		}

		public override PrinterLanguage GetPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
		{
			return new TPCLPrinterLanguage(stream, printLabelSettings);
		}
	}

	/// <summary>
	/// Same surface, writing DPL commands. Adding a printer family means adding one more subclass
	/// of this shape.
	/// </summary>
	public class ImgPrintingGraphicsDPL : ImgPrintingGraphicsCommon
	{
		public ImgPrintingGraphicsDPL(Size sizeInPoints, PrintLabelSettings printLabelSettings, float coefficientX, float coefficientY)
			: base(sizeInPoints, printLabelSettings, coefficientX, coefficientY)
		{
		}

		public override PrinterLanguage GetPrinterLanguage(Stream stream, PrintLabelSettings printLabelSettings)
		{
			return new DPLPrinterLanguage(stream, printLabelSettings);
		}
	}
}
