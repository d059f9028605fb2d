/*
 * Flag set of 16-bit attribute bits; Hazardous is the only nonzero flag.
 */
using System;

namespace Alnotor.GS1
{
    [Flags]
    public enum AttributeBits : ushort
    {
        ///<summary>00000</summary>
        Unassigned = 0x0000,
        ///<summary>00001</summary>
        Hazardous = 0x0040,
    }
}
