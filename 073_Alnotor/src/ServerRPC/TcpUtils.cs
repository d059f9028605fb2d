/*
 * Reads a fixed number of bytes from a network stream, looping because one Read call may return
 * fewer bytes than requested.
 */
using System;
using System.Net.Sockets;

namespace ServerRPC
{
	public static class TcpUtils
	{
		const long MaxPayloadLength = 10500000;

		public static byte[] ReadByteArray(this NetworkStream networkStream, long length)
		{
			if (length > MaxPayloadLength)
				throw new ArgumentException(String.Format("Length cannot be more than {0} (length = {1})", MaxPayloadLength, length), "length");

			byte[] lenbuf = new byte[length];

			int offset = 0;
			int readed = 0;
			// Stops early if Read returns 0 at stream end, so the unfilled tail of the buffer
			// stays zero.
			do
			{
				readed = networkStream.Read(lenbuf, offset, (int)(length - offset));
				offset += readed;
			}
			while (length > offset && readed != 0);

			return lenbuf;
		}
	}
}
