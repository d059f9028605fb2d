using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Alnotor
{
    /// <summary>
    /// Id of this Windows machine, sent as the device id by ClientAuthenticate: 32 hex digits, the MD5 of the
    /// machine's hardware identifiers (processor ids, main board and BIOS serial numbers from WMI; where WMI does not
    /// answer, as under Mono, the machine id the system keeps in /etc/machine-id), so a renamed machine keeps its id.
    /// </summary>
    public static class WinMachineHardwareId
    {
        public static string Value()
        {
            string identifiers = WmiIdentifiers();
            if (string.IsNullOrEmpty(identifiers) && File.Exists("/etc/machine-id"))
                identifiers = File.ReadAllText("/etc/machine-id").Trim();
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
                return "";
            }
            return string.Join(";", values);
        }

        public static string WinPrefixValue()
        {
            return "WIN-" + Value();
        }
    }
}
