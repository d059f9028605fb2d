/*
 * List entry for one exact address. Contains uses IPAddress.Equals, so an IPv4 address and its
 * IPv6-mapped form count as different.
 */
using System;
using System.Net;

namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    public class SingleIpAddressEntry : IpAddressEntry
    {
        private IPAddress filteredIp;

        public SingleIpAddressEntry(String ip)
        {
            if (!IPAddress.TryParse(ip, out filteredIp))
                throw new ArgumentException("Неверный ip:" + ip);
        }
        /// <summary>
        /// Wraps an address that is already parsed, as used when a banned address is added to the
        /// black list.
        /// </summary>
        public SingleIpAddressEntry(IPAddress ip)
        {
            filteredIp = ip;
        }

        public override bool Contains(IPAddress ip)
        {
            return filteredIp.Equals(ip);
        }

        public override string ToString()
        {
            return filteredIp.ToString();
        }
    }
}
