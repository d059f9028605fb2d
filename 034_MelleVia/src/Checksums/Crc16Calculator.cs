/*
 * Computes a 16-bit CRC over a byte array passed as object. The two entry points take their range
 * from the array length and go through ComputeChecksum to a bitwise loop that starts at 0xFFFF,
 * uses polynomial 0x1021 high bit first, and inverts the result.
 */
using System;
using System.Runtime.CompilerServices;

namespace Checksums
{
    internal static class Crc16Calculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt16 Crc16(object data)
        {
            return ComputeChecksum(data, 0, ((Array) data).Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt16 Crc16FromOffset(object data, int offset)
        {
            // If offset is past the length, count is negative and no bytes are read.
            return ComputeChecksum(data, offset, ((Array) data).Length - offset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt16 ComputeCrc16(object data, int offset, int count)
        {
            Int32 end;
            UInt16 crc, poly = 0x1021;
            Int32 pos;
            Int32 bit;
            Boolean high;

            end = offset + count;
            for (crc = 0xFFFF, pos = offset; pos < end; pos++)
            {
                // Each byte is XORed into the high half of crc before its eight shift steps.
                for (crc ^= (UInt16) (((byte[]) data)[pos] << 8), bit = 0; bit < 8; bit++)
                {
                    high = 0 != (crc & 0x8000);
                    crc <<= 1;
                    if (high) crc ^= poly;
                }
            }
            // An empty range gives 0xFFFF ^ 0xFFFF = 0.
            return (UInt16) (crc ^ 0xFFFF);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UInt16 ComputeChecksum(object data, int offset, int count)
        {
            return ComputeCrc16(data, offset, count);
        }
    }
}
