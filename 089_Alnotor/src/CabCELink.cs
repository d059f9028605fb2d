/*
 * Parses one link record from a stream: six 16-bit header fields followed by Length bytes of
 * payload, read in that order by the constructor. Data reads the payload as 16-bit units, and
 * ToString shows the header together with those units. Bytes rebuilds the record in the same field
 * order, so a parsed record can be written back out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Alnotor
{
    public class CabCELink
    {
        public UInt16 Id;
        /// <summary>
        /// Nothing outside the class reads or changes this field; the constructor reads it and
        /// Bytes writes it back as it was.
        /// </summary>
        private UInt16 _unknown;
        public UInt16 BaseDir;
        public UInt16 Target;
        public UInt16 Type;
        public UInt16 Length; // Length of data
        private byte[] _bData;

        /// <summary>
        /// Six 2-byte header fields plus the payload, so a payload with Length 4 makes a 16-byte
        /// record.
        /// </summary>
        public int Size { get { return 6 * 2 + Length; } }

        public UInt16[] Data
        {
            get
            {
                int nIndex = 0;
                List<UInt16> data = new List<UInt16>();
                // Steps two bytes at a time, so a 6-byte payload yields three units.
                while (nIndex < _bData.Length)
                {
                    UInt16 Unit = BitConverter.ToUInt16(_bData, nIndex);
                    data.Add(Unit);
                    nIndex += 2;
                }
                return data.ToArray();
            }
        }

        public override string ToString()
        {
            string s = "";
            foreach (UInt16 item in Data)
            {
                s = s + item.ToString() + ", ";
            }
            // Drops the trailing ", " left by the loop.
            s = s.Substring(0, s.Length - 2);
            return "Id = " + Id.ToString() + " | BaseDir = " + BaseDir.ToString() + " | Target = " + Target.ToString() + " | Type = " + Type.ToString() + " | Indices = " + s;
        }

        public Byte[] Bytes
        {
            get
            {
                int nIndex = 0;
                // The buffer is sized by Size, so each field lands at a fixed offset: Id at 0,
                // _unknown at 2, BaseDir at 4, Target at 6, Type at 8, Length at 10 and the
                // payload from 12.
                byte[] bBuffer = new byte[Size];
                byte[] bTmpBuffer;
                bTmpBuffer = BitConverter.GetBytes(Id);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(_unknown);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(BaseDir);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(Target);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(Type);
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

        public CabCELink(Stream stream)
        {

            // The reader is not disposed, so the stream stays open and sits just after this
            // record.
            BinaryReader br = new BinaryReader(stream);
            Id = br.ReadUInt16();
            _unknown = br.ReadUInt16();
            BaseDir = br.ReadUInt16();
            Target = br.ReadUInt16();
            Type = br.ReadUInt16();
            Length = br.ReadUInt16();
            // The Length read on the line before sets how many payload bytes are read.
            _bData = br.ReadBytes(Length);
        }

    }


}
