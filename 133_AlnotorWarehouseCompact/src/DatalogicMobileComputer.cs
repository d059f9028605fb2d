/*
 * Supplies the Datalogic-specific parts of a MobileComputer: a Bluetooth interface and an internal
 * laser scanner, both created on first access, plus a cached device identifier. GetDeviceId joins
 * the device name and serial number with a hyphen, substituting "Datalogic" for a missing name and
 * the base class id for a missing serial, then passes the result through the base CleanupDeviceId.
 * Dispose releases the scanner only if it was created, then runs the base disposal.
 */
using System;

using Alnotor.Barcoding;
using Microsoft.WindowsMobile.SharedSource.Bluetooth;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Mobile computer based on Datalogic devices
    /// </summary>
    public class DatalogicMobileComputer : MobileComputer
    {
        /// <summary>
        /// Device ID
        /// </summary>
        private string _strDeviceId = null;


        /// <summary>
        /// Current bluetooth interface
        /// </summary>
        private BluetoothInterface _bluetooth = null;
        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Created on first read and the same instance is returned on every later read.
                if (_bluetooth == null)
                {
                    _bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
                }
                return _bluetooth;
            }
        }


        /// <summary>
        /// Current scanner
        /// </summary>
        private InternalScanner _scanner = null;
        public override BarcodeScanner Scanner
        {
            get
            {
                // The scanner constructor initializes the engine hardware, so nothing touches the
                // engine until this property is first read.
                if (_scanner == null)
                {
                    _scanner = new InternalScanner();
                }
                return _scanner;
            }
        }


        /// <summary>
        /// Get unique mobile device id
        /// </summary>
        /// <returns>Device name and serial number</returns>
        public override string GetDeviceId()
        {
            // A stored non-empty id is returned without querying the device again.
            if (!string.IsNullOrEmpty(_strDeviceId)) return _strDeviceId;

            try
            {
                // Reset to empty so the concatenations below build the id from scratch.
                _strDeviceId = "";

                datalogic.device.Device device = new datalogic.device.Device();

                string strName;
                if (device.GetName(out strName))
                {
                    _strDeviceId += strName;
                }
                else
                {
                    // For example, a device with no name and serial "123" gives "Datalogic-123"
                    // before cleanup.
                    _strDeviceId += "Datalogic";
                }

                string strSerial;
                if (device.GetSerialNumber(out strSerial))
                {
                    _strDeviceId += "-" + strSerial;
                }
                else
                {
                    _strDeviceId += "-" + base.GetDeviceId();
                }

                _strDeviceId = base.CleanupDeviceId(_strDeviceId);
                return _strDeviceId;
            }
            catch (Exception x)
            {
                Log.Write("DatalogicMobileComputer::GetDeviceId failed", x);
                // Cleared so the next call retries instead of returning the error text as a cached
                // id.
                _strDeviceId = null;
                // The tick count makes each failure string different, so two failed calls never
                // report the same id.
                return LR.Get("Unable to get Datalogic device serial number") + "!!! [" + DateTime.Now.Ticks.ToString() + "]";
            }
        }


        /// <summary>
        /// Remove all white spaces from device UID
        /// </summary>
        private string RemoveWhiteSpaces(string strIn)
        {
            // Trims both ends, then replaces each remaining whitespace character with a hyphen, so
            // " A B " becomes "A-B".
            strIn = strIn.Trim();
            char[] arr = strIn.ToCharArray();
            for(int i=0; i < arr.Length; i++)
            {
                if (char.IsWhiteSpace(arr[i]))
                {
                    arr[i] = '-';
                }
            }

            return new string(arr);
        }


        /// <summary>
        /// Free resources
        /// </summary>
        public override void Dispose()
        {
            // The scanner exists only if the Scanner property was read.
            if (_scanner != null)
            {
                _scanner.Dispose();
            }

            base.Dispose();
        }
    }
}
