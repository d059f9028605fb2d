/*
 * Converts IP addresses to and from numbers so they can be compared and stepped through. IPv4
 * becomes a uint and IPv6 an unsigned BigInteger, and each conversion reverses the network-order
 * bytes.
 */
namespace Alnotor.Compact.Common;

using System;
using System.Net;
using System.Numerics;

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
        // A zero top byte keeps the value unsigned.
        Array.Resize(ref bytes, bytes.Length + 1);
        return new BigInteger(bytes);
    }

    public static IPAddress ToIPv4Address(this uint value)
    {
        var bytes = BitConverter.GetBytes(value);
        Array.Reverse(bytes);
        return new IPAddress(bytes);
    }

    public static IPAddress ToIPv6Address(this ref BigInteger value)
    {
        // ToByteArray is lowest byte first and may add an extra zero sign byte. Copying at most 16
        // bytes drops that byte, shorter arrays stay zero-padded, and reversing restores network
        // order.
        var raw = value.ToByteArray();
        var bytes = new byte[16];
        Array.Copy(raw, bytes, Math.Min(raw.Length, bytes.Length));
        Array.Reverse(bytes);
        return new IPAddress(bytes);
    }
}
