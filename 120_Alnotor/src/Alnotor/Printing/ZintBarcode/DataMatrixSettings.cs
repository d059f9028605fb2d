/*
 * Holds DataMatrix options for a report barcode, defaulting to square symbols. CopyTo writes the
 * five values onto a ZintNetLib before encoding, and Copy returns an independent instance with the
 * same values.
 */
using ZintNet;

namespace Alnotor.Printing.ZintBarcode
{
	public class DataMatrixSettings : ZintBarcodeSettings
	{
		public DataMatrixSettings()
		{
			DataMatrixSquare = true;
		}
		public DataMatrixSize DataMatrixSize { get; set; }
		public bool DataMatrixRectExtn { get; set; }
		public bool DataMatrixSquare { get; set; }
		public EncodingMode EncodingMode { get; set; }

		public GS1Separator SeparatorGS1 { get; set; }

		public override void CopyTo(ZintNetLib Barcode)
		{
			Barcode.DataMatrixSize = DataMatrixSize;
			Barcode.DataMatrixRectExtn = DataMatrixRectExtn;
			Barcode.DataMatrixSquare = DataMatrixSquare;
			// ZIntBarcodeForWpf later overrides this for DataMatrix_GS1 and for GS1 on plain
			// DataMatrix.
			Barcode.EncodingMode = EncodingMode;
			Barcode.SeparatorGS1 = SeparatorGS1;
		}

		public override ZintBarcodeSettings Copy()
		{
			return new DataMatrixSettings()
			{
				DataMatrixSize = DataMatrixSize,
				DataMatrixRectExtn = DataMatrixRectExtn,
				DataMatrixSquare = DataMatrixSquare,
				EncodingMode = EncodingMode,
				SeparatorGS1 = SeparatorGS1
			};
		}
	}
}
