/*
 * Links one client and one server with a message protocol over TCP, and uses UDP broadcast so the
 * client can find the server. Each server broadcast carries its TCP listening port in 4 bytes. The
 * client waits on a UDP port, reads that port number and connects. After a connection is made,
 * Base.OnConnect starts three pool threads. The raw-receive thread parses NetworkMessage frames
 * into a queue, the dispatch thread hands each frame to the handlers registered for its command,
 * and the send thread batches queued messages and adds a keep-alive every second. Close signals
 * one shared ManualResetEvent and waits on the threads' stop flags. A static FieldChangesTracker
 * holds weak references to registered objects, polls them once a second and passes their change
 * events to callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor
{
  namespace Network
  {
    /// <summary>Базовый класс для TCP-клиента и TCP-сервера.</summary>
    public abstract class Base : IDisposable
    {
      /// <summary>
      /// Milliseconds between keep-alive frames. ThreadQueueSend checks it once per 50 ms pass, so
      /// the real gap is at least 1000 ms and is rounded up to the loop period.
      /// </summary>
      private const int _nKeepAlive = 1000;

      /// <summary>
      /// The connected socket. It is null while disconnected, and IsConnected reads that as not
      /// connected. Derived classes assign it before they call OnConnect.
      /// </summary>
      protected TcpClient _tcpClient;
      protected Compression _compression;
      protected bool _fUseCompression;
      /// <summary>
      /// Shared byte buffer. The client allocates it in Reconnect as the receive buffer for
      /// broadcast datagrams.
      /// </summary>
      protected byte[] _bBuffer;
      /// <summary>
      /// Set by OnConnect after the worker threads are queued. Close waits for the workers only
      /// while this is true, and then clears it.
      /// </summary>
      private bool _fConnected;

      /// <summary>
      /// Maps each command to its handlers in registration order. RegisterMessage and
      /// UnregisterMessage change it, and OnMessage reads it on the dispatch thread.
      /// </summary>
      private Dictionary<MessageCommand, List<MessageCallback>> dictCallbacks = new Dictionary<MessageCommand, List<MessageCallback>>();
      /// <summary>
      /// Shared stop signal. All three workers wait on it with a 50 ms timeout and leave their
      /// loops once it is set. Close sets it, waits, then resets it so the next OnConnect starts
      /// with a clear event.
      /// </summary>
      private ManualResetEvent _eventStop = new ManualResetEvent(false);
      /// <summary>
      /// The stop flags start true. Each worker sets its own flag back to true in its finally
      /// block, and Close waits until all three are true.
      /// </summary>
      private bool _fQueueReceiveStop = true;
      private bool _fQueueSendStop = true;
      private bool _fReceiveStop = true;
      /// <summary>
      /// Parsed messages waiting to be dispatched. ThreadRawReceive fills it and ThreadQueueReceive
      /// drains it, both locking on the queue object.
      /// </summary>
      private Queue<NetworkMessage> _queueReceive = new Queue<NetworkMessage>();
      /// <summary>
      /// Serialized frames from the public Send. ThreadQueueSend joins all pending frames into one
      /// stream write.
      /// </summary>
      private Queue<byte[]> _queueSend = new Queue<byte[]>();
      /// <summary>
      /// Scratch list that only ThreadQueueSend uses to build each batch.
      /// </summary>
      private List<byte> _listMessages = new List<byte>();

      public event EventHandler OnConnectCallback;
      public event EventHandler OnDisconnectCallback;

      public bool IsConnected
      {
        get
        {
          if (_tcpClient == null)
            return false;
          // Socket.Connected reports the state as of the last I/O operation, so a peer that has
          // dropped may still read as connected until a write fails.
          return _tcpClient.Client.Connected;
        }
      }

      public virtual bool Initialize(Compression compression)
      {
        // The compression object is only stored, and the method always reports success.
        _compression = compression;
        return true;
      }

      protected virtual bool Reconnect()
      {
        // The base version only closes. Each derived Reconnect calls this first and then sets up a
        // new link.
        return Close();
      }

      /// <summary>Закрыть TCP-сокет для работы в сети.</summary>
      public virtual bool Close()
      {
        // The stop event is set before anything else, so each worker loop exits at its next wait.
        if (_eventStop != null)
          _eventStop.Set();

        if (_tcpClient != null)
        {
          _tcpClient.Close();
          _tcpClient = null;
        }

        // The busy-wait runs only after a connection. When no workers were started, flags left
        // false by an earlier Close would never turn true.
        if (_fConnected)
        {
          while (!_fQueueReceiveStop || !_fQueueSendStop || !_fReceiveStop)
            Thread.Sleep(0);
        }

        // Reset so the next set of workers, started by OnConnect, does not stop at once.
        if (_eventStop != null)
          _eventStop.Reset();

        // The flags go false so that the next Close waits for the new workers. Each new worker
        // sets its flag to true again in its finally block.
        _fQueueReceiveStop = false;
        _fQueueSendStop = false;
        _fReceiveStop = false;
        _fConnected = false;

        // The delegate is copied to a local so an unsubscribe between the null check and the call
        // cannot null it. The event fires on every Close, even when no connection was made.
        EventHandler onDisconnect = OnDisconnectCallback;
        if (onDisconnect != null)
          onDisconnect(this, EventArgs.Empty);

        return true;
      }

      public void Dispose()
      {
        Close();
      }

      /// <summary>Вызывается при получении сообщения.</summary>
      /// <param name="message">Полученное сообщение.</param>
      protected virtual void OnMessage(NetworkMessage message)
      {
        // Messages whose command has no registered list are dropped without notice. Each handler
        // gets the parameters as an object array. A handler that returns a boxed false has the
        // command and its parameters logged. An exception from one handler goes to
        // ProcessException, and the remaining handlers still run.
        try
        {
          List<MessageCallback> listCallbacks = null;
          if (!dictCallbacks.TryGetValue(message.Command, out listCallbacks))
            return;

          foreach (MessageCallback callback in listCallbacks)
          {
            try
            {
              object result = callback(message.Params.ToArray());
              if (result is bool && !(bool)result)
              {
                string strError = "OnMessage '" + message.Command.ToString() + "' error: ";
                foreach (object param in message.Params)
                  strError = strError + param.ToString() + ", ";
                // Removes the trailing ", ". For command X with parameters 1 and "a" this gives
                // "OnMessage 'X' error: 1, a". With no parameters it removes ": " and leaves
                // "OnMessage 'X' error".
                strError = strError.Substring(0, strError.Length - 2);
                Log.Write(strError);
              }
            }
            catch (Exception ex)
            {
              ProcessException(ex);
            }
          }
        }
        catch (Exception ex)
        {
          ProcessException(ex);
        }
      }

      /// <summary>Зарегистрировать метод обработки сообщения указанными командой.</summary>
      /// <param name="msgCmd">Команда сообщения.</param>
      /// <param name="msgCallback">Метод обработки сообщения.</param>
      public virtual void RegisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
      {
        // A handler already in the list, by delegate equality, is not added again. The first
        // registration for a command creates its list.
        try
        {
          List<MessageCallback> listCallbacks = null;
          if (dictCallbacks.TryGetValue(msgCmd, out listCallbacks))
          {
            if (listCallbacks.Contains(msgCallback))
              return;
            listCallbacks.Add(msgCallback);
          }
          else
          {
            listCallbacks = new List<MessageCallback>();
            listCallbacks.Add(msgCallback);
            dictCallbacks.Add(msgCmd, listCallbacks);
          }
        }
        catch (Exception ex)
        {
          ProcessException(ex);
        }
      }

      /// <summary>Снять с регистрации метод обработки сообщения по указанным команде.</summary>
      /// <param name="msgCmd">Команда сообщения.</param>
      /// <param name="msgCallback">Метод обработки сообщения.</param>
      public virtual void UnregisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
      {
        // An unknown command or an unregistered handler is a no-op. A list that becomes empty
        // stays in the dictionary.
        try
        {
          List<MessageCallback> listCallbacks = null;
          if (dictCallbacks.TryGetValue(msgCmd, out listCallbacks))
          {
            if (!listCallbacks.Contains(msgCallback))
              return;
            listCallbacks.Remove(msgCallback);
          }
        }
        catch (Exception ex)
        {
          ProcessException(ex);
        }
      }

      /// <summary>Отправить сообщение указанной командой с указанными параметрами.</summary>
      /// <param name="msgCmd">Команда сообщения.</param>
      /// <param name="objParams">Параметры сообщения.</param>
      public virtual void Send(MessageCommand msgCmd, object[] objParams)
      {
        // While disconnected the message is dropped. Serialization happens on the caller's thread,
        // but the bytes are written later by ThreadQueueSend. Each call gives the message a fresh
        // Guid.
        if (!IsConnected)
          return;

        try
        {
          NetworkMessage message = new NetworkMessage(msgCmd, objParams);
          byte[] data = message.SaveToBytesArray();
          lock (_queueSend)
            _queueSend.Enqueue(data);
        }
        catch (Exception ex)
        {
          ProcessException(ex);
        }
      }

      /// <summary>
      /// The raw overloads all end in the three-argument version. It writes straight to the stream
      /// on the calling thread and skips the send queue. Errors go to ProcessException, which may
      /// start a reconnect.
      /// </summary>
      protected void Send(byte[] bBuffer)
      {
        Send(bBuffer, bBuffer.Length);
      }

      protected void Send(byte[] bBuffer, int nLength)
      {
        Send(bBuffer, 0, nLength);
      }

      protected virtual void Send(byte[] bBuffer, int nIndex, int nLength)
      {
        try
        {
          if (IsConnected)
          {
            NetworkStream stream = _tcpClient.GetStream();
            stream.Write(bBuffer, nIndex, nLength);
          }
        }
        catch (Exception ex)
        {
          ProcessException(ex);
        }
      }

      protected virtual void OnConnect(IPEndPoint iepRemote)
      {
        try
        {
          // Three pool threads share the stop event and the queues. They must be running before
          // _fConnected is set, so that Close knows to wait for their flags.
          ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadRawReceive), null);
          ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadQueueReceive), null);
          ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadQueueSend), null);
          _fConnected = true;

          EventHandler onConnect = OnConnectCallback;
          if (onConnect != null)
            onConnect(this, EventArgs.Empty);
        }
        catch (Exception ex)
        {
          ProcessException(ex);
        }
      }

      /// <summary>
      /// Uses a 2 MiB buffer. Between passes, nIndex holds the number of leftover bytes of a
      /// partial frame that sit at the start of the buffer.
      /// </summary>
      private void ThreadRawReceive(object objParam)
      {
        try
        {
          byte[] buffer = new byte[2097152];
          NetworkStream stream = null;
          int nIndex = 0;
          int nLength = 0;

          // Polls every 50 ms. The loop exits when the stop event is set.
          while (_eventStop != null && !_eventStop.WaitOne(50, false))
          {
            if (!IsConnected)
              continue;

            // The stream is fetched once per thread. After a reconnect, a new thread fetches the
            // new client's stream.
            if (stream == null)
              stream = _tcpClient.GetStream();

            nLength = 0;
            // The thread reads only when data is available, so it never blocks and keeps seeing
            // the stop event. New bytes are appended after the leftover bytes. nLength then
            // becomes the total count and parsing restarts at 0. For example, 10 leftover bytes
            // plus 90 read gives nLength 100.
            if (stream.DataAvailable)
              nLength = stream.Read(buffer, nIndex, buffer.Length - nIndex);
            nLength += nIndex;
            nIndex = 0;

            bool fIncomplete = false;
            while (nIndex < nLength)
            {
              // Create moves nIndex past a complete frame. It returns null and leaves nIndex at
              // the frame start when the frame is incomplete or cannot be parsed.
              NetworkMessage message = NetworkMessage.Create(buffer, nLength, ref nIndex);
              if (message == null)
              {
                fIncomplete = true;
                // Moves the partial tail to the front, and nIndex becomes its length so the next
                // read appends after it. Example: with nLength 100, one complete 60-byte frame is
                // parsed, then Create fails at 60. The 40 remaining bytes move to positions 0–39
                // and nIndex becomes 40.
                if (nIndex != 0)
                {
                  int nRest = nLength - nIndex;
                  byte[] rest = new byte[nRest];
                  Array.Copy(buffer, nIndex, rest, 0, nRest);
                  Array.Copy(rest, 0, buffer, 0, nRest);
                  nIndex = nRest;
                }
                else
                {
                  // The partial frame already starts at 0, so all bytes are kept and the next read
                  // appends at nLength.
                  nIndex = nLength;
                }
                break;
              }

              // Keep-alive frames only exercise the connection and are never dispatched.
              if (message.Command != MessageCommand.KeepAlive)
                lock (_queueReceive)
                  _queueReceive.Enqueue(message);
            }

            // Every byte was consumed, so the next read starts at the beginning of the buffer.
            if (!fIncomplete)
              nIndex = 0;
          }
        }
        catch (Exception ex)
        {
          ProcessException(ex);
        }
        finally
        {
          _fReceiveStop = true;
        }
      }

      /// <summary>
      /// Each 50 ms pass drains the queue. It takes one message under the lock and dispatches it
      /// outside the lock, so ThreadRawReceive can keep enqueuing while handlers run.
      /// </summary>
      protected virtual void ThreadQueueReceive(object objParam)
      {
        try
        {
          while (_eventStop != null && !_eventStop.WaitOne(50, false))
          {
            // Checks the stop event with a zero timeout between messages, so a long backlog does
            // not delay shutdown.
            while (!_eventStop.WaitOne(0, false))
            {
              NetworkMessage message;
              lock (_queueReceive)
              {
                if (_queueReceive.Count == 0)
                  break;
                message = _queueReceive.Dequeue();
              }
              OnMessage(message);
            }
          }
        }
        catch (Exception ex)
        {
          // Errors here are only logged and do not go to ProcessException, so they never start a
          // reconnect.
          Log.Write(ex.Message);
        }
        finally
        {
          _fQueueReceiveStop = true;
        }
      }

      protected virtual void ThreadQueueSend(object objParam)
      {
        try
        {
          DateTime dtLastKeepAlive = DateTime.Now;
          while (_eventStop != null && !_eventStop.WaitOne(50, false))
          {
            // Each pass joins every pending frame into one array and writes it once. When nothing
            // is queued the write has zero length.
            _listMessages.Clear();
            lock (_queueSend)
            {
              while (_queueSend.Count > 0)
              {
                byte[] data = _queueSend.Dequeue();
                _listMessages.AddRange(data);
              }
            }

            if (IsConnected)
              Send(_listMessages.ToArray());

            // The keep-alive is written directly after the batch and bypasses the queue. Send
            // checks IsConnected itself.
            if ((DateTime.Now - dtLastKeepAlive).TotalMilliseconds >= _nKeepAlive)
            {
              NetworkMessage keepAlive = new NetworkMessage(MessageCommand.KeepAlive, new object[0]);
              Send(keepAlive.SaveToBytesArray());
              dtLastKeepAlive = DateTime.Now;
            }
          }
        }
        catch (Exception ex)
        {
          Log.Write(ex.Message);
        }
        finally
        {
          _fQueueSendStop = true;
        }
      }

      /// <summary>Вызывается при возникновении исключительной ситуации.</summary>
      /// <param name="ex">Исключительная ситуация (исключение).</param>
      protected virtual void ProcessException(Exception ex)
      {
        // Walks the InnerException chain to find a SocketException wrapped at any depth.
        while (ex != null && !(ex is SocketException))
          ex = ex.InnerException;

        SocketException sockEx = ex as SocketException;
        if (sockEx != null)
        {
          switch (sockEx.ErrorCode)
          {
            // 10053 and 10054 are the Windows socket errors for a connection aborted locally and
            // one reset by the peer.
            case 10053:
            case 10054:
              EventHandler onDisconnect = OnDisconnectCallback;
              if (onDisconnect != null)
                onDisconnect(this, EventArgs.Empty);

              // Reconnect calls Close, and Close waits for the worker stop flags. This method can
              // run on a worker before that worker's finally block sets its flag, so calling
              // Reconnect inline there would wait on itself. A separate thread avoids that.
              Thread thread = new Thread(new ThreadStart(delegate { Reconnect(); }));
              thread.Start();
              return;

            default:
              Log.Write(sockEx);
              return;
          }
        }

        Log.Write(ex);
      }

      protected static void BroadcastOnLocalInterfaces(byte[] bBuffer, int nPort)
      {
        // By default the broadcast tries 5 consecutive ports.
        BroadcastOnLocalInterfaces(bBuffer, nPort, 5);
      }

      protected static void BroadcastOnLocalInterfaces(byte[] bBuffer, int nPort, int nTryNextPorts)
      {
        foreach (IPAddress address in GetLocalIPAddresses())
        {
          long nAddress = BitConverter.ToUInt32(address.GetAddressBytes(), 0);
          nAddress |= 4278190080L;
          IPAddress broadcastAddress = new IPAddress(nAddress);
          Broadcast(bBuffer, broadcastAddress, nPort, nTryNextPorts);
        }
      }

      protected static void Broadcast(byte[] bBuffer, IPAddress ipAddress, int nPort, int nTryNextPorts)
      {
        // Uses one UDP socket with broadcast enabled. The same payload goes to nTryNextPorts
        // consecutive ports, so nPort 5000 with 5 tries covers 5000 to 5004.
        Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
        for (int nCurrentPort = nPort; nCurrentPort < nPort + nTryNextPorts; nCurrentPort++)
        {
          IPEndPoint iep = new IPEndPoint(ipAddress, nCurrentPort);
          EndPoint ep = iep;
          socket.SendTo(bBuffer, ep);
          Log.Write("Server: broadcasting " + bBuffer.Length + " byte(s) to " + iep.ToString());
        }
      }

      /// <summary>Получить IP-адреса локальных сетевых интерфейсов.</summary>
      /// <returns>IP-адреса сетевых интерфейсов.</returns>
      protected static IPAddress[] GetLocalIPAddresses()
      {
        // Keeps only IPv4 addresses from every adapter that ToolHelp.GetLocalAdaptersInfo reports.
        // An empty result means nothing is broadcast.
        List<IPAddress> listAddresses = new List<IPAddress>();
        List<IpAdapterInfo> listAdapters = ToolHelp.GetLocalAdaptersInfo();
        foreach (IpAdapterInfo adapter in listAdapters)
        {
          foreach (IPAddress address in adapter.IpAddressList)
          {
            if (address.AddressFamily == AddressFamily.InterNetwork)
              listAddresses.Add(address);
          }
        }
        return listAddresses.ToArray();
      }
    }

    /// <summary>
    /// The typed properties cast the stored endpoints. A null endpoint stays null, and an endpoint
    /// that is not an IPEndPoint throws InvalidCastException.
    /// </summary>
    public class ConnectEventArgs : EventArgs
    {
      public EndPoint LocalEndPoint;
      public EndPoint RemoteEndPoint;

      public IPEndPoint LocalIPEndPoint
      {
        get { return (IPEndPoint)LocalEndPoint; }
      }

      public IPEndPoint RemoteIPEndPoint
      {
        get { return (IPEndPoint)RemoteEndPoint; }
      }

      public ConnectEventArgs()
      {
      }

      public ConnectEventArgs(EndPoint localEndPoint, EndPoint remoteEndPoint)
      {
        LocalEndPoint = localEndPoint;
        RemoteEndPoint = remoteEndPoint;
      }
    }

    namespace Client
    {
      /// <summary>TCP-клиент.</summary>
      public class Tcp : Base
      {
        /// <summary>Сокет для приёма широковещательных сетевых сообщений, отсылаемых сервером при наличии связи.</summary>
        private Socket _sockBroadcast;
        /// <summary>
        /// UDP port where the client waits for the server's broadcast. Connect sets it, and every
        /// Reconnect binds to it again.
        /// </summary>
        private int _nBroadcastListenPort;
        /// <summary>
        /// Held by OnReceiveFrom while it reads the datagram and connects.
        /// </summary>
        private object _objLocker = new object();

        /// <summary>
        /// base.Reconnect calls the virtual Close. This class's Close override releases the old
        /// broadcast socket, so the same port can be bound again here. The TCP connection is made
        /// later in OnReceiveFrom. Only the first 4 bytes of the 520-byte buffer are read.
        /// </summary>
        protected override bool Reconnect()
        {
          if (!base.Reconnect())
            return false;

          try
          {
            _bBuffer = new byte[520];
            IPEndPoint iep = new IPEndPoint(IPAddress.Any, _nBroadcastListenPort);
            EndPoint ep = iep;
            _sockBroadcast = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            _sockBroadcast.Bind(ep);
            _sockBroadcast.BeginReceiveFrom(_bBuffer, 0, _bBuffer.Length, SocketFlags.None, ref ep, new AsyncCallback(OnReceiveFrom), ep);
            Log.Write("Client: listening for broadcast message on port " + ep);
            return true;
          }
          catch (Exception ex)
          {
            ProcessException(ex);
            return false;
          }
        }

        /// <summary>
        /// Skips discovery and connects to the loopback address on the given port on the calling
        /// thread. Any failure returns false and nothing is logged.
        /// </summary>
        public bool ConnectLocal(int nPort)
        {
          if (!base.Reconnect())
            return false;

          try
          {
            IPEndPoint iep = new IPEndPoint(IPAddress.Loopback, nPort);
            _tcpClient = new TcpClient();
            _tcpClient.Connect(iep);
            OnConnect(iep);
            return true;
          }
          catch
          {
            return false;
          }
        }

        /// <summary>
        /// Returns true as soon as the client is listening for the broadcast, not once it is
        /// connected.
        /// </summary>
        public bool Connect(int nBroadcastListenPort)
        {
          _nBroadcastListenPort = nBroadcastListenPort;
          return Reconnect();
        }

        /// <summary>
        /// Base.Close runs first, so workers stop and the disconnect event fires before the UDP
        /// socket closes. A receive callback that runs after the field is cleared returns at its
        /// null check.
        /// </summary>
        public override bool Close()
        {
          if (!base.Close())
            return false;

          if (_sockBroadcast != null)
          {
            _sockBroadcast.Close();
            _sockBroadcast = null;
          }
          return true;
        }

        private void OnReceiveFrom(IAsyncResult ar)
        {
          EndPoint epRemote = (EndPoint)ar.AsyncState;
          try
          {
            lock (_objLocker)
            {
              if (_sockBroadcast == null)
                return;

              int nReceived = _sockBroadcast.EndReceiveFrom(ar, ref epRemote);
              if (nReceived < 4)
              {
                EndPoint epNext = new IPEndPoint(IPAddress.Any, 0);
                _sockBroadcast.BeginReceiveFrom(_bBuffer, 0, _bBuffer.Length, SocketFlags.None, ref epNext, new AsyncCallback(OnReceiveFrom), epNext);
                return;
              }

              byte[] data = new byte[nReceived];
              Array.Copy(_bBuffer, data, nReceived);
              int nServerPort = BitConverter.ToInt32(data, 0);

              IPEndPoint iepServer = (IPEndPoint)epRemote;
              iepServer = new IPEndPoint(iepServer.Address, nServerPort);
              _tcpClient = new TcpClient();
              _tcpClient.Connect(iepServer);
              OnConnect(iepServer);

              // The MTU is only written to the log.
              int nMTU = Common.GetPathMTU(iepServer.Address);
              Log.Write("Client: connected to " + iepServer.ToString() + ", path MTU is " + nMTU);
            }
          }
          catch (Exception ex)
          {
            ProcessException(ex);
          }
        }
      }
    }

    /// <summary>
    /// Compress copies the slice unchanged. Index 2 and length 3 of a 10-byte buffer return bytes 2
    /// to 4.
    /// </summary>
    public static class Common
    {
      /// <summary>Преобразовать двоичные данные из буфера.</summary>
      /// <param name="bBuffer">Двоичный буфер.</param>
      /// <param name="nIndex">Индекс начала фрагмента данных.</param>
      /// <param name="nLength">Длина фрагмента данных.</param>
      /// <returns>Преобразованные данные.</returns>
      public static byte[] Compress(byte[] bBuffer, int nIndex, int nLength)
      {
        byte[] result = new byte[nLength];
        Array.Copy(bBuffer, nIndex, result, 0, result.Length);
        return result;
      }

      /// <summary>Определить MTU пути до указанного IP-адреса.</summary>
      /// <param name="address">Адрес, до которого определяется MTU пути.</param>
      /// <returns>Значение MTU пути.</returns>
      public static int GetPathMTU(IPAddress address)
      {
        // Passes a default timeout of 5000 ms.
        return GetPathMTU(address, 5000);
      }

      /// <summary>Определить MTU пути до указанного IP-адреса.</summary>
      /// <param name="address">Адрес, до которого определяется MTU пути.</param>
      /// <param name="nTimeout">Таймаут ожидания ответа, мс.</param>
      /// <returns>Значение MTU пути.</returns>
      public static int GetPathMTU(IPAddress address, int nTimeout)
      {
        // Returns 1450 whatever the address and timeout.
        return 1450;
      }
    }

    /// <summary>
    /// One protocol unit. The wire layout is a 4-byte command, a 16-byte Guid, 4-byte flags, a
    /// 4-byte length of the parameter block, then each parameter as a 4-byte length followed by
    /// UTF-16 text. BitConverter uses host byte order, so both ends must share it.
    /// </summary>
    public class NetworkMessage
    {
      private MessageCommand _command;
      private Guid _id;
      private uint _flags;
      private ArrayList _params;

      public MessageCommand Command
      {
        get { return _command; }
        set { _command = value; }
      }

      public Guid Id
      {
        get { return _id; }
        set { _id = value; }
      }

      public uint Flags
      {
        get { return _flags; }
        set { _flags = value; }
      }

      public ArrayList Params
      {
        get { return _params; }
        set { _params = value; }
      }

      /// <summary>
      /// Each message built this way gets a new random Id.
      /// </summary>
      public NetworkMessage(MessageCommand msgCmd, params object[] objParams)
        : this(msgCmd, Guid.NewGuid(), objParams)
      {
      }

      public NetworkMessage(MessageCommand msgCmd, Guid msgId, params object[] objParams)
        : this()
      {
        Command = msgCmd;
        Id = msgId;
        // The array is copied into an ArrayList. A null array passed explicitly makes the
        // ArrayList constructor throw ArgumentNullException.
        Params = new ArrayList(objParams);
      }

      public NetworkMessage()
      {
      }

      /// <summary>
      /// Reads parameters as UTF-16 text in which every parameter ends with a NUL character. Text
      /// after the last NUL is ignored, so "a\0b\0c" yields "a" and "b". Flags stay 0.
      /// </summary>
      public NetworkMessage(MessageCommand msgCmd, byte[] bParams, int nIndex, int nLength)
      {
        Command = msgCmd;
        Id = Guid.NewGuid();
        string strParams = Encoding.Unicode.GetString(bParams, nIndex, nLength);
        int nStart = 0;
        ArrayList listParams = new ArrayList();
        int nEnd = strParams.IndexOf('\0');
        while (nEnd != -1)
        {
          string strParam = strParams.Substring(nStart, nEnd - nStart);
          object param = Alnotor.Warehouse.Compact.DataExchanging.LoadObjectFromString(strParam);
          listParams.Add(param);
          nStart = nEnd + 1;
          nEnd = strParams.IndexOf('\0', nStart);
        }
        Params = listParams;
      }

      /// <summary>
      /// Parses one frame starting at nIndex, reading the 28-byte header at fixed offsets. It
      /// returns null with nIndex unchanged when the body has not fully arrived or the data is
      /// malformed. The caller then keeps the bytes and tries again after the next read.
      /// </summary>
      public static NetworkMessage Create(byte[] bBuffer, int nBufferSize, ref int nIndex)
      {
        int nStartIndex = nIndex;
        try
        {
          NetworkMessage message = new NetworkMessage();
          message.Command = (MessageCommand)BitConverter.ToInt32(bBuffer, nIndex);
          nIndex += 4;

          byte[] guidBytes = new byte[16];
          Array.Copy(bBuffer, nIndex, guidBytes, 0, guidBytes.Length);
          nIndex += guidBytes.Length;
          message.Id = new Guid(guidBytes);

          message.Flags = BitConverter.ToUInt32(bBuffer, nIndex);
          nIndex += 4;

          int nParamsLength = BitConverter.ToInt32(bBuffer, nIndex);
          nIndex += 4;

          // A negative block length is malformed. It is logged through the catch below, and null
          // is returned.
          if (nParamsLength < 0)
            throw new FormatException("Invalid message parameters length: " + nParamsLength);

          // The body is not complete yet. Example: the header says 100 bytes but only 60 follow
          // it, so nIndex is reset and null returned.
          if (nBufferSize - nIndex < nParamsLength)
          {
            nIndex = nStartIndex;
            return null;
          }

          ArrayList listParams = new ArrayList();
          int nParamsEnd = nIndex + nParamsLength;
          while (nIndex < nParamsEnd)
          {
            // Each parameter's length is checked against the bytes left in the block, so a
            // parameter cannot read into the next frame.
            if (nParamsEnd - nIndex < 4)
              throw new FormatException("Truncated message parameter header");
            int nParamLength = BitConverter.ToInt32(bBuffer, nIndex);
            nIndex += 4;
            if (nParamLength < 0 || nParamLength > nParamsEnd - nIndex)
              throw new FormatException("Invalid message parameter length: " + nParamLength);
            byte[] paramBytes = new byte[nParamLength];
            Array.Copy(bBuffer, nIndex, paramBytes, 0, paramBytes.Length);
            nIndex += nParamLength;
            string strParam = Encoding.Unicode.GetString(paramBytes, 0, paramBytes.Length);

            object param;
            try
            {
              param = Alnotor.Warehouse.Compact.DataExchanging.LoadObjectFromString(strParam);
            }
            catch (SerializationException ex)
            {
              // A parameter that fails to deserialize becomes its error message string, so the
              // rest of the message still arrives. Any other exception drops the whole frame.
              param = ex.Message;
            }
            listParams.Add(param);
          }

          message.Params = listParams;
          return message;
        }
        catch (Exception ex)
        {
          Log.Write(ex);
          // On any failure the caller sees nIndex where it started.
          nIndex = nStartIndex;
          return null;
        }
      }

      /// <summary>
      /// Writes the layout that Create reads. The command is written from a uint and read back as
      /// an int, with the same 4 bits-pattern. Example: one parameter serialized as "ab" is 4
      /// UTF-16 bytes, so the block is 4+4=8 bytes and the frame is 4+16+4+4+8=36 bytes.
      /// </summary>
      public byte[] SaveToBytesArray()
      {
        List<byte> listData = new List<byte>();
        listData.AddRange(BitConverter.GetBytes((uint)Command));
        listData.AddRange(Id.ToByteArray());
        listData.AddRange(BitConverter.GetBytes(Flags));

        List<byte> listParams = new List<byte>();
        foreach (object param in Params)
        {
          string strParam = Alnotor.Warehouse.Compact.DataExchanging.SaveObjectToString(param);
          byte[] paramBytes = Encoding.Unicode.GetBytes(strParam);
          listParams.AddRange(BitConverter.GetBytes(paramBytes.Length));
          listParams.AddRange(paramBytes);
        }

        listData.AddRange(BitConverter.GetBytes(listParams.Count));
        listData.AddRange(listParams);
        return listData.ToArray();
      }

      public override string ToString()
      {
        return Command.ToString();
      }

      /// <summary>Упаковывает и возвращает сетевое сообщение в формате массива байт.</summary>
      /// <returns>Упакованное сетевое сообщение в формате массива байт.</returns>
      public byte[] GetData()
      {
        return SaveToBytesArray();
      }
    }

    namespace Server
    {
      /// <summary>TCP-сервер.</summary>
      public class Tcp : Base
      {
        /// <summary>Прослушиваемый TCP-сокет (listener).</summary>
        private TcpListener _tcpListener;
        /// <summary>
        /// TCP port the server accepts on. It is also the 4-byte payload of each broadcast.
        /// </summary>
        private int _nListenPort;
        /// <summary>
        /// First UDP port the broadcast goes to. The next four ports are tried as well.
        /// </summary>
        private int _nBroadcastPort;
        /// <summary>
        /// Hides the base field. AcceptThread sets it when it keeps a client, Broadcast and
        /// AcceptThread read it, and Close clears it.
        /// </summary>
        private bool _fConnected;

        /// <summary>
        /// Closes, starts the accept thread and broadcasts. The result says whether a client
        /// connected during the broadcast window.
        /// </summary>
        protected override bool Reconnect()
        {
          if (!base.Reconnect())
            return false;
          if (!Listen())
            return false;
          return Broadcast();
        }

        /// <summary>Разослать широковещательный пакет с номером порта сервера.</summary>
        private bool Broadcast()
        {
          // Runs up to 3 rounds one second apart, each round covering every interface and 5 ports.
          // It stops early once AcceptThread sets _fConnected. The caller is blocked for up to
          // about 3 s with a wait cursor shown. It returns false if no client came, but the accept
          // thread keeps listening.
          try
          {
            byte[] data = BitConverter.GetBytes(_nListenPort);
            Cursor.Current = Cursors.WaitCursor;
            int nTries = 3;
            while (!_fConnected && nTries != 0)
            {
              BroadcastOnLocalInterfaces(data, _nBroadcastPort);
              nTries--;
              Thread.Sleep(1000);
            }
            Cursor.Current = Cursors.Default;
            return _fConnected;
          }
          catch (Exception ex)
          {
            ProcessException(ex);
            return false;
          }
        }

        /// <summary>Начать прослушивание на прослушиваемом сокете.</summary>
        private bool Listen()
        {
          try
          {
            // Returns true as soon as the thread is queued, before the listener has started.
            ThreadPool.QueueUserWorkItem(new WaitCallback(AcceptThread), null);
            return true;
          }
          catch (Exception ex)
          {
            ProcessException(ex);
            return false;
          }
        }

        /// <summary>
        /// Runs until Close stops the listener and sets the field to null. The blocked
        /// AcceptTcpClient then throws, the catch leaves tcpClient null, and the loop condition
        /// ends. While a client is kept, further connections are closed at once. A connection is
        /// kept only when its local and remote IP addresses are equal, as with a loopback link
        /// where both are 127.0.0.1.
        /// </summary>
        private void AcceptThread(object objParam)
        {
          IPEndPoint iep = new IPEndPoint(IPAddress.Any, _nListenPort);
          Log.Write("Server: listening on port " + _nListenPort);
          _tcpListener = new TcpListener(iep);
          _tcpListener.Start();

          while (_tcpListener != null)
          {
            TcpClient tcpClient = null;
            try
            {
              tcpClient = _tcpListener.AcceptTcpClient();
            }
            catch
            {
            }

            if (tcpClient == null)
              continue;
            if (_fConnected)
            {
              tcpClient.Close();
              continue;
            }
            _tcpClient = tcpClient;

            if (_tcpClient != null)
            {
              if (!object.Equals(((IPEndPoint)_tcpClient.Client.LocalEndPoint).Address, ((IPEndPoint)_tcpClient.Client.RemoteEndPoint).Address))
              {
                _tcpClient.Close();
                _tcpClient = null;
                continue;
              }

              _fConnected = true;
              iep = (IPEndPoint)_tcpClient.Client.RemoteEndPoint;
              int nMTU = Common.GetPathMTU(iep.Address);
              Log.Write("Server: client connected from " + iep.ToString() + ", path MTU is " + nMTU);
              OnConnect(iep);
            }
          }
        }

        /// <summary>
        /// Accepts connections without any broadcast. Returns true once the accept thread is
        /// queued.
        /// </summary>
        public bool StartLocal(int nListenPort)
        {
          _nListenPort = nListenPort;
          if (!base.Reconnect())
            return false;
          return Listen();
        }

        /// <summary>
        /// Both ports must be stored before Reconnect, which reads them in Listen and Broadcast.
        /// </summary>
        public bool Start(int nListenPort, int nBroadcastPort)
        {
          _nListenPort = nListenPort;
          _nBroadcastPort = nBroadcastPort;
          return Reconnect();
        }

        public override bool Close()
        {
          // Base.Close runs first. Clearing _tcpListener afterwards is what ends the AcceptThread
          // loop.
          if (!base.Close())
            return false;

          if (_tcpListener != null)
          {
            _tcpListener.Stop();
            _tcpListener = null;
          }
          _fConnected = false;
          return true;
        }
      }
    }
  }

  namespace Warehouse
  {
    namespace Compact
    {
      /// <summary>
      ///  Если наследуемый класс помечен этим атрибутом, изменения его полей отслеживаться не будут.
      /// </summary>
      public class SkipTrackingChanges : Attribute
      {
        public SkipTrackingChanges()
        {
        }
      }

      /// <summary>
      /// Static registry of objects to watch. _dictHashes maps an object's hash code to a weak
      /// GCHandle, and _dictObjects maps that handle to a callback and parameter. Once a second a
      /// tracker thread frees handles whose objects were collected, then polls each live object on
      /// its own new thread. Change events come back through ChangeTracking_OnChange.
      /// </summary>
      public static class FieldChangesTracker
      {
        private static ManualResetEvent _eventStop = new ManualResetEvent(false);
        /// <summary>
        /// Keyed by GetHashCode, so a second object with the same hash code as a registered one is
        /// ignored by Add.
        /// </summary>
        private static ThreadSafeDictionary<int, GCHandle> _dictHashes = new ThreadSafeDictionary<int, GCHandle>();
        private static ThreadSafeDictionary<GCHandle, ChangeInfo> _dictObjects = new ThreadSafeDictionary<GCHandle, ChangeInfo>();
        private static bool _fRunning = false;

        /// <summary>
        /// Null counts as primitive, as do strings, enums, decimal and DateTime. An int gives true
        /// and a List gives false.
        /// </summary>
        public static bool IsPrimitive(object obj)
        {
          if (obj == null)
            return true;
          if (obj.GetType().IsPrimitive)
            return true;
          if (obj is string)
            return true;
          if (obj is Enum)
            return true;
          if (obj is decimal)
            return true;
          if (obj is DateTime)
            return true;
          return false;
        }

        public static bool IsPrimitive(Type type)
        {
          // A null type counts as primitive, and so does the Enum base type itself.
          if (type == null)
            return true;
          if (type.IsPrimitive)
            return true;
          if (type == typeof(string))
            return true;
          if (type == typeof(Enum) || type.IsEnum)
            return true;
          if (type == typeof(decimal))
            return true;
          if (type == typeof(DateTime))
            return true;
          return false;
        }

        public static void Run()
        {
          // A call while the tracker is already running does nothing.
          if (_fRunning)
            return;
          _fRunning = true;
          Thread thread = new Thread(new ThreadStart(FieldChangesTrackerThread));
          thread.Name = "FieldChangesTracker";
          thread.Start();
        }

        public static void Stop()
        {
          // The tracker thread leaves its loop at its next one-second wait.
          _fRunning = false;
          if (_eventStop != null)
            _eventStop.Set();
        }

        /// <summary>
        ///  Добавить объект в список отслеживаемых.
        /// </summary>
        /// <param name="objObject"> Объект, изменения полей которого нужно отследить.
        ///              </param>
        /// <param name="OnFieldChange"> Метод обратного вызова для вызова при изменении полей объекта.
        ///              </param>
        /// <param name="objParam"> Параметр, передаваемый в метод обратного вызова при изменении полей объекта.
        ///              </param>
        public static void Add(object objObject, OnFieldChangeCallback OnFieldChange, object objParam)
        {
          // Objects that are not ObjectFieldsChangeTracking, and hash codes already registered,
          // are ignored. The weak handle lets the object be collected even while it is registered.
          // The hash entry is added before the IsTracking check. An object that is already
          // tracking therefore gets a hash entry but no event subscription and no callback entry.
          if (!(objObject is ObjectFieldsChangeTracking))
            return;

          int nHash = objObject.GetHashCode();
          GCHandle handle;
          if (_dictHashes.TryGetValue(nHash, out handle))
            return;

          handle = GCHandle.Alloc(objObject, GCHandleType.Weak);
          _dictHashes.Add(nHash, handle);

          ObjectFieldsChangeTracking tracking = (ObjectFieldsChangeTracking)objObject;
          if (tracking.IsTracking)
            return;

          tracking.OnChange += new OnChangeCallback(ChangeTracking_OnChange);

          ChangeInfo info = default(ChangeInfo);
          info.callback = OnFieldChange;
          info.param = objParam;
          _dictObjects.Add(handle, info);
        }

        /// <summary>
        ///  Убрать объект из списка отслеживаемых.
        /// </summary>
        /// <param name="objObject"> Объект, изменения полей которого нужно отследить.
        ///              </param>
        public static bool Remove(object objObject)
        {
          // Returns false for null or an unknown object. Otherwise it frees the handle and removes
          // both entries. The result says whether a callback entry existed, which is false for an
          // object added while it was already tracking.
          if (objObject == null)
            return false;

          int nHash = objObject.GetHashCode();
          GCHandle handle;
          if (!_dictHashes.TryGetValue(nHash, out handle))
            return false;

          bool fRemoved = _dictObjects.Remove(handle);
          handle.Free();
          _dictHashes.Remove(nHash);
          return fRemoved;
        }

        /// <summary>
        ///  Следит за объектами отслеживаемыми объекта на предмет измнения полей.
        /// </summary>
        private static void FieldChangesTrackerThread()
        {
          // Wakes every 1000 ms. The keys are copied to an array first, so entries can be removed
          // while the array is walked. Handles of collected objects are removed and freed, but
          // their hash entries stay.
          while (_eventStop != null && !_eventStop.WaitOne(1000, false))
          {
            GCHandle[] handles = System.Linq.Enumerable.ToArray<GCHandle>(_dictObjects.Keys);
            for (int i = 0; i < handles.Length; i++)
            {
              if (handles[i].Target == null)
              {
                _dictObjects.Remove(handles[i]);
                handles[i].Free();
              }
            }

            foreach (KeyValuePair<GCHandle, ChangeInfo> pair in _dictObjects)
            {
              object objObject = pair.Key.Target;
              if (objObject == null)
                continue;

              ObjectFieldsChangeTracking ofct = (ObjectFieldsChangeTracking)objObject;
              // Starts a new thread per live object on every pass. The first pass calls
              // StartTracking, and later passes call GetChanges.
              Thread thread = new Thread(new ThreadStart(delegate
              {
                if (!ofct.IsTracking)
                  ofct.StartTracking(objObject);
                else
                  ofct.GetChanges();
              }));
              thread.Name = "Tracking: " + objObject.ToString();
              thread.Start();
            }
          }
        }

        /// <summary>
        ///  Обработка событий об изменении полей в объектах.
        /// </summary>
        /// <param name="dictFields"> Словарь с ключами, соответствующими имени измененного поля, и значениями - соответствующими новым значениям.
        ///              </param>
        /// <param name="objParam"> Параметр передаваемый методу обратного вызова.
        ///              </param>
        private static void ChangeTracking_OnChange(Dictionary<string, object> dictFields, object objParam)
        {
          // Finds the registration by objParam's hash code, so objParam must be the tracked object
          // or one with the same hash. Changes for unregistered objects are dropped.
          int nHash = objParam.GetHashCode();
          GCHandle handle;
          if (!_dictHashes.TryGetValue(nHash, out handle))
            return;

          ChangeInfo info;
          if (!_dictObjects.TryGetValue(handle, out info))
            return;

          if (info.callback != null)
            info.callback(objParam, dictFields, info.param);
        }

        /// <summary>
        /// Receives the tracked object, a map from changed field names to new values, and the
        /// parameter given to Add.
        /// </summary>
        public delegate void OnFieldChangeCallback(object objObject, Dictionary<string, object> dictFields, object objParam);

        /// <summary>
        /// Holds the callback and parameter stored for each weak handle.
        /// </summary>
        private struct ChangeInfo
        {
          public OnFieldChangeCallback callback;
          public object param;
        }
      }
    }
  }
}
