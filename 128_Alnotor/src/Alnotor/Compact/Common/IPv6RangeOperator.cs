/*
 * Works like the IPv4 range collection, but holds its ends as unsigned BigInteger values so full
 * 128-bit addresses compare and step numerically. It is read-only: the mutating ICollection
 * members throw InvalidOperationException.
 */
namespace Alnotor.Compact.Common;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Numerics;

internal class IPv6RangeOperator : IRangeOperator
{
    BigInteger Begin { get; }
    BigInteger End { get; }

    public IPv6RangeOperator(IPRange range)
    {
        Begin = range.Begin.ToBigInteger();
        End = range.End.ToBigInteger();
    }

    public bool Contains(IPAddress ipaddress)
    {
        var value = ipaddress.ToBigInteger();
        return Begin <= value && value <= End;
    }

    public bool Contains(IPRange range)
    {
        var begin = range.Begin.ToBigInteger();
        var end = range.End.ToBigInteger();
        return Begin <= begin && end <= End;
    }

    public IEnumerator<IPAddress> GetEnumerator()
    {
        // BigInteger is unbounded, so stepping past End simply ends the loop and no wrap guard is
        // needed. Each value goes back to an address through ToIPv6Address.
        for (var ipaddress = Begin; ipaddress <= End; ipaddress++)
            yield return ipaddress.ToIPv6Address();
    }

    #region ICollection<IPAddress>

    /// <summary>
    /// Inclusive count. The explicit BigInteger-to-int conversion throws OverflowException when the
    /// range holds more than int.MaxValue addresses, as any /64 does.
    /// </summary>
    int ICollection<IPAddress>.Count => (int)(End - Begin + 1);
    bool ICollection<IPAddress>.IsReadOnly => true;

    void ICollection<IPAddress>.Add(IPAddress item) => throw new InvalidOperationException();
    void ICollection<IPAddress>.Clear() => throw new InvalidOperationException();
    bool ICollection<IPAddress>.Contains(IPAddress item) => Contains(item);
    void ICollection<IPAddress>.CopyTo(IPAddress[] array, int arrayIndex)
    {
        // Count is computed, and may throw, before any element is written.
        if (array.Length - arrayIndex < ((ICollection<IPAddress>)this).Count)
            throw new ArgumentException();
        foreach (var e in this)
            array[arrayIndex++] = e;
    }
    bool ICollection<IPAddress>.Remove(IPAddress item) => throw new InvalidOperationException();

    #endregion

    #region IEnumerable

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    #endregion
}
