/*
 * List entry written as begin-end. It matches every address of the same family that lies between
 * the two bounds, inclusive, compared byte by byte.
 */
using System;
using System.Net;
using System.Net.Sockets;


namespace Alnotor.Warehouse.DataService.Authorization.IPFilter
{
    public class RangeIpAddressEntry : IpAddressEntry
    {
        private IPAddress filteredBegin;
        private IPAddress filteredEnd;

        /// <summary>
        /// The bounds are kept as raw bytes so Contains can compare them directly without reading
        /// the addresses again.
        /// </summary>
        private readonly AddressFamily addressFamily;
        private readonly byte[] lowerBytes;
        private readonly byte[] upperBytes;

        public RangeIpAddressEntry(String ip)
        {
            String[] rangeParts = ip.Split('-');
            if (rangeParts.Length != 2)
                throw new ArgumentException("Неверный диапазон ip:" + ip);

            if (!IPAddress.TryParse(rangeParts[0], out filteredBegin))
                throw new ArgumentException("Неверный ip:" + rangeParts[0]);
            if (!IPAddress.TryParse(rangeParts[1], out filteredEnd))
                throw new ArgumentException("Неверный ip:" + rangeParts[1]);

            if (filteredBegin.AddressFamily != filteredEnd.AddressFamily)
                throw new ArgumentException("Неверный диапазон ip:" + ip);

            addressFamily = filteredBegin.AddressFamily;
            lowerBytes = filteredBegin.GetAddressBytes();
            upperBytes = filteredEnd.GetAddressBytes();
        }

        public RangeIpAddressEntry(IPAddress begin, IPAddress end)
        {
            filteredBegin = begin;
            filteredEnd = end;

            addressFamily = filteredBegin.AddressFamily;
            lowerBytes = filteredBegin.GetAddressBytes();
            upperBytes = filteredEnd.GetAddressBytes();
        }

        public override bool Contains(IPAddress ip)
        {
            // An address of another family never matches, which also keeps the byte arrays the
            // same length.
            if (ip.AddressFamily != addressFamily)
                return false;

            Byte[] address = ip.GetAddressBytes();
            Boolean lowerBoundary = true, upperBoundary = true;

            for (Int32 i = 0; i < lowerBytes.Length && (lowerBoundary || upperBoundary); i++)
            {
                if ((lowerBoundary && address[i] < lowerBytes[i]) ||
                    (upperBoundary && address[i] > upperBytes[i]))
                {
                    return false;
                }

                lowerBoundary &= (address[i] == lowerBytes[i]);
                upperBoundary &= (address[i] == upperBytes[i]);
            }
            return true;
        }

        public override string ToString()
        {
            return filteredBegin.ToString() + "-" + filteredEnd.ToString();
        }
    }
}
