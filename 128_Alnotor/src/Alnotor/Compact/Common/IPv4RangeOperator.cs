/*
 * Presents an IPv4 range as a read-only collection of addresses. Its ends are held as uint, so a
 * membership test is two comparisons and enumeration is an increment. The mutating ICollection
 * members throw InvalidOperationException.
 */
namespace Alnotor.Compact.Common;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

internal class IPv4RangeOperator : IRangeOperator
{
    uint Begin { get; }
    uint End { get; }

    public IPv4RangeOperator(IPRange range)
    {
        Begin = range.Begin.ToUInt32();
        End = range.End.ToUInt32();
    }

    public bool Contains(IPAddress ipaddress)
    {
        var value = ipaddress.ToUInt32();
        return Begin <= value && value <= End;
    }

    public bool Contains(IPRange range)
    {
        var begin = range.Begin.ToUInt32();
        var end = range.End.ToUInt32();
        return Begin <= begin && end <= End;
    }

    public IEnumerator<IPAddress> GetEnumerator()
    {
        var adr = Begin;
        while (adr <= End)
        {
            yield return adr.ToIPv4Address();
            if (adr == End) break;
            adr++;
        }
    }

    #region ICollection<IPAddress>

    int ICollection<IPAddress>.Count => (int)(End - Begin) + 1;
    bool ICollection<IPAddress>.IsReadOnly => true;

    void ICollection<IPAddress>.Add(IPAddress item) => throw new InvalidOperationException();
    void ICollection<IPAddress>.Clear() => throw new InvalidOperationException();
    bool ICollection<IPAddress>.Contains(IPAddress item) => Contains(item);
    void ICollection<IPAddress>.CopyTo(IPAddress[] array, int arrayIndex)
    {
        // Throws before writing anything if fewer than Count slots remain after arrayIndex.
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
