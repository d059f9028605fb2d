/*
 * Reads one link record from a stream: Id, an unnamed two-byte field, BaseDir, Target, Type,
 * Length, and then Length bytes that hold 16-bit indices. Data splits those bytes into indices,
 * and ToString shows them together with the header fields. Bytes writes every field back in the
 * order the constructor read them, and Size gives the byte count that buffer needs.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alnotor
{
    class CabCELink
    {
        public ushort Id;
        private ushort _unknown;
        public ushort BaseDir;
        public ushort Target;
        public ushort Type;
        public ushort Length;
        private byte[] _bData;

        public int Size
        {
            // Six two-byte header fields make 12 bytes before the payload.
            get { return 12 + Length; }
        }

        public ushort[] Data
        {
            get
            {
                int n = 0;
                List<ushort> res = new List<ushort>();
                // Each pass consumes two bytes, so payload bytes 01 00 05 00 give [1, 5]. Length
                // must be even, because an odd last byte leaves ToUInt16 only one byte and it
                // throws.
                while (n < _bData.Length)
                {
                    ushort ind = BitConverter.ToUInt16(_bData, n);
                    n += 2;
                    res.Add(ind);
                }

                return res.ToArray();
            }
        }

        public override string ToString()
        {
            string strIndices = "";
            foreach (ushort index in Data)
            {
                strIndices += index.ToString() + ", ";
            }
            // Drops the trailing ", " and needs at least one index; with an empty payload the
            // length becomes -2 and Substring throws.
            strIndices = strIndices.Substring(0, strIndices.Length - 2);
            return "Id = " + Id + " | BaseDir = " + BaseDir + " | Target = " + Target + " | Type = " + Type +
                   " | Indices = " + strIndices;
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

                res = BitConverter.GetBytes(_unknown);
                Array.Copy(res, 0, bytes, offset, res.Length);
                offset += res.Length;

                res = BitConverter.GetBytes(BaseDir);
                Array.Copy(res, 0, bytes, offset, res.Length);
                offset += res.Length;

                res = BitConverter.GetBytes(Target);
                Array.Copy(res, 0, bytes, offset, res.Length);
                offset += res.Length;

                res = BitConverter.GetBytes(Type);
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

        public CabCELink(Stream stream)
        {
            BinaryReader breader = new BinaryReader(stream);
            Id = breader.ReadUInt16();
            _unknown = breader.ReadUInt16();
            BaseDir = breader.ReadUInt16();
            Target = breader.ReadUInt16();
            Type = breader.ReadUInt16();
            Length = breader.ReadUInt16();
            // ReadBytes returns fewer bytes at the end of the stream, so _bData can be shorter
            // than Length, and Bytes then leaves the remainder zero.
            _bData = breader.ReadBytes(Length);
        }
    }
}
