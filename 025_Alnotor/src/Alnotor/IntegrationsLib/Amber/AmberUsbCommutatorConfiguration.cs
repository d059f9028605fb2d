/*
 * Tells the USB scanner code which device and interface to open for the Amber commutator and how
 * to turn its raw reports into a barcode string. Devices are matched by exact product name, any
 * non-null interface is accepted, and no protocol switch is sent. UsbProtocolAmberAlgorithm joins
 * the payloads of all queued reports into one string.
 */
using Android.Hardware.Usb;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;
using System.Text;
using System.Collections.Generic;
using System;

namespace Alnotor.IntegrationsLib.Amber
{
    /// <summary>
    /// <see cref="IUsbCommutatorConfiguration"/> for Amber USB commutator.
    /// </summary>
    public class AmberUsbCommutatorConfiguration : IUsbCommutatorConfiguration
    {
        public const string AMBER_PRODUCT_NAME = "WCM HID POS";

        public UsbInterfaceEndPoints GetRequiredInterfaceEndPoints(UsbInterface @interface)
        {
            // Only endpoint 0 of the interface is used, and the second endpoint slot is left null.
            return new UsbInterfaceEndPoints(@interface.GetEndpoint(0), null);
        }

        public bool IsRequiredDevice(UsbDevice usbDevice)
        {
            if (usbDevice == null || string.IsNullOrEmpty(usbDevice.ProductName))
            {
                return false;
            }

            // String.Equals(string) compares ordinally, so the match is exact and case-sensitive.
            return usbDevice.ProductName.Equals(AMBER_PRODUCT_NAME);
        }

        public bool IsRequiredInterface(UsbInterface @interface)
        {
            if (@interface == null)
            {
                return false;
            }

            return true;
        }

        public bool IsRequiredResponseForChangeInterface(int response)
        {
            return true;
        }

        public UsbControlTransferData? ToggleProtocolInterface(bool toggle, int index)
        {
            // For this nullable return, default is null, so no control transfer is made.
            return default;
        }

        /// <summary>
        /// Message generation algorithm for the AmberTechsolutions demo device.
        /// </summary>
        public static string UsbProtocolAmberAlgorithm(Queue<byte[]> barcodeQueue)
        {
            if (barcodeQueue.Count < 0)
            {
                return null;
            }

            var barcodeBytes = new byte[2048]; // General barcode buffer
            var barcodeLength = 0; 

            //CashRegister offset
            var offset = 2;
            //Offset for the data itself, in this demo it is 3 bytes, the last one is the amount of data to read
            var overhead = 3;

            // Each report carries its payload length in byte 1 and its data from index 5 (offset 2
            // plus overhead 3). For example, a report whose byte 1 is 4 appends bytes 5 to 8.
            while (barcodeQueue.Count > 0)
            {
                try
                {
                    var buffer = barcodeQueue.Dequeue();
                    var size = buffer[1] & 0xFF;
                    var count = size;
                    Array.Copy(buffer, offset + overhead, barcodeBytes, barcodeLength, count);
                    barcodeLength += count;
                }
                catch (Exception ex)
                {
                    // A report whose copy throws, for example because it runs past the 2048-byte
                    // buffer, is logged and skipped, and the loop keeps reading later reports.
                    Log.Write(ex);
                }
            }

            var result = Encoding.Default.GetString(barcodeBytes, 0, barcodeLength);

            if (result.Contains("\r"))
            { 
                // Carriage returns are removed from anywhere in the text, not only at the end.
                result = result.Replace("\r", string.Empty);
            }
            return result;
        }
    }
}
