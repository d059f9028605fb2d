using System;
using System.Net;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Provides method returns information about if a specified IPv4 address is a private address.
    /// </summary>

    public class IPv4Info
    {
        /// <summary>
        /// Convert IPv4 string to uint32 IPv4 value
        /// </summary>
        /// <param name="ipString"></param>
        /// <returns></returns>
        private static uint GetIpNum(string ipString)
        {
            // Throws FormatException on text that is not an address and ArgumentNullException on
            // null.
            IPAddress ipAddress = IPAddress.Parse(ipString);
            // Assumes four bytes; an IPv6 address yields sixteen, and only its first four are
            // read.
            Byte[] bytes = ipAddress.GetAddressBytes();
            uint ipNum = Convert.ToUInt32(bytes[0]) << 24;
            ipNum += Convert.ToUInt32(bytes[1]) << 16;
            ipNum += Convert.ToUInt32(bytes[2]) << 8;
            ipNum += Convert.ToUInt32(bytes[3]);
            return ipNum;
        }

        private class IPv4Range
        {
            public uint RangeStart;
            public uint RangeEnd;
        }

        /// <summary>
        /// Each range is inclusive at both ends and built once when the class is first used.
        /// </summary>
        private static IPv4Range Rng127 = new IPv4Range() { RangeStart = GetIpNum("127.0.0.0"), RangeEnd = GetIpNum("127.255.255.255") };
        private static IPv4Info.IPv4Range Rng192 = new IPv4Info.IPv4Range() { RangeStart = GetIpNum("192.168.0.0"), RangeEnd = GetIpNum("192.168.255.255") };
        private static IPv4Info.IPv4Range Rng172 = new IPv4Info.IPv4Range() { RangeStart = GetIpNum("172.16.0.0"), RangeEnd = GetIpNum("172.31.255.255") };
        private static IPv4Info.IPv4Range Rng10 = new IPv4Info.IPv4Range() { RangeStart = GetIpNum("10.0.0.0"), RangeEnd = GetIpNum("10.255.255.255") };

        /// <summary>
        /// Determine whether the given IP is in 127.255.255.255 range or not
        /// </summary>
        /// <param name="ipString"></param>
        /// <returns></returns>
        private static bool isIn127(string ipString)
        {
            uint ipNum = GetIpNum(ipString);
            return isIn127(ipNum);
        }

        /// <summary>
        /// Determine whether the given IP is in 127.255.255.255 range or not
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private static bool isIn127(uint x)
        {
            if (x >= Rng127.RangeStart && x <= Rng127.RangeEnd)
                return true;
            return false;
        }

        /// <summary>
        /// Determine whether the given IP is in 192.168.255.255 range or not
        /// </summary>
        /// <param name="ipString"></param>
        /// <returns></returns>
        private static bool isIn192(string ipString)
        {
            uint ipNum = GetIpNum(ipString);
            return isIn192(ipNum);
        }

        /// <summary>
        /// Determine whether the given IP is in 192.168.255.255 range or not
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private static bool isIn192(uint x)
        {
            if (x >= Rng192.RangeStart && x <= Rng192.RangeEnd)
                return true;
            return false;
        }

        /// <summary>
        /// Determine whether the given IP is in 172.31.255.255 range or not
        /// </summary>
        /// <param name="ipString"></param>
        /// <returns></returns>
        private static bool isIn172(string ipString)
        {
            uint ipNum = GetIpNum(ipString);
            return isIn172(ipNum);
        }

        /// <summary>
        /// Determine whether the given IP is in 172.31.255.255 range or not
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private static bool isIn172(uint x)
        {
            if (x >= Rng172.RangeStart && x <= Rng172.RangeEnd)
                return true;
            return false;
        }

        /// <summary>
        /// Determine whether the given IP is in 10.255.255.255 range or not
        /// </summary>
        /// <param name="ipString"></param>
        /// <returns></returns>
        private static bool isIn10(string ipString)
        {
            uint ipNum = GetIpNum(ipString);
            return isIn10(ipNum);
        }

        /// <summary>
        /// Determine whether the given IP is in 10.255.255.255 range or not
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private static bool isIn10(uint x)
        {
            if (x >= Rng10.RangeStart && x <= Rng10.RangeEnd)
                return true;
            return false;
        }

        /// <summary>
        /// Determine whether the given IP is in private network range or not
        /// </summary>
        /// <param name="ip">IPv4 number</param>
        /// <returns></returns>
        private static bool IsPrivateIp(uint ip)
        {
            // Loopback counts as private here alongside the three private blocks; order does not
            // matter because the ranges never overlap.
            return isIn127(ip) || isIn192(ip) || isIn172(ip) || isIn10(ip);
        }

        /// <summary>
        /// Determine whether the given IP is in private network range or not
        /// </summary>
        /// <param name="ipString">IPv4 string</param>
        /// <returns></returns>
        public static bool IsPrivateIp(string ipString)
        {
            // Unlike IsIpAddress, this lets parse errors propagate to the caller.
            uint ipNum = GetIpNum(ipString);
            return IsPrivateIp(ipNum);
        }

        /// <summary>
        /// Check whether the passed string formated as IPv4 address
        /// </summary>
        /// <param name="ipString"></param>
        /// <returns></returns>
        public static bool IsIpAddress(string ipString)
        {
            // Any exception from parsing, including a null argument, is reported as false rather
            // than thrown.
            try
            {
                IPAddress addr = IPAddress.Parse(ipString);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Determine whether the host name is a private network address or not
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns></returns>
        public static bool IsPrivateHostName(string hostName)
        {
            try
            {
                // A name resolving to several addresses counts as private if any single one is
                // private, even when others are public.
                IPHostEntry addresses = Dns.GetHostEntry(hostName);
                foreach (IPAddress a in addresses.AddressList)
                {
                    if (IsPrivateIp(a.ToString()))
                        return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Determine whether the url is a private network address or not
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool IsPrivateUrl(string url)
        {
            try
            {
                Uri u = new Uri(url);
                string host = u.Host;
                // Literal addresses skip DNS; only names trigger a lookup, which can block while
                // resolving.
                if (!IsIpAddress(host))
                    return IsPrivateHostName(host);
                else
                    return IsPrivateIp(host);
            }
            catch { }
            return false;
        }
    }
}
