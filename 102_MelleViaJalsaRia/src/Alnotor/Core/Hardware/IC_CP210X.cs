using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace Alnotor.Core.Hardware
{
    /// <summary>
    /// The Silicon Labs CP210x USB to UART bridges attached to the machine (the JalsaRia readers' USB port).
    /// </summary>
    public static class IC_CP210X
    {
        /// <summary>The COM port names ("COM12") of the attached CP210x bridges, from the Plug and Play devices.</summary>
        public static string[] GetComPortNames()
        {
            using (var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\" And Description Like '%Silicon Labs CP210x USB to UART Bridge%'"))
            using (var collection = searcher.Get())
                return collection.Cast<ManagementObject>().Select(o => Regex.Match(o.GetPropertyValue("Name") as string, @"COM\d{1,3}").Value)
                    .Where(name => name.Length > 0).ToArray();
        }
    }
}
