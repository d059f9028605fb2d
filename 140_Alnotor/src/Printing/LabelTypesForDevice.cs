// Written from its callers (PrintHelper.GetLabelTypes, PrinterSelectAction); in no part.
using System;

namespace Alnotor.Printing
{
	/// <summary>
	/// The kinds of label templates the templates folder holds for the printers: graphic .lbl pages, raw printer files.
	/// </summary>
	[Flags]
	public enum LabelTypesForDevice
	{
		None = 0,
		LBL = 1,
		RAW = 2,
		All = LBL | RAW
	}
}
