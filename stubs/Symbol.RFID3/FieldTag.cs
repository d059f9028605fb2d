// The tags in a Symbol.RFID3 stand-in reader's field, shared by the FX readers' SDK stand-in (stubs/Symbol.RFID3) and
// the Windows CE EMDK's (stubs/Symbol.RFID3.CE): a tag's four memory banks (numbered as in EPC Gen2, the EPC bank with
// its CRC and PC words before the EPC), its match against a pattern at a bit offset, a write into a bank.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Symbol.RFID3
{
    /// <summary>A tag in the stand-in reader's field: its four memory banks and the antenna that sees it.</summary>
    public class FieldTag
    {
        public readonly byte[][] Banks = new byte[4][];
        public ushort Antenna = 1;
        internal ushort SeenCount;

        public FieldTag(string epcHex, string tidHex, string userHex = "")
        {
            byte[] epc = Hex.Bytes(epcHex);
            int pc = (epc.Length / 2) << 11;
            Banks[0] = new byte[8];
            Banks[1] = new byte[] { 0, 0, (byte)(pc >> 8), (byte)pc }.Concat(epc).ToArray();
            Banks[2] = Hex.Bytes(tidHex);
            Banks[3] = Hex.Bytes(userHex);
        }

        public ushort Pc { get { return (ushort)((Banks[1][2] << 8) | Banks[1][3]); } }

        public byte[] Epc { get { return Banks[1].Skip(4).Take((Pc >> 11) * 2).ToArray(); } }

        internal bool Matches(MEMORY_BANK bank, uint bitOffset, byte[] pattern, uint bitCount)
        {
            byte[] memory = Banks[(int)bank];
            for (uint bit = 0; bit < bitCount && pattern != null; bit++)
            {
                uint at = bitOffset + bit;
                if (at / 8 >= memory.Length || bit / 8 >= pattern.Length)
                    return false;
                if (((memory[at / 8] >> (7 - (int)(at % 8))) & 1) != ((pattern[bit / 8] >> (7 - (int)(bit % 8))) & 1))
                    return false;
            }
            return true;
        }

        /// <summary>Writes data (length bytes of it) into a bank (numbered as in EPC Gen2) from a byte offset.</summary>
        internal void Write(int bank, uint byteOffset, byte[] data, uint length)
        {
            byte[] memory = Banks[bank];
            int start = (int)byteOffset;
            int count = (int)Math.Min(length, (uint)data.Length);
            if (start + count > memory.Length)
                Array.Resize(ref memory, start + count);
            Array.Copy(data, 0, memory, start, count);
            Banks[bank] = memory;
        }
    }

    internal static class Hex
    {
        public static byte[] Bytes(string hex)
        {
            hex = (hex ?? "").Replace(" ", "");
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        public static string Text(IEnumerable<byte> bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
