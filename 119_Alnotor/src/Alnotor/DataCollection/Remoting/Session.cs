/*
 * Serves one accepted socket. StartSession runs a loop on a new thread that receives a chunk and,
 * if that succeeded, sends whatever the overridable GetResponse builds, until the socket is closed
 * or gone. Receive sizes its buffer to the bytes already available, or 1024 when none are, and
 * trims it to what arrived. Close shuts the socket down on another thread and retries every 500 ms
 * while it stays connected.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Runtime.Remoting;

namespace Alnotor.DataCollection.Remoting
{
	public class Session
	{
		private Channel channel = null;
		private Socket socket = null;
		private byte[] receivedData;

		public Session( Channel channel, Socket socket )
		{
			this.channel = channel;
			this.socket = socket;
		}

		public Channel Channel
		{
			get { return channel; }
		}

		public Socket Socket
		{
			get { return socket; }
		}

		protected byte[] ReceivedData
		{
			get { return receivedData; }
		}

		public void StartSession()
		{
			Thread thread = new Thread(new ThreadStart(StartSessionAsync));
			thread.Start();
		}

		public void StartSessionAsync()
		{
			while (socket != null && socket.Connected)
			{
				// receive data from client
				if (Receive())
					Send();
			}
		}

		~Session()
		{
			Close();
		}

		public void Close() 
		{
			Thread thread = new Thread(new ThreadStart(CloseInner));
			thread.Start();
		}

		private void CloseInner() 
		{
			while (socket != null && socket.Connected)
			{
				try
				{
					socket.Shutdown(SocketShutdown.Both);
					socket.Close();
					socket = null;
				}
				catch
				{
					// Wait and retry again
					Thread.Sleep(500);
				}
			}
		}

		private bool Receive()
		{
			OnBeginReceive();
			int dataLength;

			if (socket.Available == 0)
				receivedData = new byte[1024];
			else
				receivedData = new byte[socket.Available];

			try 
			{
				dataLength = socket.Receive(receivedData);

				// A zero-length read means the peer closed the connection; closing the socket here
				// makes Connected false and ends the session loop.
				if (dataLength == 0) 
				{
					socket.Close();
					return false;
				}
				if (dataLength != receivedData.Length) 
				{
					byte[] copiedData = new byte[dataLength];
					Array.Copy(receivedData, 0, copiedData, 0, dataLength);
					receivedData = copiedData;
				}
			}
			catch ( System.Net.Sockets.SocketException )
			{
				return false;
			}
			OnReceiveComplete();
			return true;
		}

		private void Send() 
		{
			OnBeginSend();
			byte[] response = GetResponse();
			// A null response, which subclasses return while a request is still incomplete, sends
			// nothing.
			if (response != null && socket.Connected)
				socket.Send( response );
			OnSendComplete();
		}

		protected virtual void OnBeginReceive()
		{
		}

		protected virtual void OnReceiveComplete()
		{
			string data = Encoding.ASCII.GetString(receivedData, 0, receivedData.Length);
			Console.WriteLine("Received '{0}'.", data);
		}

		protected virtual void OnBeginSend()
		{
		}

		protected virtual byte[] GetResponse() 
		{
			// The base session receives data but answers with an empty array.
			return new byte[] {};
		}

		protected virtual void OnSendComplete()
		{
		}

	}
}
