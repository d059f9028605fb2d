/*
 * Observer contract: subscribe to and unsubscribe from a listener, turn queued byte arrays into
 * barcode text, and report it through BarcodeHandled.
 */
using System.Collections.Generic;

using Alnotor.Diagnostics;



namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
  public interface IUsbListenerObserver
  {
    void ConvertDataToStringBarcode(Queue<byte[]> barcodeQueue);
    void SubscribeToListenerEvent();
    void UnsubscribeFromListenerEvent();
    event System.Action<string> BarcodeHandled;
  }
}
