

/*
 * Error codes for USB setup steps; NoError is last, so the zero default is GetUsbManagerError, not
 * NoError.
 */
namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
  public enum UsbError
  {
    GetUsbManagerError,
    GetUsbDevicesError,
    GetRequiredDeviceError,
    GetRequiredUsbInterfaceError,
    GetInterfaceEndPointError,
    RequestUsbPermissionError,
    GetUsbDeviceConnectionError,
    GetUsbRequestError,
    ToggleProtocolInterfaceError,
    UnknowError,
    NoError,
  }
}
