/*
 * Finds the device's IP address and checks whether a host lies outside the device's subnets; it
 * also offers a static check against fixed IPv4 ranges. Instance is one lazily created object
 * whose state persists between calls. GetDeviceIpAddress walks the network interfaces, remembers
 * the first address that has a broadcast address, and appends each broadcast address and prefix
 * length to two parallel lists. CheckHostNotInAnySubnet reads those lists by index, so it sees
 * subnets only after GetDeviceIpAddress has run. Errors are swallowed throughout and become null,
 * empty or false results.
 */
using Android.Runtime;
using Alnotor.Compact.Common;
using Alnotor.Device;
using Alnotor.Diagnostics;
using Java.Net;
using System;
using System.Collections.Generic;
using LogType = Alnotor.Log.LogType;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.Utils
{
    public class IpUtilsSingleton
    {
        private static readonly Lazy<IpUtilsSingleton> _instance = new Lazy<IpUtilsSingleton>(() => new IpUtilsSingleton());
        /// <summary>
        /// Set only while still empty, so later calls keep returning the first address found.
        /// </summary>
        public string _deviceIpAddress;
        /// <summary>
        /// Entries at the same index in the two lists describe one interface address: its broadcast
        /// address and its prefix length. Entries are only ever appended.
        /// </summary>
        List<string> _broadcasts = new List<string>();
        List<short> _prefixes = new List<short>();

        IpUtilsSingleton() { }

        public static IpUtilsSingleton Instance => _instance.Value;

        public string LastIp { get; private set; }

        public bool IsHasNoSubnetsConnection { get; private set; }

        public string GetDeviceIpAddress()
        {
            try
            {
                IsHasNoSubnetsConnection = false;
                Java.Util.IEnumeration networkInterfaces = NetworkInterface.NetworkInterfaces;
                while (networkInterfaces.HasMoreElements)
                {
                    NetworkInterface network = networkInterfaces.NextElement() as NetworkInterface;
                    IList<InterfaceAddress> infAddrs = network.InterfaceAddresses;
                    foreach (InterfaceAddress infAddr in infAddrs)
                    {
                        // Loopback and localhost addresses are skipped. An address with no
                        // broadcast address and a /32 prefix marks a connection without a subnet;
                        // addresses with no broadcast address are never recorded.
                        if (!infAddr.Address.IsLoopbackAddress &&
                            infAddr.Address.HostAddress != "localhost" &&
                            infAddr.Address.HostAddress != "127.0.0.1")
                        {
                            if(infAddr.Broadcast == null && infAddr.NetworkPrefixLength == 32)
                            {
                                IsHasNoSubnetsConnection = true;
                            }

                            if (infAddr.Broadcast != null)
                            {
                                if (string.IsNullOrEmpty(_deviceIpAddress))
                                {
                                    _deviceIpAddress = infAddr.Address.HostAddress;
                                }
                                _broadcasts.Add(infAddr.Broadcast.HostAddress);
                                _prefixes.Add(infAddr.NetworkPrefixLength);
                            }
                        }
                    }
                }
            }
            catch
            {
                //Команды произошедшего в try промаха
            }

            // If no interface address with a broadcast address was found, the Android network
            // manager's list is used: its last entry when there are several, otherwise its first.
            // An empty list throws, which is caught, and the method returns null. LastIp changes
            // only when an address is returned.
            if (!string.IsNullOrEmpty(_deviceIpAddress))
            {
                LastIp = _deviceIpAddress;
                return _deviceIpAddress;
            }

            // ниже способ получения адреса через андроид
            try
            {
                using (var anmgr = new AndroidNetworkManager())
                {
                    var ips = anmgr.IPs;
                    string res = string.Empty;
                    if (ips.Count > 1)
                        res = ips[ips.Count - 1];
                    else
                        res = ips[0];
                    if (!string.IsNullOrEmpty(res))
                    {
                        LastIp = res;
                        return res;
                    }
                }
            }
            catch
            {
                //Команды произошедшего в try промаха
            }
            return null;
        }

        /// <summary> Проверяет, что адрес с присоединенным портом или без не принадлежит ни одной из подсетей устройства</summary>
        /// <param name="host">IP адрес с портом или без</param>
        public bool CheckHostNotInAnySubnet(string host)
        {
            // Returns true only when the host resolves to an address that no recorded subnet
            // contains. A null or empty host, a resolution failure or a parse error gives false.
            // With no recorded subnets, any resolvable host gives true.
            bool isSameSubnet = false;

            if(string.IsNullOrEmpty(host) && _broadcasts.Count > 0)
            {
                return false;
            }

            try
            {
                InetAddress foreignAddress = null;
                try
                {
                    var hostAddress = GetAddressFromHost(host);
                    if (!string.IsNullOrEmpty(hostAddress))
                    {
                        var address = InetAddress.GetByName(hostAddress);
                        if (address != null)
                        {
                            foreignAddress = address;
                        }
                    }
                }
                catch(Exception ex)
                {
                    //Команды произошедшего в try промаха
                }

                if (foreignAddress != null)
                {
                    var foreignIp = System.Net.IPAddress.Parse(foreignAddress.HostAddress);
                    var count = _broadcasts.Count;
                    bool isInSubnet = false;
                    for (int i = 0; i < count; i++)
                    {
                        var localIp = _broadcasts[i];
                        var prefix = _prefixes[i];
                        try
                        {
                            // Each range is built from one recorded broadcast address and its
                            // prefix length; an entry that throws is skipped and the remaining
                            // entries are still checked.
                            IPRange subnetsRange = IPRange.CreateRange(System.Net.IPAddress.Parse(localIp), prefix);
                            if (subnetsRange != null)
                            {
                                isInSubnet |= subnetsRange.Contains(foreignIp);
                            }
                        }
                        catch (Exception ex)
                        {
                            //Команды произошедшего в try промаха
                        }
                    }

                    // The result is the negation of the match: true when no subnet contained the
                    // address.
                    isSameSubnet = !isInSubnet;
                }
            }
            catch(Exception ex)
            {
                //Команды произошедшего в try промаха
            }

            return isSameSubnet;
        }

        public static string GetAddressFromHost(string host)
        {
            try
            {
                string addrStr = host;

                if (!addrStr.Contains("//"))
                    addrStr = "http://" + addrStr;

                var uri = new Uri(addrStr);
                return uri.Host;

            }
            catch (Exception ex)
            {
                //Команды произошедшего в try промаха
            }
            return string.Empty;
        }

        /// <summary> Метод, определяет находиться IP адрес в локальной сети </summary> 
        /// <param name="addr">Адрес для проверки</param>
        /// <returns> True, если адрес в локальной сети </returns>
        public static bool IsLocalIPAddress(string addr)
        {
            try
            {
                // Each lower/upper pair is compared one byte at a time, and an address counts only
                // if every byte lies between the matching bytes of the pair. Bytes 192,168,1,5
                // pass against 192,168,0,0 and 192,168,255,255, so the result is true. Bytes
                // 172,40,0,1 fail the 172 pair at the second byte, because 40 exceeds 31.
                var firstByteRanges = new[]
                {
                        System.Net.IPAddress.Parse("10.0.0.0"),
                        System.Net.IPAddress.Parse("100.64.0.0"),
                        System.Net.IPAddress.Parse("172.16.0.0"),
                        System.Net.IPAddress.Parse("192.168.0.0")
                };
                var lastByteRanges = new[]
                {
                        System.Net.IPAddress.Parse("10.255.255.255"),
                        System.Net.IPAddress.Parse("100.124.255.255"),
                        System.Net.IPAddress.Parse("172.31.255.255"),
                        System.Net.IPAddress.Parse("192.168.255.255"),
                };

                if (addr.IndexOf("//") < 0)
                    addr = "http://" + addr; 
                var uri = new Uri(addr);
                // The host is resolved through DNS and every IPv4 result is checked; IPv6 results
                // are ignored.
                var hostAddresses = System.Net.Dns.GetHostAddresses(uri.Host);

                foreach (var ip in hostAddresses)
                {
                    if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {

                        var bytes = ip.GetAddressBytes();
                        for (var i = 0; i < firstByteRanges.Length; i++)
                        {
                            var lowerInRange = true;
                            var upperInRange = true;
                            var lowerBytes = firstByteRanges[i].GetAddressBytes();
                            var upperBytes = lastByteRanges[i].GetAddressBytes();
                            for (var j = 0; j < lowerBytes.Length && lowerInRange && upperInRange; j++)
                            {
                                lowerInRange &= bytes[j] >= lowerBytes[j];
                                upperInRange &= bytes[j] <= upperBytes[j];
                                if (j == lowerBytes.Length - 1 && lowerInRange && upperInRange)
                                    return true;
                            }
                        }
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // A socket error whose message says the host could not be resolved counts as local
                // and returns true; other errors are logged and give false.
                if (ex.Message.Contains("Could not resolve host"))
                {
                    return true;
                }
                Log.Write(ex, LogType.Error);
            }
            catch (Exception ex)
            {
                Log.Write(ex, LogType.Error);
            }
            return false;
        }
    }
}
