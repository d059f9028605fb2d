/*
 * Handler that receives a decoded barcode string and its numeric type.
 */
namespace Alnotor.Hardware.CipherLab
{
    delegate void OnBarcodeCallback(string strBarcode, int nBarcodeType);
}
