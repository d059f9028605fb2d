/*
 * Extension methods that treat IPv4 addresses as 32-bit numbers. Bytes from GetAddressBytes are
 * reversed so that BitConverter on a little-endian machine reads the first octet as the most
 * significant. The static constructor converts fixed range and mask bounds the same way, and the
 * three methods compare or combine addresses against them.
 */
namespace MelleVia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text;

    public static class IPAdress_Extension
    {
        static int loc192_lower, loc192_upper, loc172_lower, loc172_upper, loc10_lower, loc10_upper, subn_upper, subn_lower;
        static IPAdress_Extension()
        {
            byte[] s192 = new byte[] { 192, 168, 0, 0 };
            Array.Reverse(s192);
            loc192_lower = BitConverter.ToInt32(s192, 0);

            byte[] e192 = new byte[] { 192, 168, 248, 0 };
            Array.Reverse(e192);
            loc192_upper = BitConverter.ToInt32(e192, 0);

            byte[] s172 = new byte[] { 172, 16, 0, 0 };
            Array.Reverse(s172);
            loc172_lower = BitConverter.ToInt32(s172, 0);

            byte[] e172 = new byte[] { 172, 31, 0xff, 0xff };
            Array.Reverse(e172);
            loc172_upper = BitConverter.ToInt32(e172, 0);

            byte[] s10 = new byte[] { 10, 0, 0, 0 };
            Array.Reverse(s10);
            loc10_lower = BitConverter.ToInt32(s10, 0);

            byte[] e10 = new byte[] { 10, 0xff, 0xff, 0xff };
            Array.Reverse(e10);
            loc10_upper = BitConverter.ToInt32(e10, 0);

            byte[] u1 = new byte[] { 0xff, 0xff, 0xf0, 0x00 };
            Array.Reverse(u1);
            subn_upper = BitConverter.ToInt32(u1, 0);

            byte[] l1 = new byte[] { 0xff, 0xff, 0x00, 0x00 };
            Array.Reverse(l1);
            subn_lower = BitConverter.ToInt32(l1, 0);
        }


        public static bool IsAdressLocal(this IPAddress ip)
        {
            // Expects a four-byte IPv4 address.
            byte[] adrBytes = ip.GetAddressBytes();
            Array.Reverse(adrBytes);
            Int32 ipv4Int32 = BitConverter.ToInt32(adrBytes, 0);
            if (ipv4Int32 > loc10_lower && ipv4Int32 <= loc10_upper)
                return true;
            if (ipv4Int32 > loc172_lower && ipv4Int32 <= loc172_upper)
                return true;
            if (ipv4Int32 > loc192_lower && ipv4Int32 <= loc192_upper)
                return true;

            return false;
        }

        public static bool IsSubnetLocal(this IPAddress subnetMask)
        {
            byte[] adrBytes = subnetMask.GetAddressBytes();
            Array.Reverse(adrBytes);
            UInt32 uInt32 = BitConverter.ToUInt32(adrBytes, 0);
            if (uInt32 >= unchecked((uint)subn_lower) && uInt32 < unchecked((uint)subn_upper))
                return true;

            return false;
        }

        public static IEnumerable<IPAddress> EnumerateSubnet(this IPAddress a, IPAddress subnetMask)
        {

            byte[] ip = a.GetAddressBytes();
            Array.Reverse(ip);
            UInt32 ipInt = BitConverter.ToUInt32(ip, 0);

            byte[] mask = subnetMask.GetAddressBytes();
            Array.Reverse(mask);
            UInt32 maskInt = BitConverter.ToUInt32(mask, 0);
            if (maskInt < 0xffffF000)
                maskInt = 0xffffF000;

            UInt32 start = ipInt & maskInt;

            UInt32 end = 0xffffffff ^ maskInt;
            // Being an iterator, nothing runs, including reading the address bytes, until the
            // caller starts enumerating.
            while ((++start & end) < end)
            {
                byte[] res = BitConverter.GetBytes(start);
                Array.Reverse(res);
                yield return new IPAddress(res);

            }
        }
    }
}
