using System;
using MelleVia;

namespace Alnotor.GS1
{
    /// <summary>
    /// Direct mapping of the BNR(<a href="http://en.wikipedia.org/wiki/Binary_Numeral_System">Binary Numeral System</a>) to enum
    /// </summary>
    [Flags]
    public enum AttributeBits : ushort
    {
        /// <summary>
        /// Unassigned.
        /// </summary>
        Unassigned = 0x0000,

        /// <summary>
        /// Hazardous or critical item.
        /// </summary>
        Hazardous = 0x0040,
    }
}
