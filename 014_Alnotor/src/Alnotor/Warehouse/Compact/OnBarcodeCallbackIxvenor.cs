/*
 * Scan handler taking the barcode text first, then the numeric type code.
 */
namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Its parameters come in the reverse order of OnBarcodeCallback, so a handler for one cannot
    /// be passed where the other is expected.
    /// </summary>
    delegate void OnBarcodeCallbackIxvenor(string strBarcode, int nBarcodeType);
}
