/*
 * Turns one decoded-label buffer into event arguments: a code type, the payload bytes and a UTF-8
 * string. The constructor does all the work. Byte 0 gives the type, and the bytes from index 2 on
 * form the payload. Composite buffers and type 15 get extra handling before the text is built. Two
 * static fields control console output and FN1 substitution for every instance.
 */
using System;
using System.Windows.Forms;
using System.Text;


namespace MotoSDL
{
    /// <summary>
    /// Summary description for DecodeData.
    /// </summary>
    public class DecodeData : System.EventArgs
    {
        /// <summary>
        /// When true, the constructor writes buffer lengths to the console; one setting is shared
        /// by all instances.
        /// </summary>
        public static bool writeFlag = false;
        /// <summary>
        /// Byte written in place of each 29 in type-15 payloads; zero turns substitution off.
        /// </summary>
        public static byte FN1SubCharacter = (byte)0; // no FN1 subs
        private int codeType;
        public string text;
        private byte[] data;

        public DecodeData(byte[] dataBuf, int dataLen)
        {
            // A zero or negative length returns early, leaving codeType 0 and both text and data
            // null.
            if (dataLen <= 0)
            {
                if (writeFlag)
                    Console.WriteLine("DecodeData: IGNORED!!! Length=\t{0,2}", dataLen);
                return;
            }

            codeType = dataBuf[0];
            data = new byte[dataLen-2];
            // The payload drops the first two bytes, so RawData is dataLen-2 bytes long.
            Array.Copy(dataBuf, 2, data, 0, dataLen-2);   // skip over label type, aim id
            
            if (writeFlag)
                Console.WriteLine("DecodeData-> Length=\t{0,2}", dataLen);

			// Example: payload [7, 2, 0, 3, 'A', 'B', 'C', 1, 'D'] gives codeType 7, then two
			// segments: skip the 0, read 3 bytes "ABC", read 1 byte "D", so text is "ABCD".
			if (dataBuf[0] == (byte)153) // handle special code ID = 0x99 for composite data
            {
                codeType = data[0];
                int repeats = data[1];

                int pos = 2;
                StringBuilder sb = new StringBuilder(dataLen);
                while (repeats-- > 0 )
                {
                    // Zero bytes before each length byte are skipped as padding.
                    while (data[pos] == 0)
                        ++pos;
                    int length = data[pos++];
                    sb.Append(Encoding.UTF8.GetString(data, pos, length));
                    pos += length;
                }
                
                text = sb.ToString();
            }
            else if (codeType == 15)
            {
                if (FN1SubCharacter != 0)
                {
                    // Substitution works on a clone, so RawData keeps the original bytes.
                    byte[] dataIn = (byte[])data.Clone();
                    for (int i = 0; i < dataIn.Length; i++)
                        if (dataIn[i] == (byte)29)
                        {
                            dataIn[i] = FN1SubCharacter;
                        }
                    text = System.Text.Encoding.UTF8.GetString(dataIn,0,dataIn.Length);
                }
                else
                {
					text = System.Text.Encoding.UTF8.GetString(data,0,data.Length);
                }
            }            
            else
            {
				text = System.Text.Encoding.UTF8.GetString(data,0,data.Length);
            }
        }

        public int CodeType
        {
            get
            {
                return codeType;
            }
        }

        public byte[] RawData
        {
            get
            {
                return data;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
        }
    }
}
