using System;
using System.Collections.Generic;
using System.Net;

namespace IpRangeTools
{
    internal static class IpRangeExtensions
    {
        private static int firstRangeLow;
        private static int firstRangeHigh;
        private static int secondRangeLow;
        private static int secondRangeHigh;
        private static int thirdRangeLow;
        private static int thirdRangeHigh;
        private static int checkedRangeEnd;
        private static int checkedRangeStart;

        private const uint MinimumSubnetMask = 4294963200u;

        public static bool ValidateAddressOctets(this IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            // Reversing turns network byte order into the value BitConverter reads on a
            // little-endian machine.
            Array.Reverse(bytes);
            int value = BitConverter.ToInt32(bytes, 0);

            // Values are signed here. Each low bound is exclusive and each high bound inclusive.
            if (value > thirdRangeLow && value <= thirdRangeHigh)
                return true;
            if (value > secondRangeLow && value <= secondRangeHigh)
                return true;
            if (value > firstRangeLow && value <= firstRangeHigh)
                return true;

            return false;
        }

        public static bool IsAddressInRange(this IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            Array.Reverse(bytes);
            uint value = BitConverter.ToUInt32(bytes, 0);
            return (long)value >= checkedRangeStart && (long)value < checkedRangeEnd;
        }

        public static IEnumerable<IPAddress> EnumerateAddresses(this IPAddress address, IPAddress subnetMask)
        {
            byte[] addressBytes = address.GetAddressBytes();
            Array.Reverse(addressBytes);
            uint addressValue = BitConverter.ToUInt32(addressBytes, 0);

            byte[] maskBytes = subnetMask.GetAddressBytes();
            Array.Reverse(maskBytes);
            uint maskValue = BitConverter.ToUInt32(maskBytes, 0);

            if (maskValue < MinimumSubnetMask)
                maskValue = MinimumSubnetMask;

            uint current = addressValue & maskValue;
            uint hostMask = uint.MaxValue ^ maskValue;

            for (current++; (current & hostMask) < hostMask; current++)
            {
                byte[] bytes = BitConverter.GetBytes(current);
                Array.Reverse(bytes);
                yield return new IPAddress(bytes);
            }
        }
    }
}
