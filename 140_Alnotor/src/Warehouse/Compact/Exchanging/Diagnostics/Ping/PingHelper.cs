/*
 * Checks whether an IPv4 host answers ping: Ping sends an echo request built with ICMP on a raw
 * ICMP socket, then polls every 5 ms until IsEchoReply accepts a reply from the target (true) or
 * the timeout passes (false).
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Exchanging.Diagnostics.Ping
{
	public static class PingHelper
	{
		private static byte[] _recvDataBuffer = new byte[PING_RECV_BUFFER];
		private const int    PING_RECV_BUFFER = 64;

		/// <summary>
		/// Sends one ICMP echo request and returns true as soon as the matching echo reply arrives on
		/// the raw socket, within timeout milliseconds.
		/// </summary>
		public static bool Ping(string ipAddr, int timeout)
		{
			using (Socket socket =
				new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.Icmp))
			{
				// Address parsing and SendTo sit outside the try, so a bad address or a failed
				// send throws to the caller instead of returning false.
				var ipepSnd = new IPEndPoint(System.Net.IPAddress.Parse(ipAddr), 0);
				EndPoint epSnd = (EndPoint)ipepSnd;

				ICMP packet             = new ICMP();
				packet.Type             = 0x08;
				packet.Code             = 0x00;
				packet.Checksum         = 0;
				// Message bytes 0 to 3 carry identifier 1 and sequence 1 in host byte order;
				// replies are matched on these same four bytes.
				Buffer.BlockCopy(BitConverter.GetBytes((short)1), 0, packet.Message, 0, 2);
				Buffer.BlockCopy(BitConverter.GetBytes((short)1), 0, packet.Message, 2, 2);
				byte[] data             = Encoding.ASCII.GetBytes("test packet");
				Buffer.BlockCopy(data, 0, packet.Message, 4, data.Length);
				// The 11-byte text gives MessageSize 15 and packetsize 19, header plus message, so
				// SendTo sends 19 of the 24 bytes getBytes returns.
				packet.MessageSize      =  data.Length + 4;
				int packetsize          =  packet.MessageSize + 4;
				UInt16 chcksum          =  packet.getChecksum();
				packet.Checksum         = chcksum;

				socket.SendTo(packet.getBytes(), packetsize, SocketFlags.None, ipepSnd);

				try
				{
					DateTime sent = DateTime.Now;
					while (true)
					{
						if (socket.Available > 0)
						{
							// Only an echo reply from the target that carries the identifier and
							// sequence of the request ends the wait.
							int r = socket.ReceiveFrom(_recvDataBuffer, _recvDataBuffer.Length, SocketFlags.None, ref epSnd);
							if (IsEchoReply(_recvDataBuffer, r, packet.Message) &&
								((IPEndPoint)epSnd).Address.Equals(ipepSnd.Address)) break;
						}

						if ((DateTime.Now - sent).TotalMilliseconds > timeout)
							return false;

						Thread.Sleep(5);
					}
				}
				catch (SocketException)
				{
					return false;
				}

				return true;
			}
		}

		private static bool IsEchoReply(byte[] buf, int len, byte[] request)
		{
			if (len < 1) return false;
			// Raw receives start with the IP header, whose length is the low nibble of byte 0 in
			// 32-bit words: 0x45 means 20 bytes, putting the ICMP type at buf[20].
			int ihl = (buf[0] & 0x0F) * 4;
			// Type 0 is an echo reply; with the 64-byte buffer, an IP header over 56 bytes always
			// fails this length check.
			if (len < ihl + 8 || buf[ihl] != 0x00) return false;
			for (int i = 0; i < 4; i++)
				if (buf[ihl + 4 + i] != request[i]) return false;
			return true;
		}

	}
}
