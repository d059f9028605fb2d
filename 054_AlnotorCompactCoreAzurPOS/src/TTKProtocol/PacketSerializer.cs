/*
 * Frames packets for the pinpad socket as a fixed six-byte header prefix, a four-byte big-endian
 * length, then the UTF-8 JSON body. Serialize builds that frame from any object. DeserializeAnswer
 * checks and strips the frame to produce an AnswerPacket, returning null on any mismatch so the
 * caller can raise its own error.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{
    public class PacketSerializer
    {
        private static byte[] DEFAULT_HEADER_PREFIX = { 0x00, 0x04, 0x4A, 0x53, 0x4F, 0x4E };

        /// <summary>
        /// Created lazily on the first read of Instance; the class holds no other state.
        /// </summary>
        private static PacketSerializer _instance;

        public static PacketSerializer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PacketSerializer();
                }
                return _instance;
            }
        }

        private PacketSerializer()
        {
        }

        public byte[] Serialize(object packet)
        {
            string json = JsonConvert.SerializeObject(packet, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore });

            byte[] jsonData = Encoding.UTF8.GetBytes(json);

            // The length counts bytes, not characters. A 300-byte body gives 00 00 01 2C and a
            // 310-byte frame.
            byte[] length = new byte[4];
            length[0] = (byte)(jsonData.Length >> 24 & 0xff);
            length[1] = (byte)(jsonData.Length >> 16 & 0xff);
            length[2] = (byte)(jsonData.Length >> 8 & 0xff);
            length[3] = (byte)(jsonData.Length & 0xff);


            byte[] data = new byte[10 + jsonData.Length];

            Array.Copy(DEFAULT_HEADER_PREFIX, data, DEFAULT_HEADER_PREFIX.Length);
            Array.Copy(length, 0, data, DEFAULT_HEADER_PREFIX.Length, length.Length);
            Array.Copy(jsonData, 0, data, 10, jsonData.Length);

            return data;
        }

        public AnswerPacket DeserializeAnswer(byte[] data, int dataLength)
        {
            // Returns null if the frame is shorter than the 10-byte header, if the prefix differs,
            // or if the declared length does not exactly match the bytes received. Extra bytes and
            // missing bytes both give null.
            if (dataLength < DEFAULT_HEADER_PREFIX.Length + 4)
                return null;

            for (int i = 0; i < DEFAULT_HEADER_PREFIX.Length; i++)
            {
                if (data[i] != DEFAULT_HEADER_PREFIX[i])
                    return null;
            }

            int length = 0;

            length |= data[DEFAULT_HEADER_PREFIX.Length + 0] << 24;
            length |= data[DEFAULT_HEADER_PREFIX.Length + 1] << 16;
            length |= data[DEFAULT_HEADER_PREFIX.Length + 2] << 8;
            length |= data[DEFAULT_HEADER_PREFIX.Length + 3];

            if ((length + DEFAULT_HEADER_PREFIX.Length + 4) != dataLength)
                return null;
            

            return JsonConvert.DeserializeObject<AnswerPacket>(Encoding.UTF8.GetString(data, DEFAULT_HEADER_PREFIX.Length + 4, length));
        }
    }
}
