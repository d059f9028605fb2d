/*
 * Holds one ICMP message and serializes it as type, code, big-endian checksum, then the first
 * MessageSize bytes of Message; getBytes() recomputes Checksum first, so set MessageSize and
 * Message before calling it.
 */
using System;

namespace Alnotor.Warehouse.Compact.Exchanging.Diagnostics.Ping
{
	public class ICMP
	{
		public byte   Type;
		public byte   Code;
		public UInt16 Checksum;
		public int    MessageSize;
		public byte[] Message = new byte[1024];

		public ICMP()
		{
		}

		public byte[] getBytes()
		{
			Checksum = getChecksum();
			return getBytes(Checksum);
		}

		private byte[] getBytes(UInt16 crc)
		{
			// The five trailing zero bytes let getChecksum read MessageSize + 8 bytes in pairs,
			// even for an odd length, without changing the sum; serializing with checksum 0 keeps
			// the stored value out of its own sum.
			byte[] data = new byte[MessageSize + 9];

			data[0] = Type;
			data[1] = Code;
			data[2] = (byte)((crc >> 8) & 0xff);
			data[3] = (byte)(crc & 0xff);

			Buffer.BlockCopy(this.Message, 0, data, 4, MessageSize);

			return data;
		}

		public ushort getChecksum()
		{
			UInt32 chcksm = 0;
			byte[] data = getBytes(0);

			int packetSize = MessageSize + 8;
			int index = 0;

			while (index < packetSize)
			{
				UInt16 val = data[index];
				val <<= 8;
				val |= data[index + 1];
				index += 2;
				chcksm += Convert.ToUInt32(val);
			}

			// One fold adds the carries back into the low 16 bits before the ones' complement.
			chcksm = (chcksm >> 16) + (chcksm & 0xffff);
			chcksm = ~chcksm;
			return (ushort)chcksm;
		}
	}
}
