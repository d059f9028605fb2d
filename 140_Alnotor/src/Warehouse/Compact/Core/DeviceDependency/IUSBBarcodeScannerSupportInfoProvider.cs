/*
 * Describes a USB scanner by name and URL and builds a BarcodeScanner from an Android Context.
 */
using Android.Content;


namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
  public interface IUSBBarcodeScannerSupportInfoProvider
  {
    string USBScannerName { get;  }
    string USBScannerUrl { get;  }

    BarcodeScanner CreateScanner(Context context);
  }
}
