/*
 * Base for per-symbology options applied to ZintNetLib or duplicated.
 */
using ZintNet;

namespace Alnotor.Printing.ZintBarcode
{
	public abstract class ZintBarcodeSettings
	{
		public abstract void CopyTo(ZintNetLib Barcode);
		public abstract ZintBarcodeSettings Copy();
	}
}
