/*
 * Holds a registry value record: Id, Hive, a flag for expanding variables, a 32-bit type code and
 * Length, followed by a payload with a null-terminated ASCII name and then a value. The Data
 * getter decodes the payload into at most one name/value pair, chosen by the type code. The setter
 * encodes pairs back, picks the type code from the runtime type of each value and updates Length.
 * Bytes writes the header and payload in the order the stream constructor reads them, and the two
 * static helpers do the null-terminated string conversion that both directions rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Alnotor
{
    public class CabCERegKey
    {
        public UInt16 Id;
        public UInt16 Hive;
        /// <summary>
        /// Stored as a 16-bit number but exposed as a flag: any nonzero value reads as true, and
        /// setting the flag writes 0 or 1.
        /// </summary>
        private UInt16 _nExpandVars;
        public UInt32 Type;
        public UInt16 Length; // Length of data
        private byte[] _bData;

        public bool IsExpandVars
        {
            get {
                return (_nExpandVars > 0);
            }
            set {
                _nExpandVars = 0;
                if (value)
                    _nExpandVars = 1;
            }
        }
        /// <summary>
        /// Four 2-byte fields (Id, Hive, the flag, Length) plus the 4-byte Type and the payload, so
        /// Length 10 gives a Size of 22.
        /// </summary>
        public int Size { get { return 4 * 2 + 4 + Length; } }

        public Dictionary<string, object> Data
        {
            get
            {
                Dictionary<string, object> _data = new Dictionary<string, object>();
                int nIndex = 0;
                // The payload always starts with the value name, and after this call nIndex points
                // just past its terminator.
                string _key = GetNullTerminatedString(_bData, ref nIndex); 
                switch (Type)
                {
                    // Type codes 0 and 2 hold a second null-terminated string after the name.
                    case 0:
                    case 2:
                        {
                            string _value = GetNullTerminatedString(_bData, ref nIndex);
                            _data.Add(_key, _value);
                            break;
                        }
                    // Codes 1 and 3 return every payload byte after the name as a raw array.
                    case 1:
                    case 3:
                        {
                            byte[] _value = new byte[Length - nIndex];
                            Array.Copy(_bData, nIndex, _value, 0, _value.Length);
                            _data.Add(_key, _value);
                            break;
                        }
                    // These codes read a 4-byte unsigned integer right after the name.
                    case 0x10001:
                    case 0x10003:
                        {
                            UInt32 _value = BitConverter.ToUInt32(_bData, nIndex);
                            nIndex = nIndex + 4;
                            _data.Add(_key, _value);
                            break;
                        }
                    // These codes, and any code not listed, leave the dictionary empty, so the
                    // name is not returned either.
                    case 0x00010000:
                        break;
                    case 0x00010002:
                        break;

                }
                return _data;
            }

            set
            {
                int count = 0;
                foreach (KeyValuePair<string, object> item in value)
                {
                    // This first pass only sizes the buffer. Each name costs its length plus a
                    // terminator, an int or uint value costs four bytes, and a string costs its
                    // length plus a terminator. ASCII uses one byte per char, so {"Size": 5} needs
                    // 5 + 4 = 9 bytes.
                    count += item.Key.Length + 1;
                    if (item.Value is int || item.Value is uint)
                        count += 4;
                    else if (item.Value is string)
                        count += ((string)item.Value).Length + 1;
                }

                _bData = new byte[count];
                int index = 0;
                foreach (KeyValuePair<string, object> item in value)
                {
                    byte[] tmpBuffer = GetNullTerminatedBytes(item.Key);
                    Array.Copy(tmpBuffer, 0, _bData, index, tmpBuffer.Length);
                    index = index + tmpBuffer.Length;
                    tmpBuffer = null;
                    // Type is set from each value in turn, so after several entries it matches the
                    // last value that was an int, uint or string.
                    if (item.Value is int)
                    {
                        Type = 0x10001;
                        tmpBuffer = BitConverter.GetBytes((int)item.Value);
                    }
                    else if (item.Value is uint)
                    {
                        Type = 0x10001;
                        tmpBuffer = BitConverter.GetBytes((uint)item.Value);
                    }
                    else if (item.Value is string)
                    {
                        Type = 0;
                        tmpBuffer = GetNullTerminatedBytes((string)item.Value);
                    }
                    // Values of any other type add no bytes, as in the sizing pass, so only their
                    // name is written.
                    if (tmpBuffer != null)
                    {
                        Array.Copy(tmpBuffer, 0, _bData, index, tmpBuffer.Length);
                        index = index + tmpBuffer.Length;
                    }
                }
                Length = (UInt16)count;
            }
        }

        public override string ToString()
        {
            string s = "";
            foreach (KeyValuePair<string, object> item in Data)
            {
                s = s + item.Key + " = " + item.Value.ToString();
            }
            return "Id = " + Id.ToString() + " | Hive = " + Hive.ToString() + " | " + s;
        }

        public Byte[] Bytes
        {
            get
            {
                int nIndex = 0;
                // Offsets are Id at 0, Hive at 2, the flag at 4, Type at 6 to 9, Length at 10 and
                // the payload from 12.
                byte[] bBuffer = new byte[Size];
                byte[] bTmpBuffer;
                bTmpBuffer = BitConverter.GetBytes(Id);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(Hive);
                Array.Copy(bTmpBuffer, 0, bBuffer, nIndex, bTmpBuffer.Length);
                nIndex = nIndex + bTmpBuffer.Length;
                bTmpBuffer = BitConverter.GetBytes(_nExpandVars);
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

        public CabCERegKey(Stream stream)
        {

            BinaryReader br = new BinaryReader(stream);
            Id = br.ReadUInt16();
            Hive = br.ReadUInt16();
            _nExpandVars = br.ReadUInt16();
            Type = br.ReadUInt32();
            Length = br.ReadUInt16();
            _bData = br.ReadBytes(Length);
        }

        public CabCERegKey() {}

        /// <summary>
        /// Scans forward from nIndex to the first zero byte, decodes the bytes before it as ASCII
        /// and moves nIndex past the zero. For the bytes "ab\0cd\0" starting at 0 it returns "ab"
        /// and sets nIndex to 3, ready for the next call.
        /// </summary>
        public static string GetNullTerminatedString(byte[] bBuffer, ref int nIndex)
        {
            int nLength = 0;
            int nNextIndex = nIndex;
            while (bBuffer[nNextIndex] != 0)
            {
                nLength++;
                nNextIndex++;
            }
            string s = Encoding.ASCII.GetString(bBuffer, nIndex, nLength);
            nIndex = nNextIndex + 1;
            return s;
        }

        public static byte[] GetNullTerminatedBytes(string str)
        {
            // The buffer has one byte more than the text, and that byte stays zero from allocation
            // to act as the terminator.
            byte[] buffer = new byte[str.Length + 1];
            byte[] data = Encoding.ASCII.GetBytes(str);
            Array.Copy(data, 0, buffer, 0, data.Length);
            return buffer;
        }
    }


}
