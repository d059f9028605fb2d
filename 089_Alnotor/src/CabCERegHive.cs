/*
 * Holds a registry hive record: Id, Root, a 16-bit field that is only carried through, and Length,
 * followed by a payload of 16-bit units. An instance is either parsed from a stream or created
 * empty and then filled through the Data setter, which keeps Length in step with the payload.
 * Bytes rebuilds the record in the same order the stream constructor reads it. Equals treats two
 * hives as equal when their Root values and their unit sequences match.
 */
using System;
using System.IO;
using System.Text;

namespace Alnotor
{
    public class CabCERegHive
    {
        public UInt16 Id;
        public UInt16 Root;
        private UInt16 _unknown;
        public UInt16 Length; // Length of data
        private byte[] _bData;
        /// <summary>
        /// Four 2-byte header fields plus the payload, so two units give Length 4 and Size 12.
        /// </summary>
        public int Size { get { return 4 * 2 + Length; } }
        public UInt16[] Data
        {
            get
            {
                // Integer division drops an odd trailing byte.
                int count = _bData.Length / 2;
                UInt16[] data = new UInt16[count];
                for (int i = 0; i < count; i++)
                {
                    data[i] = BitConverter.ToUInt16(_bData, i * 2);
                }
                return data;
            }

            set
            {

                // Each unit takes two bytes, so three units give a 6-byte payload and a Length of
                // 6.
                int count = value.Length * 2;
                _bData = new byte[count];
                int index = 0;
                foreach (UInt16 item in value)
                {
                    byte[] tmpBuffer = BitConverter.GetBytes(item);
                    Array.Copy(tmpBuffer, 0, _bData, index, tmpBuffer.Length);
                    index = index + tmpBuffer.Length;
                }
                // Updating Length here keeps Size and Bytes in line with the new payload.
                Length = (UInt16)_bData.Length;
            }
        }

        public override string ToString()
        {
            string s = "";
            foreach (UInt16 item in Data)
            {
                s = s + item.ToString() + ", ";
            }
            s = s.Substring(0, s.Length - 2);
            return "Id = " + Id.ToString() + " | Root = " + Root.ToString() + " | Indices = " + s;
        }

        public Byte[] Bytes
        {
            get
            {
                int nIndex = 0;
                // Offsets are Id at 0, Root at 2, _unknown at 4, Length at 6 and the payload from
                // 8.
                byte[] bBuffer = new byte[Size];
                byte[] bTmpBuffer;
                bTmpBuffer = BitConverter.GetBytes(Id);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(Root);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(_unknown);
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

        public CabCERegHive(Stream stream)
        {

            BinaryReader br = new BinaryReader(stream);
            Id = br.ReadUInt16();
            Root = br.ReadUInt16();
            _unknown = br.ReadUInt16();
            Length = br.ReadUInt16();
            _bData = br.ReadBytes(Length);
        }

        /// <summary>
        /// This constructor leaves _bData unset, so the Data setter has to run before Data,
        /// ToString or Bytes is used.
        /// </summary>
        public CabCERegHive()
        {
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CabCERegHive))
                return false;
            CabCERegHive rh = (CabCERegHive)obj;
            // Id and _unknown are not compared, so hives from different records with the same Root
            // and the same units compare equal.
            if (Root != rh.Root)
                return false;
            if (Data.Length != rh.Data.Length)
                return false;
            for (int i = 0; i < Data.Length; i++)
            {
                if (Data[i] != rh.Data[i])
                    return false;
            }
            return true;

        }
    }
}
