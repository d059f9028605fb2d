/*
 * Supplies per-device USB choices: which device and interface match, which response confirms an
 * interface change, the endpoints, and an optional control transfer.
 */
using Android.Hardware.Usb;


namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
  public interface IUsbCommutatorConfiguration
  {
    bool IsRequiredDevice(UsbDevice usbDevice);
    bool IsRequiredInterface(UsbInterface @interface);
    bool IsRequiredResponseForChangeInterface(int response);
    UsbInterfaceEndPoints GetRequiredInterfaceEndPoints(UsbInterface @interface);
    UsbControlTransferData? ToggleProtocolInterface(bool toggle, int index);
  }
}
