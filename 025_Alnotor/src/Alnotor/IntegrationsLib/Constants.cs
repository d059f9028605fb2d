/*
 * Declares two callbacks: one takes a label type and barcode string, the other takes nothing.
 */
namespace Alnotor.IntegrationsLib
{
	internal delegate void OnBarcodeCallback(string strLabelType, string strBarcode);
	internal delegate void OnScreenOnCallback();
}
