/*
 * Carries a command, an identifier, flags and parameters over a network link. SaveToBytesArray
 * writes a 28-byte header (4-byte command, 16-byte Guid, 4-byte flags, 4-byte payload size), then
 * each parameter as a 4-byte length and its serialized text in UTF-16; Create reads that layout
 * back from a receive buffer. The static constructor registers type names so values sent under
 * those names map onto local types.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alnotor.Warehouse.Design;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Design.Network
{
    public class NetworkMessage
    {
		/// <summary>
		/// Runs once before the class is first used, so every message built or parsed here sees
		/// these registrations; each local type is paired with its wire name, and the
		/// ObjectExchange aliases map those names, including the nested Debugger+ObjectType form,
		/// back to local full names.
		/// </summary>
		static NetworkMessage()
		{
			DataUtil.Serializer.TypeProvider.Add(typeof(Debugger.ObjectType), "Alnotor.Warehouse.Compact.Debugger.ObjectType");
			DataUtil.Serializer.TypeProvider.Add(typeof(DocumentLines), "Alnotor.Warehouse.Compact.DocumentLines");
			DataUtil.Serializer.TypeProvider.Add(typeof(CombineType), "Alnotor.Warehouse.Compact.CombineType");
			DataUtil.Serializer.TypeProvider.Add(typeof(StorageType), "Alnotor.Warehouse.Compact.StorageType");
			DataUtil.Serializer.TypeProvider.Add(typeof(UseOnlyDocumentProducts), "Alnotor.Warehouse.Compact.UseOnlyDocumentProducts");
			DataUtil.Serializer.TypeProvider.Add(typeof(FieldEditType), "Alnotor.Warehouse.Compact.FieldEditType");
			DataUtil.Serializer.TypeProvider.Add(typeof(SymbolSizeType), "Alnotor.Warehouse.Compact.SymbolSizeType");
			DataUtil.Serializer.TypeProvider.Add(typeof(Alnotor.Warehouse.Ean128AI), "Alnotor.Barcoding.Ean128AI");
			DataUtil.Serializer.TypeProvider.Add(typeof(Alnotor.Warehouse.LengthUnits), "Alnotor.CompactForms.LengthUnits");

			ObjectExchange.AddAlias("Alnotor.Warehouse.Compact.Debugger+ObjectType", typeof(Debugger.ObjectType).FullName);
			ObjectExchange.AddAlias("Alnotor.Warehouse.Compact.DocumentLines", typeof(DocumentLines).FullName);
			ObjectExchange.AddAlias("Alnotor.Warehouse.Compact.CombineType", typeof(CombineType).FullName);
			ObjectExchange.AddAlias("Alnotor.Warehouse.Compact.StorageType", typeof(StorageType).FullName);
			ObjectExchange.AddAlias("Alnotor.Warehouse.Compact.UseOnlyDocumentProducts", typeof(UseOnlyDocumentProducts).FullName);
			ObjectExchange.AddAlias("Alnotor.Warehouse.Compact.FieldEditType", typeof(FieldEditType).FullName);
			ObjectExchange.AddAlias("Alnotor.Warehouse.Compact.SymbolSizeType", typeof(SymbolSizeType).FullName);
			ObjectExchange.AddAlias("Alnotor.Barcoding.Ean128AI", typeof(Alnotor.Warehouse.Ean128AI).FullName);
			ObjectExchange.AddAlias("Alnotor.CompactForms.LengthUnits", typeof(Alnotor.Warehouse.LengthUnits).FullName);
		}

        public NetworkMessage() {}
        public NetworkMessage(MessageCommand msgCmd, Guid msgId, object[] objParams)
        {
            Command = msgCmd;
            Id = msgId;
            Params = objParams;
        }
        public NetworkMessage(MessageCommand msgCmd, object[] objParams)
        {
            Command = msgCmd;
            Id = Guid.NewGuid();
            Params = objParams;
        }
        /// <summary>
        /// Decodes UTF-16 text in which every serialized parameter is followed by a null character,
        /// so two values each ending in a null give two parameters; text after the last null is
        /// dropped and the message gets a fresh Id.
        /// </summary>
        public NetworkMessage(MessageCommand msgCmd, byte[] bParams, int nIndex, int nLength)
        {
            Command = msgCmd;
            Id = Guid.NewGuid();
            string strParam = Encoding.Unicode.GetString(bParams, nIndex, nLength);
            int ind = 0;
            List<object> prm = new List<object>();
            int positionNull = strParam.IndexOf('\0');
            while(positionNull != -1)
            {
                string line = strParam.Substring(ind, positionNull - ind);
                object param = DataUtil.LoadObjectFromString(line);
                prm.Add(param);
                ind = positionNull + 1;
                positionNull = strParam.IndexOf('\0', ind);
            }
            Params = prm.ToArray();
        }

        /// <summary>
        /// nBufferSize is the count of valid bytes from the start of bBuffer. On success nIndex
        /// moves past the message; if the payload is not fully buffered or any read or size check
        /// throws, nIndex is restored and null returned, so the caller can retry once more bytes
        /// arrive.
        /// </summary>
        static public NetworkMessage Create(byte[] bBuffer, int nBufferSize, ref int nIndex)
        {
            int nStart = nIndex;
            try
            {

                NetworkMessage msg = new NetworkMessage();
                msg.Command = (MessageCommand) BitConverter.ToInt32(bBuffer, nIndex);
                nIndex += sizeof (Int32);
                
                byte[] bGuid = new byte[16];
                Array.Copy(bBuffer, nIndex, bGuid, 0, bGuid.Length);
                nIndex += bGuid.Length;
                msg.Id = new Guid(bGuid);

                msg.Flags = BitConverter.ToUInt32(bBuffer, nIndex);
                nIndex += sizeof (UInt32);

                int nSize = BitConverter.ToInt32(bBuffer, nIndex);
                nIndex += sizeof (Int32);

                if(nSize < 0)
                    throw new InvalidOperationException("Invalid message size: " + nSize);

                // Example: with nIndex at 28 after the header, nBufferSize 60 and nSize 40, only
                // 32 bytes remain, so the message is treated as incomplete.
                if(nSize > nBufferSize - nIndex)
                {
                    nIndex = nStart;
                    return null;
                }

                List<object> prm = new List<object>();

                int nEnd = nIndex + nSize;
                for(; nIndex < nEnd; )
                {
                    int nBufferParamSize = BitConverter.ToInt32(bBuffer, nIndex);
                    nIndex += sizeof(Int32);

                    // Each parameter length must fit inside the declared payload, so a corrupt
                    // length cannot read past this message.
                    if(nBufferParamSize < 0 || nBufferParamSize > nEnd - nIndex)
                        throw new InvalidOperationException("Invalid message parameter size: " + nBufferParamSize);
                    
                    byte[] bParam = new byte[nBufferParamSize];
                    Array.Copy(bBuffer, nIndex, bParam, 0, bParam.Length);
                    nIndex += nBufferParamSize;

                    string strParam = Encoding.Unicode.GetString(bParam);
                    object param;
                    try
                    {
                        param = DataUtil.LoadObjectFromString(strParam);
                    }
                    catch(System.Runtime.Serialization.SerializationException ex)
                    {
                        // A parameter that fails to deserialize is replaced by the exception text
                        // instead of failing the whole message.
                        param = ex.Message;
                    }
                    prm.Add(param);
                }
                msg.Params = prm.ToArray();

                return msg;
            }
            catch(Exception ex)
            {
                Alnotor.Log.Write(ex);
                nIndex = nStart;
                return null;
            }
        }

        public MessageCommand Command
        {
            get { return _msgCmd; }
            set { _msgCmd = value; }
        }
        public Guid Id
        {
            get { return _msgId; }
            set { _msgId = value; }
        }
        public UInt32 Flags
        {
            get { return _nFlags; }
            set { _nFlags = value; }
        }
        public object[] Params
        {
            get { return _prms; }
            set { _prms = value; }
        }

		/// <summary>
		/// Params must be set. The payload size is written only after all parameters are collected
		/// because it also counts their length prefixes: one parameter whose text encodes to 6
		/// bytes gives a 10-byte payload and a 38-byte message.
		/// </summary>
		public byte[] SaveToBytesArray()
        {
			List<byte> bytes = new List<byte>();

			// BitConverter uses the machine's byte order, which Create must share; the command is
			// written as UInt32 and read as Int32, keeping the same four bytes.
			bytes.AddRange(BitConverter.GetBytes((UInt32)Command));
			bytes.AddRange(Id.ToByteArray());
			bytes.AddRange(BitConverter.GetBytes(Flags));

			List<byte> sizedData = new List<byte>();

            foreach(object obPar in Params)
            {
				String objectData = DataUtil.SaveObjectToString(obPar);
				byte[] oneData = Encoding.Unicode.GetBytes(objectData);

				sizedData.AddRange(BitConverter.GetBytes(oneData.Length));
				sizedData.AddRange(oneData);
            }

			bytes.AddRange(BitConverter.GetBytes((Int32)sizedData.Count));
			bytes.AddRange(sizedData);

			return bytes.ToArray();
        }

        object[] _prms;
        MessageCommand _msgCmd;
        Guid _msgId;
        UInt32 _nFlags;
    }
}
