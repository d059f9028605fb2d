// Written from its callers (in no part): 131's PrintingRaw and 014's Bixolon printers build the settings of a
// graphic label's print job from the session's `__Lbl...__` variables; the language writers (PrinterLanguage) read them.
using System.Drawing;

namespace Alnotor.Printing.Labels
{
	/// <summary>
	/// The settings of one graphic label job: copies, rotation, offsets (dots), label size (mm), media sensing (gap,
	/// black mark or continuous, gap in mm), contrast (0: the printer's own) and the printer's resolution.
	/// </summary>
	public class PrintLabelSettings
	{
		public int Count { get; set; } = 1;

		public int? Angle { get; set; }

		public int? LabelTop { get; set; }

		public int? LabelLeft { get; set; }

		public bool? PageAutoResize { get; set; }

		public Size? SizeLabel { get; set; }

		public bool IsBlackMark { get; set; }

		public int GapLength { get; set; } = 3;

		public int Contrast { get; set; }

		public bool IsContinuousLabel { get; set; }

		public float DpiX { get; set; } = 203;

		public float DpiY { get; set; } = 203;

		/// <summary>
		/// Takes the printer model's resolution, which the page is rendered at.
		/// </summary>
		public void Check(PrinterSetting printerSetting)
		{
			DpiX = printerSetting.DpiX;
			DpiY = printerSetting.DpiY;
		}
	}

	/// <summary>
	/// The resolution a page's sizes are given in: the designer's pages are in hundredths of an inch.
	/// </summary>
	public class DpiScale
	{
		public static readonly DpiScale DesignDefault = new DpiScale(100, 100);

		public DpiScale(float dpiX, float dpiY)
		{
			DpiX = dpiX;
			DpiY = dpiY;
		}

		public float DpiX { get; private set; }

		public float DpiY { get; private set; }
	}
}
