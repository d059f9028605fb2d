/*
 * Sends a label as ASCII bytes to a printer reached over the network, using the host, port and
 * protocol held in a PrinterInfo. The socket lives only for one Print call and is always shut down
 * afterwards.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Alnotor.ZalvaVik.Printing
{
	public class NetworkPrinter : IPrinter
	{
		private PrinterInfo printerInfo;

		public NetworkPrinter(PrinterInfo printerInfo)
		{
			if (printerInfo == null)
			{
				throw new ArgumentNullException("printerInfo");
			}

			this.printerInfo = printerInfo;
		}

		#region IPrinter Members

		#region Properties
		public PrinterInfo PrinterInfo
		{
			get
			{
				return printerInfo;
			}
		}
		#endregion

		/// <summary>
		/// The host name is resolved through DNS and the first returned address is used. TCP gets a
		/// connected stream socket and any other protocol a datagram socket. Characters outside
		/// ASCII are sent as '?'.
		/// </summary>
		public void Print(string label, int count)
		{
			if (label == null)
			{
				throw new ArgumentNullException("label");
			}
			
			// Getting IP address from DNS.
			IPHostEntry hostEntry = Dns.GetHostEntry(printerInfo.Address);
			
			// Choosing socket type by protocol.
			SocketType socketType = 
				(printerInfo.Protocol == ProtocolType.Tcp) ? 
				SocketType.Stream : 
				SocketType.Dgram;

			Socket socket = null;
			try
			{
				IPEndPoint endPoint = new IPEndPoint(hostEntry.AddressList[0], printerInfo.Port);
				socket = new Socket(endPoint.AddressFamily, socketType, printerInfo.Protocol);
				if (socket.SocketType == SocketType.Stream)
				{
					socket.Connect(endPoint);
				}
				byte[] data = Encoding.ASCII.GetBytes(label);
				socket.SendTo(data, endPoint);
			}
			finally
			{
				SafeShutdown(socket);
			}
		}
		#endregion

		/// <summary>
		/// Shutdown and close errors are swallowed so that, when this runs from the finally block,
		/// they never replace an exception thrown while sending.
		/// </summary>
		private void SafeShutdown(Socket socket)
		{
			if (socket == null)
			{
				return;
			}

			try 
			{
				socket.Shutdown(SocketShutdown.Both);
				socket.Close();
			}
			catch
			{}
		}
	}
}
