/*
 * Runs the receive-then-respond loop for one accepted socket on a thread of its own. StartSession
 * spawns a thread that, while the socket stays connected, blocks in Receive for the next chunk and
 * then calls Send. Send asks the overridable GetResponse for bytes to write back. Subclasses shape
 * the protocol through GetResponse and the begin/complete hooks, reading the latest chunk via
 * ReceivedData. Close shuts the socket down on another thread.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Abstract session class that supports basic starting and ending of a request.
	/// </summary>
	public class Session
	{

		private Channel channel;
		private Socket socket;
		/// <summary>
		/// Replaced on every receive and trimmed to the bytes actually read, so after a successful
		/// receive its length is the size of the latest chunk.
		/// </summary>
		private byte[] receivedData;

		/// <summary>
		/// Initializes new session.
		/// </summary>
		/// <param name="channel">A channel that session was created for.</param>
		/// <param name="socket">An underlying socket representation.</param>
		public Session(Channel channel, Socket socket)
		{
			this.channel = channel;
			this.socket = socket;
		}

		/// <summary>
		/// Gets the channel instance that current session is bound on.
		/// </summary>
		public Channel Channel
		{
			get { return channel; }
		}

		/// <summary>
		/// Gets the underlying socket instance (if set).
		/// </summary>
		public Socket Socket
		{
			get { return socket; }
		}

		/// <summary>
		/// Gets the buffer containing received data.
		/// </summary>
		protected byte[] ReceivedData
		{
			get { return receivedData; }
		}

		/// <summary>
		/// Starts the session.
		/// </summary>
		public void StartSession()
		{
			Thread thread = new Thread(new ThreadStart(StartSessionAsync));
			thread.Start();
		}

		/// <summary>
		/// Asynchronous receiving/responsing scope started.
		/// </summary>
		public void StartSessionAsync()
		{
			while (socket != null && socket.Connected)
			{
				bool recv = Receive();
				if (recv)
					Send();
			}
		}

		/// <summary>
		/// Disposes the session (terminates the running thread).
		/// </summary>
		~Session()
		{
			Close();
		}

		/// <summary>
		/// Closes the session.
		/// </summary>
		public void Close()
		{
			// The shutdown runs on a separate thread, so Close returns at once. CloseInner retries
			// every 500 ms until Shutdown and Close succeed or the socket is no longer connected.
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
					Thread.Sleep(500);
				}
			}
		}

		/// <summary>
		/// Receives data via underlying socket.
		/// </summary>
		private bool Receive()
		{
			OnBeginReceive();

			int bytesReceived;
			int available = socket.Available;
			// Example: with 300 bytes already queued, the buffer is exactly 300. With none queued,
			// a 1024-byte buffer is used and Receive blocks, so a 512-byte arrival is trimmed
			// below to 512.
			if (available == 0)
				receivedData = new byte[1024];
			else
				receivedData = new byte[socket.Available];

			try
			{
				// Try to receive data (block..)
				bytesReceived = socket.Receive(receivedData);

				// not data? session done
				if (bytesReceived == 0)
				{
					// A zero-byte read means the peer closed its side; closing here makes
					// Connected false, so the StartSessionAsync loop ends.
					socket.Close();
					return false;
				}

				// check if any bytes are buffer ahead
				if (bytesReceived != receivedData.Length)
				{
					// copy only the amount of bytes read
					byte[] abValues = new byte[bytesReceived];
					Array.Copy(receivedData, 0, abValues, 0, bytesReceived);
					receivedData = abValues;
				}
			}
			catch (SocketException)
			{
				// timed out
				return false;
			}

			OnReceiveComplete();

			return true;
		}

		/// <summary>
		/// Send data to via underlying socket.
		/// </summary>
		private void Send()
		{
			OnBeginSend();
	
			byte[] sendData = GetResponse();

			if (sendData != null && socket.Connected)
				socket.Send(sendData);

			OnSendComplete();
		}

		protected virtual void OnBeginReceive()
		{
		}

		protected virtual void OnReceiveComplete()
		{
			string requestString = System.Text.Encoding.ASCII.GetString(receivedData, 0, receivedData.Length);
			Console.WriteLine("Received '{0}'.", requestString);
		}

		protected virtual void OnBeginSend()
		{
		}

		protected virtual byte[] GetResponse()
		{
			return new byte[0];
		}

		protected virtual void OnSendComplete()
		{
		}

	}

}
