/*
 * Carries byte arrays over a single TCP connection as the last node of a channel. Each message is
 * framed as a four-byte length followed by the payload. Activate starts three pool threads: one
 * reads frames into _queueRaw, one drains the queue by passing each payload up through Out, and
 * one watches the socket for a drop. All three loops check _eventStop about every millisecond and
 * end once it is set, which _OnDisconnect does. The client subclass connects out before starting
 * them; the server subclass listens and starts them for each accepted client.
 */
using System;

namespace Alnotor.Communication
{
	#region TransportTcpBase

	public abstract class TransportTcpBase : Node, ITransport
	{
		#region Events - ITransport team

		public event OnConnectCallback    OnConnect;
		public abstract override Guid Id{ get; }

		/// <summary>
		/// With no subscriber the connect counts as accepted and returns true; otherwise the
		/// subscriber's answer is returned.
		/// </summary>
		protected bool _OnConnect()
		{
			if (OnConnect == null)
				return true;

			return OnConnect();
		}
		public event OnDisconnectCallback OnDisconnect;

		/// <summary>
		/// Setting _eventStop first ends all polling loops; if Set fails it returns false without
		/// notifying.
		/// </summary>
		protected bool _OnDisconnect()
		{
			if (_eventStop.Set() == false)
				return false;

			if (OnDisconnect == null)
				return true;

			return OnDisconnect();
		}
		#endregion Events - ITransport team

		#region CTOR

		/// <summary>
		/// Input type of this node
		/// </summary>
		private static readonly Type TYPE_IN  = typeof (byte[]);

		/// <summary>
		/// Output type of this node
		/// </summary>
		private static readonly Type TYPE_OUT = typeof (bool);

		/// <summary>
		/// ID of this node type
		/// </summary>
		private static readonly Guid ID = new Guid("{75F62EAB-BE86-4263-8CBF-758D87473D12}");

		/// <summary>
		/// Флаг обработки входящих сообщений - прямо после приема или в отдельном потоке
		/// </summary>
		private const bool PROCESS_DATA_ASYNC = false;

		protected EndpointTcp _endpoint = null;
		protected System.Net.Sockets.TcpListener _listener = null;
		protected System.Net.Sockets.TcpClient _client = null;
		protected System.Net.Sockets.NetworkStream _stream = null;
		/// <summary>
		/// Signalled means stopped; Activate resets it before queuing the loops.
		/// </summary>
		protected System.Threading.ManualResetEvent _eventStop = new System.Threading.ManualResetEvent(false);
		/// <summary>
		/// Hands payloads from the reader loop to the delivery loop; every access locks on the
		/// queue itself.
		/// </summary>
		protected System.Collections.Generic.Queue<byte[]> _queueRaw = new System.Collections.Generic.Queue<byte[]>();


		public TransportTcpBase(IEndpoint endpoint)
			:
			base(TYPE_IN, TYPE_OUT)
		{
			if (endpoint is EndpointTcp == false)
				throw new System.ArgumentException("endpoint");

			_endpoint = (EndpointTcp)endpoint;
		}

		#endregion CTOR

        #region Node's members
        public bool IsConnected
        {
            get
            {
                // _client.Client is the underlying socket, whose Connected flag reflects its last
                // I/O rather than a live probe; _isConnected does the live check.
                return _client != null && _client.Client.Connected;
            }
        }

        public override bool IsTwoWay
        {
            get
            {
                return false;
            }
        }

		#endregion Node's members

        #region ITransport members

        public virtual bool Activate()
		{
			// The reset must come before queuing, or the loops would see the stop flag from an
			// earlier session and exit at once.
			_eventStop.Reset();

			System.Threading.ThreadPool.QueueUserWorkItem(ThreadRawReceive, null);
			System.Threading.ThreadPool.QueueUserWorkItem(ThreadMessageReceive, null);
			System.Threading.ThreadPool.QueueUserWorkItem(ThreadIsConnected, null);
			return true;
		}

		public virtual bool Deactivate()
		{
			// Notifies and sets _eventStop before closing anything, so the loops see the stop
			// flag.
			_OnDisconnect();

			if (_stream != null)
			{
				_stream.Close();
				_stream = null;
			}

			if (_client != null)
			{
				_client.Close();
				_client = null;
			}

			if (_listener != null)
			{
				_listener.Stop();
				_listener = null;
			}

			return true;
		}

