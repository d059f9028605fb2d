/*
 * Reads one record of a two-byte Id, a two-byte Length and Length payload bytes from a stream, and
 * shows the payload as 16-bit indices. Bytes writes the same fields back in the same order, with
 * Size giving the total byte count.
 */
using System;
using System.IO;

namespace Alnotor
{
    class CabCEDirectory
    {
        public ushort Id;
        public ushort Length;
        private byte[] _bData;

        public int Size
        {
            // Four header bytes (Id and Length) come before the payload, so a Length of 6 gives a
            // Size of 10.
            get { return 4 + Length; }
        }

        public ushort[] Data
        {
            get
            {
                // Integer division drops an odd trailing byte, so 5 payload bytes yield two
                // indices.
                ushort[] result = new ushort[_bData.Length/2];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = BitConverter.ToUInt16(_bData, i*2);
                }
                return result;
            }
        }

        public override string ToString()
        {
            string strIndices = "";
            foreach (ushort index in Data)
            {
                strIndices += index.ToString() + ", ";
            }
            // Removes the last ", " and so needs at least one index; an empty payload gives
            // Substring a length of -2, and it throws.
            strIndices = strIndices.Substring(0, strIndices.Length - 2);
            return "Indices = " + strIndices;
        }

        public byte[] Bytes
        {
            get
            {
                int offset = 0;
                byte[] bytes = new byte[Size];
                byte[] res = BitConverter.GetBytes(Id);
                Array.Copy(res, 0, bytes, offset, res.Length);
                offset += res.Length;

                res = BitConverter.GetBytes(Length);
                Array.Copy(res, 0, bytes, offset, res.Length);
                offset += res.Length;

                Array.Copy(_bData, 0, bytes, offset, _bData.Length);
                offset += _bData.Length;

                return bytes;
            }
        }

        public CabCEDirectory(Stream stream)
        {
            BinaryReader breader = new BinaryReader(stream);
            Id = breader.ReadUInt16();
            Length = breader.ReadUInt16();
            _bData = breader.ReadBytes(Length);
        }
    }
}
