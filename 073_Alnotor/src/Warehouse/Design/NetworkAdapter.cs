/*
 * Reads the local machine's network adapter configurations through WMI and wraps each IP-enabled
 * one as a description and address pair. GetNetworkAdapters queries
 * Win32_NetworkAdapterConfiguration under root\cimv2, builds each object with the WMI constructor,
 * and can drop adapters without an address. GetAdapterIp looks up an address by adapter
 * description.
 */
using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Management;

namespace Alnotor
{
	public class NetworkAdapter
	{
        private static string queryArea = "Win32_NetworkAdapterConfiguration";

		string description;
		public string Description
		{
			get 
            {
                return description;
            }
			set 
            { 
                description = value; 
            }
		}

		string iPAddress;
		public string IPAddress
		{
			get 
            {
                return iPAddress;
            }
			set 
            { 
                iPAddress = value; 
            }
		}

		public NetworkAdapter()
		{
		}

		public NetworkAdapter(string description, string iPAddress)
		{
			this.description = description;
			this.iPAddress = iPAddress;
		}

        public NetworkAdapter(ManagementBaseObject instance)
		{
            // Only the first entry of the WMI IPAddress array is kept, and a null array becomes an
            // empty string, so GetNetworkAdapters can filter on length.
            description = instance.Properties["Description"].Value.ToString().Trim();
            iPAddress = (instance.Properties["IPAddress"].Value != null)
                ? (instance.Properties["IPAddress"].Value as String[])[0]
                : String.Empty;
		}

		public static NetworkAdapter[] GetNetworkAdapters(bool onlyWithIp)
		{
			try
			{
				string machineName = System.Environment.MachineName;
				string ns = "\\\\" + machineName + "\\root\\cimv2";

				ManagementClass mc = new ManagementClass(ns + ":" + queryArea);
                ManagementObjectCollection moc = mc.GetInstances();
				if (moc == null) 
                {
                    return new NetworkAdapter[] { };
                }

                ArrayList result = new ArrayList();
                foreach (ManagementObject mo in moc)
                {
                    // Adapters whose IPEnabled flag is false are skipped regardless of onlyWithIp.
                    bool ipEnabled = (bool) mo.Properties["IPEnabled"].Value;
                    if (ipEnabled)
                    {
                        NetworkAdapter adapter = new NetworkAdapter(mo);
                        // With onlyWithIp false, IP-enabled adapters with an empty address are
                        // still returned.
                        if (!onlyWithIp || ((adapter.IPAddress != null) && (adapter.IPAddress.Length > 0)))
                        {
                            result.Add(adapter);
                        }
                    }
                }

				return result.ToArray(typeof(NetworkAdapter)) as NetworkAdapter[];
			}
			catch (Exception)
			{
				// Any failure, such as a WMI access error, gives the same empty array as finding
				// no adapters.
				return new NetworkAdapter[] { };
			}
		}

		public static string GetAdapterIp(string adapterName)
		{
            NetworkAdapter[] nadapters = GetNetworkAdapters(true);
            foreach (NetworkAdapter nadapter in nadapters)
            {
                // The comparison is exact and case-sensitive, and the first match wins; null means
                // no adapter with an address has that description.
                if (nadapter.Description == adapterName) return nadapter.IPAddress;
            }

            return null;
		}
	}
}
