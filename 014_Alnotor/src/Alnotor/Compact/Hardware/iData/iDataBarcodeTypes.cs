using System;

using Alnotor.Barcoding;


namespace Alnotor.Compact.Hardware.iData
{
	/// <summary>
	/// Device symbology codes for the scanner, paired with the app's BarcodeType values by the two
	/// conversion methods below.
	/// </summary>
	public class iDataBarcodeTypes
	{
		public const int Aztec = 0x00;		/// <summary>Aztec-code (matrix barcode)</summary>
		public const int Codabar = 0x01;	/// <summary>Codabar (linear barcode)</summary>
		public const int Code11 = 0x02;		/// <summary>USD-8 (linear barcode)</summary>
		public const int Code128 = 0x03;	/// <summary>Code 128 (linear barcode)</summary>
		public const int Code39 = 0x04;		/// <summary>Code 39 (linear barcode)</summary>
		public const int Code93 = 0x06;		/// <summary>Code 93 (linear barcode)</summary>
		public const int DataMatrix = 0x08;	/// <summary>Data matrix (matrix barcode)</summary>
		public const int EAN8 = 0x09;		/// <summary>GTIN-8 (linear barcode)</summary>
		public const int EAN13 = 0x0a;		/// <summary>GTIN-13 (linear barcode)</summary>
		public const int EAN13_2 = 0x03fa;	/// <summary>GTIN-13 with 2-digits supplement (linear barcode)</summary>
		public const int EAN13_5 = 0x03fb;	/// <summary>GTIN-13 with 5-digits supplement (linear barcode)</summary>
		public const int Interleaved2of5 = 0x0b;/// <summary>Interleaved 2 of 5 (linear barcode)</summary>
		public const int Maxicode = 0x0c;	/// <summary>Maxicode (matrix barcode)</summary>
		public const int Micropdf = 0x0d;	/// <summary>Micro PDF 417 (matrix barcode)</summary>
		public const int Pdf417 = 0x0f;		/// <summary>PDF 417 (matrix barcode)</summary>
		public const int QR = 0x11;			/// <summary>QR-code (matrix barcode)</summary>
		public const int UPCA = 0x13;		/// <summary>UPC Type A (linear barcode)</summary>
		public const int UPCE0 = 0x14;		/// <summary>UPC Type E (zero suppression) (linear barcode)</summary>
		public const int HANXIN = 0x30;

		/// <summary>
		/// Aztec, Codabar, Maxicode, Micropdf and HANXIN are left out here, though
		/// BarcodeTypeToNative can still return them.
		/// </summary>
		public static int[] AllBarcodeTypes = new[] { Code11, Code128, Code39, Code93, DataMatrix, EAN8, EAN13, EAN13_2, EAN13_5, Interleaved2of5, Pdf417, QR, UPCA, UPCE0 };

		/// <summary>
		/// Decodes the type code the device reports with a scan, a separate code set from the
		/// constants above. Any other code, including the constants themselves, maps to Unknown.
		/// </summary>
		public static BarcodeType NativeToBarcodeType(int nativeType)
		{
			switch (nativeType)
			{
			case 0x44: return BarcodeType.ean;
			case 0x64: return BarcodeType.ean13;
			// Both 0x6a and 0xbe map to ean128, so a round trip back through BarcodeTypeToNative
			// is not guaranteed.
			case 0x6a: return BarcodeType.ean128;
			case 0x72: return BarcodeType.Pdf417;
			case 0x73: return BarcodeType.QRCode;
			case 0x77: return BarcodeType.DataMatrix;
			case 0xbe: return BarcodeType.ean128;
			default: return BarcodeType.Unknown;
			}
		}

		/// <summary>
		/// Returns -1 for any type with no device code, so callers must check for it before passing
		/// the result on. EAN13_2 and EAN13_5 are never returned.
		/// </summary>
		public static int BarcodeTypeToNative(BarcodeType barcodeType)
		{
			switch (barcodeType)
			{
			case BarcodeType.aztec: return Aztec;
			case BarcodeType.Codabar: return Codabar;
			case BarcodeType.Code11: return Code11;
			case BarcodeType.Code128: return Code128;
			case BarcodeType.Code39: return Code39;
			case BarcodeType.Code93: return Code93;
			case BarcodeType.DataMatrix: return DataMatrix;
			case BarcodeType.ean: return EAN8;
			case BarcodeType.ean13: return EAN13;
			case BarcodeType.Interleaved2of5: return Interleaved2of5;
			case BarcodeType.Maxicode: return Maxicode;
			case BarcodeType.Micropdf: return Micropdf;
			case BarcodeType.Pdf417: return Pdf417;
			case BarcodeType.QRCode: return QR;
			case BarcodeType.upc: return UPCA;
			case BarcodeType.UPCE: return UPCE0;
			case BarcodeType.HANXIN: return HANXIN;
			default: return -1;
			}
		}
	}
}
