using System.Collections.Generic;
using System.Management;

namespace Alnotor.Core.Helpers
{
    /// <summary>
    /// The serial-port devices of this machine from WMI: each one's Plug and Play device id (which tells the Dorvator
    /// R1/R3 and UR4 readers apart) and its port name. Written from its caller, the Dorvator readers' local lookup.
    /// </summary>
    public static class WMIDeviceLocator
    {
        public class DeviceInfo
        {
            public string DeviceID;
            public string ComName;
        }

        public static List<DeviceInfo> GetUSBDevices()
        {
            var result = new List<DeviceInfo>();
            using (var searcher = new ManagementObjectSearcher("SELECT DeviceID, Name FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'"))
            {
                foreach (ManagementBaseObject device in searcher.Get())
                {
                    string name = (string)device["Name"];
                    int at = name.LastIndexOf("(COM");
                    result.Add(new DeviceInfo { DeviceID = (string)device["DeviceID"], ComName = name.Substring(at + 1).TrimEnd(')') });
                }
            }
            return result;
        }
    }
}
