/*
 * Declares a delegate taking a barcode string and an integer barcode type.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.Compact.Core.CipherLab.RS30
{
    delegate void OnBarcodeCallback(String strBarcode, int nBarcodeType);
}
