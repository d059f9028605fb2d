/*
 * List entry written as address/bits. It matches every address that shares the leading bits of the
 * given network address.
 */
using System;
using System.Linq;
using System.Net;

namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    public class MaskAddressEntry : IpAddressEntry
    {
        private IPAddress filteredIp;
        private Int32 netmaskBitCount;

        public MaskAddressEntry(string ip)
        {

            String[] maskParts = ip.Split('/');
            if (maskParts.Length != 2)
            {
                throw new FormatException("Mask was not in the correct format:\nExpected: a.b.c.d/n\nActual:" + ip);
            }

            if (!IPAddress.TryParse(maskParts[0], out filteredIp))
                throw new ArgumentException("Неверный ip:" + ip);

            if (!Int32.TryParse(maskParts[1], out netmaskBitCount))
                throw new FormatException("Unable to parse netmask bit count from " + ip);
            if (0 > netmaskBitCount || netmaskBitCount > 32)
                throw new ArgumentOutOfRangeException("Netmask bit count value of " + netmaskBitCount
                        + " is invalid, must be in range 0-32");
        }

        public override bool Contains(IPAddress ip)
        {
            Int32 ai = BitConverter.ToInt32(ip.GetAddressBytes(), 0);
            Int32 bi = BitConverter.ToInt32(filteredIp.GetAddressBytes(), 0);
            Int32 mask = System.Net.IPAddress.HostToNetworkOrder(-1 << (32 - netmaskBitCount));

            return ((ai & mask) == (bi & mask));
        }

        public override string ToString()
        {
            return filteredIp.ToString() + "/" + netmaskBitCount.ToString();
        }

    }
}
