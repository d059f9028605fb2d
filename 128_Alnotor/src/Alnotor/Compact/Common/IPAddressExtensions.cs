namespace Alnotor.Compact.Common;

using System;
using System.Net;
using System.Numerics;

/// <summary>
/// GetAddressBytes gives network order, first byte most significant, so each conversion reverses
/// the bytes for the little-endian readers.
/// </summary>
internal static class IPAddressExtensions
{
    public static uint ToUInt32(this IPAddress ipAddress)
    {
        var bytes = ipAddress.GetAddressBytes();
        Array.Reverse(bytes);
        return BitConverter.ToUInt32(bytes, 0);
    }

    public static BigInteger ToBigInteger(this IPAddress ipAddress)
    {
        var bytes = ipAddress.GetAddressBytes();
        Array.Reverse(bytes);
        // BigInteger takes its bytes lowest first, hence the same reversal.
        return new BigInteger(bytes);
    }

    public static IPAddress ToIPv4Address(this uint value)
    {
        var bytes = BitConverter.GetBytes(value);
        // Reversed back to network order before the address is built.
        Array.Reverse(bytes);
        return new IPAddress(bytes);
    }

    public static IPAddress ToIPv6Address(this ref BigInteger value)
    {
        var bytes = value.ToByteArray();
        Array.Reverse(bytes);
        return new IPAddress(bytes);
    }
}
