/*
 * Read-only contract exposing a Bluetooth scanner name; implementers supply no other members
 * through it.
 */
using Android.Content;
using Android.Bluetooth;

using Alnotor.Diagnostics;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.BluetoothScannerStrategies;


namespace Alnotor.Warehouse.Compact
{
  public interface IBluetoothScannerSupportInfoProvider
  {
    string BluetoothScannerName { get;  }
  }
}
