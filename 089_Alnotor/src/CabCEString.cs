/*
 * Holds a length-prefixed ASCII string record: Id and Length, then Length bytes of text padded
 * with zero bytes. The stream constructor and Bytes use the same layout. The Data setter pads the
 * text, and the Data getter trims that zero padding off again.
 */
using System;
using System.IO;
using System.Text;

namespace Alnotor
{
    public class CabCEString
    {
        public UInt16 Id;
        public UInt16 Length; // Length of data
        private byte[] _bData;

        /// <summary>
        /// Two 2-byte fields plus the text bytes.
        /// </summary>
        public int Size { get { return 2 * 2 + Length; } }

        public string Data
        {
            get {
                // Trim removes zero padding from both ends.
                return Encoding.ASCII.GetString(_bData).Trim(char.MinValue);
            }

            set
            {
                byte[] bData = Encoding.ASCII.GetBytes(value);
                // Pads the text so that the text plus one terminating zero is a multiple of 4. For
                // example "abc" gives Length 4, while "abcd" grows to 7 bytes and gives Length 8.
                int remain = (bData.Length + 1) % 4;
                if (remain > 0)
                {
                    byte[] d = new byte[bData.Length + 4 - remain];
                    Array.Copy(bData, d, bData.Length);
                    bData = d;
                }
                Length = (UInt16)(bData.Length + 1);
                _bData = new byte[Length];
                Array.Copy(bData, _bData, bData.Length);
            }

        }

        public override string ToString()
        {
            return "Id = " + Id.ToString() + " | " + Data;
        }

        public Byte[] Bytes
        {
            get
            {
                int nIndex = 0;
                byte[] bBuffer = new byte[Size];
                byte[] bTmpBuffer;
                bTmpBuffer = BitConverter.GetBytes(Id);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(Length);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                Array.Copy(_bData, 0, bBuffer, nIndex, _bData.Length);
                nIndex = nIndex + _bData.Length;
                return bBuffer;
            }
        }

        public CabCEString(Stream stream)
        {
            BinaryReader br = new BinaryReader(stream);
            Id = br.ReadUInt16();
            Length = br.ReadUInt16();
            _bData = br.ReadBytes(Length);
        }

        /// <summary>
        /// This constructor leaves _bData unset, so Data must be assigned before Data, ToString or
        /// Bytes is read.
        /// </summary>
        public CabCEString() { }
    }
}
