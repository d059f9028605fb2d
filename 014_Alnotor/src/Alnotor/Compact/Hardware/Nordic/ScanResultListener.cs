/*
 * Adapts a C# delegate to the Java IAccBarcodeResultListener so barcode results from the reader
 * accessory reach managed code. The constructor refuses a null delegate, so OnBarcodeResult calls
 * it without a check.
 */
using System;

using Com.Nordicid.Nurapi;

namespace Alnotor.Compact.Hardware.Nordic
{
    class ScanResultListener : Java.Lang.Object, IAccBarcodeResultListener
    {
        private ScanResultEvent _callBackEvent;
        public delegate void ScanResultEvent(AccBarcodeResult scanResult);

        public ScanResultListener(ScanResultEvent callBackEvent)
        {
            if (callBackEvent == null)
                throw new ArgumentNullException("callBackEvent cannot be null");

            _callBackEvent = callBackEvent;
        }

        public void OnBarcodeResult(AccBarcodeResult scanResult)
        {
            _callBackEvent(scanResult);
        }
    }
}
