/*
 * Public handler type taking decoded barcode text and its numeric type code.
 */
namespace Alnotor.Warehouse.Compact.Alps
{
    public delegate void OnBarcodeCallback(string strBarcode, int nBarcodeType);
}
