/*
 * Tells the generic USB commutator code how to find and drive one scanner. The device is matched
 * by manufacturer name and the interface by name. Interrupt endpoints are selected, a two-byte
 * class control transfer toggles the protocol, and the listed response codes count as success.
 */
using System.Collections.Generic;
using Android.Hardware.Usb;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;

namespace Alnotor.Compact.Hardware.Atol.Kiosk;

public class AtolIK101APUsbCommutatorConfiguration : IUsbCommutatorConfiguration
{
    private const string ATOL_INDIFICATOR = "Newland Auto-ID";

    private const string ATOL_SCANNER_INTERFACE_INDIFICATOR = "USB HID Keyboard";

    private List<int> _successResponseForChangeInterface;

    public UsbInterfaceEndPoints GetRequiredInterfaceEndPoints(UsbInterface @interface)
    {
        UsbEndpoint inEndPoint = null;
        UsbEndpoint outEndPoint = null;

        // Only interrupt endpoints are kept. If several share a direction, the last one wins, and
        // a direction with none stays null.
        for (int i = 0; i < @interface.EndpointCount; i++)
        {
            var endpoint = @interface.GetEndpoint(i);
            if (endpoint.Attributes == (int)UsbAddressing.XferInterrupt)
            {
                if (endpoint.Direction == UsbAddressing.In)
                    inEndPoint = endpoint;
                else
                    outEndPoint = endpoint;
            }
        }

        return new UsbInterfaceEndPoints(inEndPoint, outEndPoint);
    }

    public bool IsRequiredDevice(UsbDevice usbDevice)
    {
        // Matching is exact and case-sensitive, and a null manufacturer name gives false.
        return ATOL_INDIFICATOR.Equals(usbDevice.ManufacturerName);
    }

    public bool IsRequiredInterface(UsbInterface @interface)
    {
        if (@interface == null)
            return false;

        // Interfaces without a name are rejected before the exact, case-sensitive name comparison.
        if (string.IsNullOrEmpty(@interface.Name))
            return false;

        if (@interface.Name.Equals(ATOL_SCANNER_INTERFACE_INDIFICATOR))
            return true;

        return false;
    }

    public bool IsRequiredResponseForChangeInterface(int response)
    {
        // A response counts as success only if it is in the list built by the constructor.
        return _successResponseForChangeInterface.Contains(response);
    }

    public UsbControlTransferData? ToggleProtocolInterface(bool toggle, int index)
    {
        const int timeout = 2000;
        const int requestType = 0x21; // host-to-device, class request, interface recipient
        const int request = 0x09;
        const int value = 1022;

        // The second byte is 1 when toggle is true and 0 otherwise; the first byte is fixed.
        var buffer = new byte[]
            { 0xFE, toggle ? (byte)1 : (byte)0 };

        // Always returns a filled transfer, with index passed through unchanged as the interface
        // index and the length taken from the two-byte buffer.
        return new UsbControlTransferData(requestType, request, value, index, buffer, buffer.Length, timeout);
    }

    public AtolIK101APUsbCommutatorConfiguration()
    {
        // The list is built here, so IsRequiredResponseForChangeInterface accepts only responses 0
        // and 2.
        if (_successResponseForChangeInterface == null)
        {
            _successResponseForChangeInterface = new List<int> { 0, 2 };
        }
    }
}
