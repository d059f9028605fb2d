using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace Alnotor
{
    /// <summary>
    /// Id of this Windows machine, sent as the device id by ClientAuthenticate: 32 hex digits, the MD5 of the
    /// machine's hardware identifiers (processor ids, main board and BIOS serial numbers from WMI; where WMI does not
    /// answer, as under Mono, the physical network adapters' addresses), so a renamed machine keeps its id.
    /// </summary>
    public static class WinMachineHardwareId
    {
        public static string Value()
        {
            string identifiers = WmiIdentifiers();
            if (string.IsNullOrEmpty(identifiers))
                identifiers = string.Join(";", NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet || n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .Where(a => a.Length > 0 && a.Trim('0').Length > 0)
                    .OrderBy(a => a, StringComparer.Ordinal));
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(identifiers))).Replace("-", "");
        }

        private static string WmiIdentifiers()
        {
            var values = new List<string>();
            try
            {
                foreach (string query in new[] { "SELECT ProcessorId FROM Win32_Processor", "SELECT SerialNumber FROM Win32_BaseBoard", "SELECT SerialNumber FROM Win32_BIOS" })
                    using (var searcher = new ManagementObjectSearcher(query))
                        foreach (ManagementBaseObject o in searcher.Get())
                            foreach (PropertyData property in o.Properties)
                                if (property.Value != null)
                                    values.Add(property.Value.ToString().Trim());
            }
            catch (Exception)
            {
                return null;
            }
            return string.Join(";", values);
        }

        public static string WinPrefixValue()
        {
            return "WIN-" + Value();
        }
    }
}
