using System;

namespace Alnotor
{
    /// <summary>
    /// Byte order determining endianness.
    /// </summary>
    public enum Endiness
    {
        /// <summary>
        /// Little endian byte order: the most significant byte is on the right end.
        /// </summary>
        Little = 0, 

        /// <summary>
        /// Big endian byte order: the most significant byte is on the left end.
        /// </summary>
        Big = 1, 

        /// <summary>
        /// Middle-endian or mixed-endian, as in representing floating point numbers.
        /// </summary>
        Middle = 2, 

        /// <summary>
        /// Handwritten byte order.
        /// </summary>
        Handwritten = 3
    }
}
