using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Alnotor.Network;
using Alnotor.Warehouse.Design;

namespace Alnotor.Communication
{
    public class ByteMessage : IByteMessage
    {
        #region IMessage Members
        public MessageCommand Command { get; set; }
        public Guid Id { get; set; }
        public uint Flags { get; set; }
        public object[] Params { get; set; }
        #endregion

        public static IByteMessage Create(MessageCommand msgCmd, Guid msgId, object[] objParams)
        {
            IByteMessage msg = new ByteMessage();
            msg.Command = msgCmd;
            msg.Id = msgId;
            msg.Params = objParams;
            return msg;
        }

        public static IByteMessage Create(MessageCommand msgCmd, object[] objParams)
        {
            IByteMessage msg = new ByteMessage();
            msg.Command = msgCmd;
            msg.Id = Guid.NewGuid();
            msg.Params = objParams;
            return msg;
        }

        public static IByteMessage Create(MessageCommand msgCmd, byte[] bParams, int nIndex, int nLength)
        {
            IByteMessage msg = new ByteMessage();
            msg.Command = msgCmd;
            msg.Id = Guid.NewGuid();

            string strText = Encoding.Unicode.GetString(bParams, nIndex, nLength);
            int nStart = 0;
            List<object> arrList = new List<object>();

            int nEnd = strText.IndexOf('\0');
            while (nEnd != -1)
            {
                string strValue = strText.Substring(nStart, nEnd - nStart);
                object objValue = DataUtil.LoadObjectFromString(strValue);
                arrList.Add(objValue);

                nStart = nEnd + 1;
                nEnd = strText.IndexOf('\0', nStart);
            }

            msg.Params = arrList.ToArray();
            return msg;
        }

        /// <summary>
        /// Create message from byte array
        /// </summary>
        public static IByteMessage Create(byte[] bBuffer)
        {
            try
            {
                int nIndex = 0;
                IByteMessage msg = new ByteMessage();
                msg.Command = (MessageCommand)BitConverter.ToInt32(bBuffer, nIndex); nIndex += 4;
                var bId = new byte[16];
                Array.Copy(bBuffer, nIndex, bId, 0, bId.Length); nIndex += bId.Length;
                msg.Id = new Guid(bId);
                msg.Flags = BitConverter.ToUInt32(bBuffer, nIndex); nIndex += 4;

                int nParamsLength = BitConverter.ToInt32(bBuffer, nIndex); nIndex += 4;
                if (nParamsLength < 0 || nParamsLength > bBuffer.Length - nIndex)
                {
                    throw new FormatException("Invalid parameters length " + nParamsLength);
                }
                List<object> arrList = new List<object>();

                int nMaxIndex = nIndex + nParamsLength;
                while (nIndex < nMaxIndex)
                {
                    int nSingleParamLength = BitConverter.ToInt32(bBuffer, nIndex); nIndex += 4;
                    if (nSingleParamLength < 0 || nSingleParamLength > nMaxIndex - nIndex)
                    {
                        throw new FormatException("Invalid parameter length " + nSingleParamLength);
                    }
                    var bSingleParamBuffer = new byte[nSingleParamLength];
                    Array.Copy(bBuffer, nIndex, bSingleParamBuffer, 0, bSingleParamBuffer.Length); nIndex += nSingleParamLength;

                    string strValue = Encoding.Unicode.GetString(bSingleParamBuffer, 0, bSingleParamBuffer.Length);

                    object objParam;
                    try
                    {
                        objParam = DataUtil.LoadObjectFromString(strValue);
                    }
                    catch (SerializationException ex)
                    {
                        objParam = ex.Message;
                    }

                    arrList.Add(objParam);
                }

                msg.Params = arrList.ToArray();
                return msg;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return null;
            }
        }

        /// <summary>
        /// Save message to byte array
        /// </summary>
        public byte[] SaveToBytesArray()
        {
            var arrList = new List<byte>();
            arrList.AddRange(BitConverter.GetBytes((uint)Command));

            arrList.AddRange(Id.ToByteArray());
            arrList.AddRange(BitConverter.GetBytes(Flags));

            var arrListParams = new List<byte>();
            foreach (object objParam in Params)
            {
                string strValue = DataUtil.SaveObjectToString(objParam);
                var bSingleParamBuffer = Encoding.Unicode.GetBytes(strValue);
                arrListParams.AddRange(BitConverter.GetBytes(bSingleParamBuffer.Length));
                arrListParams.AddRange(bSingleParamBuffer);
            }

            arrList.AddRange(BitConverter.GetBytes(arrListParams.Count));
            arrList.AddRange(arrListParams);

            return arrList.ToArray();
        }

        #region Overrides
        public override string ToString()
        {
            return Command.ToString();
        }
        #endregion

        #region IByteMessage Members

        public byte[] GetData()
        {
            return SaveToBytesArray();
        }

        #endregion
    }
}
