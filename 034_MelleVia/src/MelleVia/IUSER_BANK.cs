/*
 * Gives COM clients a tag's user memory bank as a collection of data elements and a byte encoding
 * through Encode, and exposes GetHashCode under the fixed DispId 102.
 */
using System;
using System.Runtime.InteropServices;
using MelleVia.ISO;

namespace MelleVia
{
    [Guid("AF1225FF-CB6E-4a07-B897-2AFB5BCE7C4C")]
    [ComVisible(true)]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUSER_BANK
    {
        [DispId(100)]
        DataElementCollection DataElements
        {
            get;
        }

        [DispId(101)]
        byte[] Encode();

        [DispId(102)]
        int GetHashCode();
    }
}
