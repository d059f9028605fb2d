/*
 * Holds the DataBar Expanded Stacked segment count; CopyTo applies it to a ZintNetLib and Copy
 * duplicates it.
 */
using ZintNet;

namespace Alnotor.Printing.ZintBarcode
{
	public class DatabarExpandedStackedSettings : ZintBarcodeSettings
	{
		public int DatabarExpandedSegments { get; set; }

		public override void CopyTo(ZintNetLib Barcode)
		{
			Barcode.DatabarExpandedSegments = this.DatabarExpandedSegments;
		}

		public override ZintBarcodeSettings Copy()
		{
			return new DatabarExpandedStackedSettings()
			{
				DatabarExpandedSegments = DatabarExpandedSegments
			};
		}
	}
}
