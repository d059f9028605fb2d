/*
 * Holds the properties of one discovered device and is compared and hashed by Address alone.
 */
using System;
using System.Collections.Generic;

namespace Alnotor
{
    public class WS_Discovery_Device : EventArgs
    {
        public string Address;
        public string Manufacturer;
        public string ManufacturerUrl;
        public string ModelName;
        public string ModelNumber;
        public string ModelUrl;
        public string PresentationUrl;
        public string Category;
        public string FriendlyName;
        public string FirmwareVersion;
        public string SerialNumber;
        public List<String> XAddrs = new List<String>();
        public List<String> Types = new List<String>();

        public List<WS_Discovery_Service> Services = new List<WS_Discovery_Service>();

        /// <summary>
        /// Two devices are equal when their Address strings match, including when both are null;
        /// any other object, or null, falls back to base equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is WS_Discovery_Device)) return base.Equals(obj);
            WS_Discovery_Device ws_device = (WS_Discovery_Device)obj;
            if (Address == ws_device.Address) return true;
            return false;
        }
        public override int GetHashCode()
        {
            // Null and empty addresses both hash to 0, consistent with Equals treating two null or
            // two empty addresses as equal.
            if (string.IsNullOrEmpty(Address)) return 0;
            else return Address.GetHashCode();
        }
    }
}
