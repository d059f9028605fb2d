/*
 * Reads one name record from a stream: Id, DirId, an unnamed two-byte field, four-byte Flags,
 * two-byte Length and then Length bytes of ASCII text. Data decodes or replaces that text, and
 * ToString prints it with the numeric fields. Bytes writes all fields back in the order they were
 * read, keeping the unnamed field unchanged.
 */
using System;
using System.IO;
using System.Text;

namespace Alnotor
{
    class CabCEFile
    {
        public ushort Id;
        public ushort DirId;
        private ushort _unknown;
        public uint Flags;
        public ushort Length;
        private byte[] _bData;

        public int Size
        {
            // The fixed header is 2+2+2+4+2 = 12 bytes, so a 4-byte name gives a Size of 16.
            get { return 12 + Length; }
        }

        public string Data
        {
            // Trim removes NUL padding at both ends, so the stored terminator does not show in the
            // result.
            get { return Encoding.ASCII.GetString(_bData).Trim('\0'); }
            set
            {
                byte[] string_data = Encoding.ASCII.GetBytes(value);
                // One byte is added for a NUL terminator: "abc" gives Length 4 and bytes a, b, c,
                // 0, since the new array starts zeroed. The encoded text plus its terminator must
                // fit in a ushort.
                Length = (ushort) (string_data.Length + 1);
                _bData = new byte[Length];
                Array.Copy(string_data, _bData, string_data.Length);
            }
        }

        public override string ToString()
        {
            string r = "Id = " + Id + " | DirId = " + DirId + " | Flags = " + Flags + " | Name = " + Data;
            return r;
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

                res = BitConverter.GetBytes(DirId);
                Array.Copy(res, 0, bytes, offset, res.Length);
                offset += res.Length;

                res = BitConverter.GetBytes(_unknown);
                Array.Copy(res, 0, bytes, offset, res.Length);
                offset += res.Length;

                res = BitConverter.GetBytes(Flags);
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

        public CabCEFile(Stream stream)
        {
            BinaryReader breader = new BinaryReader(stream);
            Id = breader.ReadUInt16();
            DirId = breader.ReadUInt16();
            _unknown = breader.ReadUInt16();
            Flags = breader.ReadUInt32();
            Length = breader.ReadUInt16();
            // The reader is left undisposed, so the stream stays open and positioned just after
            // this record for the next read.
            _bData = breader.ReadBytes(Length);
        }
    }
}
