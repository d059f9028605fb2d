/*
 * Adapts a UsbCommutator's OnRecieved queue event into a string BarcodeHandled event by running
 * the protocol algorithm on each queue received. Subscribe before data is expected and unsubscribe
 * on teardown, as DefaultUsbScanner does.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using LogType = Alnotor.Log.LogType;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
    public class UsbDataListener : IUsbListenerObserver
    {
        private Func<Queue<byte[]>, string> _protocolAlgorithm;
        private UsbCommutator _usbCommutator;

        public event Action<string> BarcodeHandled;

        public UsbDataListener(UsbCommutator usbCommutator, Func<Queue<byte[]>, string> protocolAlgorithm)
        {
            _usbCommutator = usbCommutator;
            _protocolAlgorithm = protocolAlgorithm;
        }

        public void SubscribeToListenerEvent()
        {
            _usbCommutator.OnRecieved += ConvertDataToStringBarcode;
        }

        public void UnsubscribeFromListenerEvent()
        {
            _usbCommutator.OnRecieved -= ConvertDataToStringBarcode;
        }

        public void ConvertDataToStringBarcode(Queue<byte[]> barcodeQueue)
        {
            // When no algorithm is set, or when it rejects the packets, null is logged and still
            // raised to subscribers.
            var barcode = _protocolAlgorithm?.Invoke(barcodeQueue);
            Alnotor.Log.Write("Scanned barcode: " + barcode, LogType.Debug);
            BarcodeHandled?.Invoke(barcode);
        }
    }
}
