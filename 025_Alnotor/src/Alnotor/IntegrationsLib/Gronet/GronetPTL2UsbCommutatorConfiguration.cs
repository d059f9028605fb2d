using Android.Hardware.Usb;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;

namespace Alnotor.IntegrationsLib.Gronet
{
    /// <summary>
    /// <see cref="IUsbCommutatorConfiguration"/> for the Gronet PTL2 WC432 kiosk's USB commutator (in no part, written from
    /// its callers, the Gronet and Mertech P8 computers): the device the P8 computer recognises as Gronet's (maker TMS,
    /// product HIDPOS, ids 0x26f1:0x8803), its first endpoint read, no protocol switch.
    /// </summary>
    public class GronetPTL2UsbCommutatorConfiguration : IUsbCommutatorConfiguration
    {
        public bool IsRequiredDevice(UsbDevice usbDevice)
        {
            return usbDevice.ManufacturerName == "TMS" && usbDevice.ProductName == "HIDPOS" && usbDevice.ProductId == 0x8803 && usbDevice.VendorId == 0x26f1;
        }

        public bool IsRequiredInterface(UsbInterface @interface) => @interface != null;

        public bool IsRequiredResponseForChangeInterface(int response) => true;

        public UsbInterfaceEndPoints GetRequiredInterfaceEndPoints(UsbInterface @interface) => new UsbInterfaceEndPoints(@interface.GetEndpoint(0), null);

        public UsbControlTransferData? ToggleProtocolInterface(bool toggle, int index) => null;
    }
}
