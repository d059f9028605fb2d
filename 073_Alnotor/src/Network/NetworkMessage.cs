using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.Warehouse.Design;

namespace Alnotor.Network
{    
    public class NetworkMessage
	{
        #region IMessage Members
        public MessageCommand Command { get; set; }
        public Guid Id { get; set; }
		public uint Flags { get; set; }
        public ArrayList Params { get; set; }
        #endregion

        #region Public
        public NetworkMessage(MessageCommand msgCmd, object[] objParams) : this(msgCmd, Guid.NewGuid(), objParams)
        {            
        }

        public NetworkMessage(MessageCommand msgCmd, Guid msgId, object[] objParams) : this()
        {
            Command = msgCmd;
            Id = msgId;
            Params = new ArrayList(objParams);
        }

        public NetworkMessage()
        {            
        }

        public NetworkMessage(MessageCommand msgCmd, byte[] bParams, int nIndex, int nLength)
        {
            Command = msgCmd;
            Id = Guid.NewGuid();

            string strText = Encoding.Unicode.GetString(bParams, nIndex, nLength);
            int nStart = 0;
            ArrayList arrList = new ArrayList();

            int nEnd = strText.IndexOf('\0');
            while (nEnd != -1)
            {
                string strValue = strText.Substring(nStart, nEnd - nStart);
                object objValue = DataUtil.LoadObjectFromString(strValue);
                arrList.Add(objValue);

                nStart = nEnd + 1;
                nEnd = strText.IndexOf('\0', nStart);
            }

            Params = arrList;
        }

        /// <summary>
        /// Create message from byte array
        /// </summary>
		public static NetworkMessage Create(byte[] bBuffer, int nBufferSize, ref int nIndex)
		{
            int nFrom = nIndex;

            try
            {
                NetworkMessage msg = new NetworkMessage();
                msg.Command = (MessageCommand)BitConverter.ToInt32(bBuffer, nIndex); nIndex += 4;
                byte[] bId = new byte[16];
                Array.Copy(bBuffer, nIndex, bId, 0, bId.Length); nIndex += bId.Length;
                msg.Id = new Guid(bId);
                msg.Flags = BitConverter.ToUInt32(bBuffer, nIndex); nIndex += 4;

                int nParamsLength = BitConverter.ToInt32(bBuffer, nIndex); nIndex += 4;

                if (nParamsLength < 0)
                {
                    throw new FormatException("Invalid parameters length " + nParamsLength);
                }

                if (nParamsLength > nBufferSize - nIndex)
                {
                    nIndex = nFrom;
                    return null;
                }

                ArrayList arrList = new ArrayList();

                var nMaxIndex = nIndex + nParamsLength;
                while (nIndex < nMaxIndex)
                {
                    int nSingleParamLength = BitConverter.ToInt32(bBuffer, nIndex); nIndex += 4;
                    if (nSingleParamLength < 0 || nSingleParamLength > nMaxIndex - nIndex)
                    {
                        throw new FormatException("Invalid parameter length " + nSingleParamLength);
                    }
                    byte[] bSingleParamBuffer = new byte[nSingleParamLength];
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

                msg.Params = arrList;

                return msg;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                nIndex = nFrom;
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

        #region IMessage Members

        public byte[] GetData()
        {
            return SaveToBytesArray();            
        }

        #endregion

    }
    #endregion
}
