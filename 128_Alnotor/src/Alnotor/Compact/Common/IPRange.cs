using System.Net;

namespace Alnotor.Compact.Common
{
    /// <summary>
    /// An inclusive range of IP addresses, read by the IPv4/IPv6 range operators.
    /// </summary>
    public class IPRange
    {
        public IPRange(IPAddress begin, IPAddress end)
        {
            Begin = begin;
            End = end;
        }

        public IPAddress Begin { get; private set; }

        public IPAddress End { get; private set; }
    }
}
