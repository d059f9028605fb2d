using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// A remote Bluetooth device (printer, cash register, pinpad) as a device's BluetoothInterface finds it.
    /// Its URL is "bt://name@address@model" (the printer model is optional, read by the printers); the driver's subclass opens the
    /// serial stream. Written from its callers: the printers, cash registers and the printer selection.
    /// </summary>
    public abstract class BluetoothDevice : IDisposable, IStreamDevice
    {
        public enum PrinterModel
        {
            Unknown
        }

        public static readonly Dictionary<PrinterModel, string> modelsDictionary = new Dictionary<PrinterModel, string>
        {
            { PrinterModel.Unknown, "Unknown" }
        };

        private static readonly Regex urlPattern = new Regex(
            "^(bt:|bluetooth:)(//|\\\\)((?<name>[^@]*)@)?(?<address>(:?[0-9a-f]{2})+)(@(?<model>[^/]*))?/?$",
            RegexOptions.IgnoreCase);

        private readonly byte[] address;

        protected BluetoothDevice(string name, byte[] address)
        {
            Name = name;
            this.address = address ?? new byte[0];
        }

        protected BluetoothDevice(string url)
            : this(GetNameFromUrl(url), ParseAddress(GetAddressStringFromUrl(url)))
        {
            printerModel = GetPrinterModelFromUrl(url);
        }

        private string printerModel;

        /// <summary>The device's URL, with the printer model where one is known.</summary>
        public string Url
        {
            get { return "bt://" + Name + "@" + AddressString + (printerModel == null ? "" : "@" + printerModel); }
        }

        /// <summary>
        /// The PIN kept for this device, to pair with when pairing without one failed (072's CipherLab driver). Only 152's CP30
        /// driver keeps one, with SetPin, and that is the one AskPin gave: none, so it stays null.
        /// </summary>
        protected string GetPin()
        {
            return pin;
        }

        /// <summary>The printer model the printer selection found for this device.</summary>
        public virtual void SetPrinterModel(string model)
        {
            printerModel = model;
        }

        /// <summary>The device as the printer selection shows and keeps it.</summary>
        public WirelessDeviceView GetDeviceView()
        {
            return new WirelessDeviceView { Name = Name, Url = Url, Address = AddressString, MajorClass = (uint)GetDeviceMajorClass(), MinorClass = (uint)GetDeviceMinorClass() };
        }

        public string Name { get; protected set; }

        /// <summary>The address as hex bytes, most significant first, e.g. "00:11:22:AA:BB:CC".</summary>
        public string AddressString
        {
            get { return FormatAddress(address, true); }
        }

        /// <summary>The address with its bytes in stored order.</summary>
        public string AddressStringReverse
        {
            get { return FormatAddress(address, false); }
        }

        private Stream activeConnection;

        /// <summary>
        /// The stream of the connection opened by Connect, kept for the printer; while it is open the device is among
        /// BluetoothInterface.connectedDevices.
        /// </summary>
        public Stream ActiveConnection
        {
            get { return activeConnection; }
            set
            {
                activeConnection = value;
                lock (BluetoothInterface.connectedDevices)
                {
                    if (value == null)
                        BluetoothInterface.connectedDevices.Remove(AddressString);
                    else
                        BluetoothInterface.connectedDevices[AddressString] = this;
                }
            }
        }

        public abstract Stream Connect();

        /// <summary>Connects with the pairing PIN the device asks for (a cash register's); a device that asks none
        /// connects as Connect() does.</summary>
        public virtual Stream Connect(string pin)
        {
            return Connect();
        }

        public virtual bool HardwareCheckConnection()
        {
            return true;
        }

        /// <summary>Connects once to see whether the device answers.</summary>
        public bool CanConnect()
        {
            try
            {
                using (Stream stream = Connect())
                    return stream != null;
            }
            catch (Exception ex)
            {
                Log.Write("BluetoothDevice.CanConnect " + Name, ex);
                return false;
            }
        }

        public bool CheckActiveConnection()
        {
            return ActiveConnection != null && HardwareCheckConnection();
        }

        public void CloseActiveConnection()
        {
            if (ActiveConnection != null)
            {
                ActiveConnection.Dispose();
                ActiveConnection = null;
            }
        }

        public virtual int GetDeviceMajorClass()
        {
            return 0;
        }

        public virtual int GetDeviceMinorClass()
        {
            return 0;
        }

        public static bool CouldBeBluetoothUrl(string url)
        {
            return url != null && urlPattern.IsMatch(url);
        }

        public static string GetAddressStringFromUrl(string url)
        {
            Match match = url == null ? Match.Empty : urlPattern.Match(url);
            return match.Success ? match.Groups["address"].Value.Replace(":", "").ToUpperInvariant() : null;
        }

        public static string GetPrinterModelFromUrl(string url)
        {
            Match match = url == null ? Match.Empty : urlPattern.Match(url);
            return match.Success && match.Groups["model"].Success ? match.Groups["model"].Value : null;
        }

        private static string GetNameFromUrl(string url)
        {
            Match match = url == null ? Match.Empty : urlPattern.Match(url);
            return match.Success ? match.Groups["name"].Value : url;
        }

        private static byte[] ParseAddress(string hex)
        {
            if (string.IsNullOrEmpty(hex))
                return new byte[0];
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[data.Length - 1 - i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return data;
        }

        private static string FormatAddress(byte[] data, bool mostSignificantFirst)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (sb.Length > 0)
                    sb.Append(':');
                sb.Append(data[mostSignificantFirst ? data.Length - 1 - i : i].ToString("X2"));
            }
            return sb.ToString();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            CloseActiveConnection();
        }

        private string pin;

        /// <summary>Keeps the PIN the device paired with (152's CP30 driver).</summary>
        protected void SetPin(string pin)
        {
            this.pin = pin;
        }

        /// <summary>The PIN the user gives for a device that has none kept (152's CP30 driver). No part holds a PIN form,
        /// so none is asked and the device pairs without one.</summary>
        protected string AskPin()
        {
            return null;
        }
    }
}
