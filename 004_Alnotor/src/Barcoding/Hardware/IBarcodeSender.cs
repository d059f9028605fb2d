/*
 * Contract for passing on a scanned barcode's text and type.
 */
namespace Alnotor.Barcoding.Hardware
{
    public interface IBarcodeSender
    {
        void SendBarcode(string text, string barcodeEx, BarcodeType barcodeType = BarcodeType.UNKNOWN_TYPE, bool hardware = true);
    }
}
