/*
 * Scan handler taking the label type first, then the barcode text.
 */
namespace Alnotor.Warehouse.Compact
{
    delegate void OnBarcodeCallback(string strLabelType, string strBarcode);
}