		/// <summary>
		/// Отсылает сообщение по назначению
		/// </summary>
		/// <param name="obj">Сообщение</param>
		/// <returns>true, если сообщение отправлено, иначе false</returns>
		public override object In(object obj)
		{
			byte[] arr = (byte[])obj;
			// Returns a boxed bool, which Channel.Send reads as the send result.
			return Send(arr, 0, arr.Length);
		}

		public bool Send(byte[] arr, int index, int count)
		{
			try
			{
				// BinaryWriter writes count as a four-byte little-endian int; for example, a
				// 300-byte payload is preceded by 2C 01 00 00. The writer is not disposed, so the
				// stream stays open. If _stream is null, the constructor throws and false is
				// returned.
				var bw = new System.IO.BinaryWriter(_stream, System.Text.Encoding.UTF8);
				bw.Write(count);
				bw.Write(arr, index, count);
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		#endregion ITransport members

		#region Receive

		private void ThreadMessageDelivery(object objParam)
		{
			var arr = (byte[])objParam;
			Out(arr);
		}

		protected void ThreadMessageReceive(object objParam)
		{
			// Waits about a millisecond per pass. The continue inside the lock goes back to the
			// wait and releases the lock on the way. Payloads are delivered through Out in arrival
			// order, all on this one thread.
			while (_eventStop.WaitOne(1, false) == false)
			{
				byte[] arr;
				lock (_queueRaw)
				{
					if (_queueRaw.Count == 0) continue;
					arr = _queueRaw.Dequeue();
				}
				Out(arr);
			}
		}
		protected void ThreadRawReceive(object objParam)
		{
			while (_eventStop.WaitOne(1, false) == false)
			{
				// Reads only when bytes are already waiting, so the loop still notices _eventStop.
				// Once a frame starts, it is read to completion and blocks until its bytes arrive.
				if (_stream.DataAvailable)
				{
					try
					{
						var br = new System.IO.BinaryReader(_stream, System.Text.Encoding.UTF8);
						int length = br.ReadInt32();
						var bytes = ReadPayload(br, length);

						lock (_queueRaw)
						{
							_queueRaw.Enqueue(bytes);
						}
					}
					catch (Exception ex)
					{
						Log.Write(ex);
					}
				}
			}
		}

		/// <summary>
		/// Reads exactly length bytes in chunks of at most 81920, returning fewer if the stream
		/// ends first. Example: length 200000 allocates an 81920-byte buffer and takes at least
		/// three reads (81920, 81920, 36160), while length 10 uses a 10-byte buffer. Zero returns
		/// an empty array, and a negative length throws.
		/// </summary>
		private static byte[] ReadPayload(System.IO.BinaryReader br, int length)
		{
			if (length < 0)
				throw new System.ArgumentOutOfRangeException("length");

			// Буфер растет по мере фактического поступления данных
			const int chunkSize = 81920;
			var buffer = new byte[Math.Min(length, chunkSize)];
			using (var ms = new System.IO.MemoryStream(buffer.Length))
			{
				int remaining = length;
				while (remaining > 0)
				{
					int read = br.Read(buffer, 0, Math.Min(remaining, buffer.Length));
					if (read == 0)
						break;
					ms.Write(buffer, 0, read);
					remaining -= read;
				}
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Ends when the socket looks dropped or when the stop flag is set. It raises _OnDisconnect
		/// only in the first case, because a set flag means the disconnect has already been
		/// handled.
		/// </summary>
		protected void ThreadIsConnected(object objParam)
		{
			while (_eventStop.WaitOne(1, false) == false)
			{
				if (!_isConnected())
					break;
			}

			if (!_eventStop.WaitOne(0, false))
				_OnDisconnect();
		}

		/// <summary>
		/// Treats the connection as live only if the socket is marked connected, is writable, shows
		/// no error, and a one-byte peek returns data; a peek of zero bytes means the peer closed
		/// its side. Any exception, including one from a null _client, counts as disconnected.
		/// </summary>
		private bool _isConnected()
		{
			try
			{
				if (_client.Client.Connected == false)
					return false;

				// Detect if client disconnected
				if (_client.Client.Poll(0, System.Net.Sockets.SelectMode.SelectWrite) == false)
					return false;

				if (_client.Client.Poll(0, System.Net.Sockets.SelectMode.SelectError) == true)
					return false;

				byte[] arr = new byte[1];
				if (_client.Client.Receive(arr, System.Net.Sockets.SocketFlags.Peek) == 0)
					return false;

				return true;
			}
			catch
			{
				// ignored
				return false;
			}
		}

		#endregion
	}
	#endregion TransportTcpBase

	#region TransportTcpClient

	public sealed class TransportTcpClient : TransportTcpBase
	{
		#region fields

		/// <summary>
		/// ID of this node type
		/// </summary>
		private static readonly Guid ID = new Guid("{A733A805-49F6-43F1-934A-C2DE3F6EF576}");
		#endregion fields

		#region CTOR

		public TransportTcpClient(IEndpoint endpoint)
			:
			base(endpoint)
		{
		}

		#endregion CTOR

		#region Properties
		public override Guid Id
		{
			get
			{
				return ID;
			}
		}
		#endregion Properties

		#region methods
		/// <summary>
		/// Инициализирует все соединения, перводит объект в активное состояние
		/// </summary>
		public override bool Activate()
		{
			try
			{
				// Инициализация соединения с сервером
				_client = new System.Net.Sockets.TcpClient();
				if (_client == null)
					return false;

				// Connect blocks until the server answers or the attempt fails; a failure throws,
				// and the catch returns false.
				_client.Connect(_endpoint.IPEndPoint);
				_stream = _client.GetStream();

				if (_stream == null)
				{
					_client.Close();
					_client = null;
					return false;
				}

				// Запустить потоки
				if (base.Activate() == false)
					return false;

				// Сообщить о том, что подключение установлено
				return _OnConnect();
			}
			catch
			{
				return false;
			}
		}
		#endregion methods
	}
	#endregion TransportTcpClient

	#region TransportTcpServer

	public sealed class TransportTcpServer : TransportTcpBase
	{
		#region fields

		/// <summary>
		/// ID of this node type
		/// </summary>
		private static readonly Guid ID = new Guid("{46A7155C-8BF2-45F4-B331-3ABE90CCC9CF}");
		#endregion fields

		#region CTOR

		public TransportTcpServer(IEndpoint endpoint)
			:
			base(endpoint)
		{
		}

		#endregion CTOR

		#region Properties
		public override Guid Id
		{
			get
			{
				return ID;
			}
		}
		#endregion Properties

		#region methods

		/// <summary>
		/// Инициализирует все соединения, перводит объект в активное состояние
		/// </summary>
		public override bool Activate()
		{
			try
			{
				// Инициализация соединения с клиентом
				_eventStop.Reset();
				// _eventStop is reset here so that AcceptThread's loop runs; the receive loops
				// start later, once per accepted client.
				_listener = new System.Net.Sockets.TcpListener(_endpoint.IPEndPoint);
				_listener.Start();

				System.Threading.ThreadPool.QueueUserWorkItem(AcceptThread, null);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Accepts clients until stopped. A new client is refused while one is connected and the
		/// stop flag is clear. Otherwise it replaces _client and _stream, and base.Activate starts
		/// a fresh set of loops. AcceptTcpClient blocks, so the stop flag is seen only after the
		/// next accept. An exception, such as the one raised when Deactivate stops the listener,
		/// ends the thread.
		/// </summary>
		private void AcceptThread(object objParam)
		{
			try
			{
				while (_eventStop.WaitOne(1, false) == false)
				{
					var client = _listener.AcceptTcpClient();
					if (IsConnected && _eventStop.WaitOne(0, false) == false)
					{
						client.Close();
						continue;
					}
					_client = client;
					_stream = _client.GetStream();

					// Запустить потоки
					base.Activate();

					// Сообщить о том, что подключение установлено
					_OnConnect();
				}
			}
			catch
			{
				// ignored
			}
		}
		#endregion methods
	}
	#endregion TransportTcpServer
}
