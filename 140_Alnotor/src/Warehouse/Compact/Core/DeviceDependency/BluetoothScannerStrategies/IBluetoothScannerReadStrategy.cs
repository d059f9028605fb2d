/*
 * Reader contract: ReadProcess runs reading, IsReadingNow reports progress, and BarcodeFoundEvent
 * passes on found strings.
 */
using Alnotor.Diagnostics;


namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.BluetoothScannerStrategies
{
  internal interface IBluetoothScannerReadStrategy
  {
    event System.Action<string> BarcodeFoundEvent;

    bool IsReadingNow { get; }

    void ReadProcess();
  }
}
