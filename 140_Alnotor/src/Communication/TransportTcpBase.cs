/*
 * Moves length-prefixed byte frames over a TCP stream that derived classes open. Send writes a
 * 4-byte little-endian length and then the payload, and the receive loops read the same framing
 * and pass each payload to Out. Activate starts either three pool threads (a raw reader filling
 * _queueRaw, a dispatcher draining it, and a connection watcher) or a single reader that
 * dispatches inline. Every loop checks _eventStop each millisecond and stops once it is set;
 * _OnDisconnect sets it before raising OnDisconnect, and Activate resets it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Alnotor.Network;

namespace Alnotor.Communication
{
    /// <summary>
    /// Represents a transport protocol class for the TCP/IP protocol.
    /// </summary>
    public abstract class TransportTcpBase : Node, ITransport
    {
        /// <summary>
        /// Specifies whether it executed in multilost mode or not.
        /// </summary>
        private const Boolean PROCESS_DATA_ASYNC = false;

        /// <summary>
        /// The input data type.
        /// </summary>
        private static readonly Type TYPE_IN = typeof(byte[]);
        /// <summary>
        /// The output data type.
        /// </summary>
        private static readonly Type TYPE_OUT = typeof(bool);

        #region Members

        /// <summary>
        /// The GUID of the node.
        /// </summary>
        private static readonly Guid ID = new Guid("{75F62EAB-BE86-4263-8CBF-758D87473D12}");

        /// <summary>
        /// Gets the GUID of the node.
        /// </summary>
        public abstract override Guid Id
        {
            get;
        }

        /// <summary>
        /// Occurred on connection.
        /// </summary>
        public event OnConnectCallback OnConnect;

        /// <summary>
        /// Invokes when the node is connecting.
        /// </summary>
        /// <returns></returns>
        protected Boolean _OnConnect()
        {
            // With no subscriber, connecting counts as success; otherwise the last handler's
            // return value decides.
            if (OnConnect != null)
                return OnConnect();

            return true;
        }

        /// <summary>
        /// Occurred on disconnection.
        /// </summary>
        public event OnDisconnectCallback OnDisconnect;

        /// <summary>
        /// Invokes when the node is disconnecting.
        /// </summary>
        /// <returns></returns>
        protected Boolean _OnDisconnect()
        {
            // The stop event is set first, so every polling loop ends even if a handler throws or
            // blocks.
            if (!_eventStop.Set())
                return false;

            if (OnDisconnect != null)
                return OnDisconnect();

            return true;
        }

        /// <summary>
        /// Gets the endpoint.
        /// </summary>
        protected EndpointTcp _endpoint;

        /// <summary>
        /// Gets the boolean value indicating connection status or not.
        /// </summary>
        public Boolean IsConnected
        {
            // Socket.Connected reports the state as of the last I/O operation. It can stay true
            // after the peer has gone until a read or write fails, which is why ThreadIsConnected
            // probes more actively.
            get { return _client != null && _client.Client.Connected; }
        }

        /// <summary>
        /// Gets a TCP/IP listener on the network.
        /// </summary>
        protected TcpListener _listener;
        /// <summary>
        /// Gets a reference to TCP/IP for client connections.
        /// </summary>
        protected TcpClient _client;

        /// <summary>
        /// Gets the base Stream class of network data.
        /// </summary>
        protected NetworkStream _stream;

        /// <summary>
        /// the event that signals the fact that the connection was closed.
        /// </summary>
        protected ManualResetEvent _eventStop = new ManualResetEvent(false);

        /// <summary>
        /// the queue of transmitted messages.
        /// </summary>
        protected Queue<byte[]> _queueRaw = new Queue<byte[]>();

        /// <summary>
        /// Gets the boolean value indicating two-way data passing or not.
        /// </summary>
        public override bool IsTwoWay
        {
            get { return false; }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// "Initializes a newly created TransportTcpBase."
        /// </summary>
        public TransportTcpBase(IEndpoint endpoint)
            : base(TYPE_IN, TYPE_OUT)
        {
            // Only EndpointTcp is accepted; any other endpoint, including null, throws
            // ArgumentException.
            if (!(endpoint is EndpointTcp))
                throw new ArgumentException("endpoint");

            _endpoint = (EndpointTcp)endpoint;
        }

        #endregion

        #region ITransport

        /// <summary>
        /// Activates or initializes a node or transport mode to be able to transfer messages.
        /// </summary>
        /// <param name="fAsync">If it is false, the current thread will block until it completes.</param>
        /// <returns></returns>
        public virtual Boolean Activate(Boolean fAsync)
        {
            // Reset before the threads start; otherwise a stop left set by an earlier disconnect
            // would end the new loops at once.
            _eventStop.Reset();

            // Both branches return immediately and do their reading on pool threads. The
            // asynchronous branch separates reading from dispatch through _queueRaw, so a slow Out
            // does not stall the socket reader, and it adds the connection watcher.
            if (fAsync)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadRawReceive), null);
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadMessageReceive), null);

                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadIsConnected), null);
            }
            else
            {
                // Synchronous mode reads and dispatches on one thread and starts no watcher, so
                // nothing in this class calls _OnDisconnect when the peer drops.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadReceive), null);
            }

            return true;
        }

        /// <summary>
        /// Deactivates a node or transport mode that prevents information processing.
        /// </summary>
        /// <returns></returns>
        public virtual Boolean Deactivate()
        {
            // Raising the disconnect first sets _eventStop, so the loops stop at their next check
            // before the stream and socket are closed.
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
        #endregion

        #region Transport
        //отправка данных
        /// <summary>
        /// Passes the bytes of data to the next node.
        /// </summary>
        /// <param name="obj">Source bytes.</param>
        /// <returns></returns>
        public override object In(object obj)
        {
            // Returns Send's bool, which matches the declared bool output type.
            Byte[] arr = (Byte[])obj;
            return Send(arr, 0, arr.Length);
        }

        /// <summary>
        /// Sends all data specified.
        /// </summary>
        /// <param name="arr">Source bytes.</param>
        /// <param name="index">The data start index in the array.</param>
        /// <param name="count">A size of transmitted data.</param>
        /// <returns></returns>
        public bool Send(Byte[] arr, Int32 index, Int32 count)
        {
            try
            {
                // The writer is left undisposed, because disposing a BinaryWriter closes the
                // underlying stream. A 3-byte payload is framed as 03 00 00 00 followed by the 3
                // bytes. The UTF8 argument affects only string writes, and none are made here.
                BinaryWriter bw = new BinaryWriter(_stream, System.Text.Encoding.UTF8);
                bw.Write(count);
                bw.Write(arr, index, count);

                return true;
            }
            catch (Exception ex)
            {
                // Any failure is reported as false, including a null _stream before activation or
                // a closed connection.
                return false;
            }
        }

        /// <summary>
        /// Provides a queue of messages,
        /// each message is a thread.
        /// </summary>
        /// <param name="objParam"></param>
        private void ThreadMessageDelivery(Object objParam)
        {
            Byte[] arr = (Byte[])objParam;

            Out(arr);
        }

        /// <summary>
        /// Represents a message queue.
        /// </summary>
        /// <param name="objParam"></param>
        protected void ThreadMessageReceive(Object objParam)
        {
            // Waits one millisecond per pass. The continue leaves the lock and returns to the
            // wait, so an empty queue costs one wakeup per millisecond.
            while (!_eventStop.WaitOne(1, false))
            {
                Byte[] arrBytes = null;

                lock (_queueRaw)
                {
                    if (_queueRaw.Count == 0)
                        continue;

                    // Frames are dispatched one at a time in arrival order. Out runs outside the
                    // lock, so the reader can keep queuing frames meanwhile.
                    arrBytes = _queueRaw.Dequeue();
                }

                Out(arrBytes);
            }
        }

        //прием сырых данных компонуем сообщения, запускаем асинхронный лоадер
        /// <summary>
        /// Collects a queue with messages.
        /// </summary>
        /// <param name="objParam"></param>
        protected void ThreadRawReceive(Object objParam)
        {
            while (!_eventStop.WaitOne(1, false))
            {
                // Checking DataAvailable avoids blocking in ReadInt32 when nothing has arrived,
                // which keeps the loop responsive to _eventStop. The BinaryReader made for each
                // frame is not disposed, since that would close the stream.
                if (_stream.DataAvailable)
                {
                    try
                    {
                        BinaryReader br = new BinaryReader(_stream, System.Text.Encoding.UTF8);
                        // Reads the 4-byte length prefix that Send writes on the other end.
                        Int32 count = br.ReadInt32();
                        Byte[] arrData = ReadFrame(br, count);

                        lock (_queueRaw)
                        {
                            _queueRaw.Enqueue(arrData);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed frame is logged, and the loop keeps polling.
                        Log.Write(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Represents the connection.
        /// </summary>
        /// <param name="objParam"></param>
        private void ThreadReceive(Object objParam)
        {
            // One reader serves the whole loop. Frames are passed to Out on this same thread, so
            // the next frame is not read until Out returns.
            BinaryReader br = new BinaryReader(_stream, System.Text.Encoding.UTF8);
            while (!_eventStop.WaitOne(1, false))
            {
                if (_stream.DataAvailable)
                {
                    try
                    {
                        Int32 count = br.ReadInt32();
                        Byte[] arrData = ReadFrame(br, count);
                        Out(arrData);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a frame body of the specified length, growing the buffer as data arrives.
        /// </summary>
        /// <param name="br">The reader of the network stream.</param>
        /// <param name="count">The length of the frame body.</param>
        /// <returns></returns>
        private static Byte[] ReadFrame(BinaryReader br, Int32 count)
        {
            // A negative length from the wire is rejected before anything is allocated.
            if (count < 0)
                throw new ArgumentOutOfRangeException("count");

            MemoryStream ms = new MemoryStream();
            // The chunk is at most 4096 bytes, and the MemoryStream grows only with data actually
            // received, so a large claimed length is not allocated up front. Example: count 10000
            // reads at most 4096, 4096 and then 1808 bytes; count 0 skips the loop and returns an
            // empty array.
            Byte[] arrChunk = new Byte[Math.Min(count, 4096)];
            while (ms.Length < count)
            {
                Int32 read = br.Read(arrChunk, 0, (Int32)Math.Min(arrChunk.Length, count - ms.Length));
                // Read returns 0 at the end of the stream; the frame is then returned short
                // instead of waiting for more data.
                if (read == 0)
                    break;
                ms.Write(arrChunk, 0, read);
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Closes the connection, when the communication breaks.
        /// Has high consumption.
        /// </summary>
        /// <param name="objParam"></param>
        protected void ThreadIsConnected(Object objParam)
        {
            Boolean fIsConnected;

            while (!_eventStop.WaitOne(1, false))
            {
                // Checked once per millisecond; the loop ends when a drop is detected or when
                // something else sets _eventStop.
                fIsConnected = _isConnected();

                // After a drop, the check that follows the loop raises the disconnect only if
                // _eventStop is still clear. A stop already requested by Deactivate or an earlier
                // disconnect therefore does not raise the event twice.
                if (!fIsConnected)
                    break;
            }

            //так как были проблемы с BeginReceive и EndReceive,
            //то закрываем соединение только когда выявлено, что сокет отваливается.
            if (!_eventStop.WaitOne(0, false))
            {
                _OnDisconnect();
            }
        }

        /// <summary>
        /// Determines whether a TCP/IP client socket is connected.
        /// </summary>
        /// <returns></returns>
        private Boolean _isConnected()
        {
            try
            {
                // Every probe must pass: the socket is still marked connected, it is writable, it
                // has no pending error, and a one-byte peek returns data.
                if (!_client.Client.Connected)
                    return false;

                if (!_client.Client.Poll(0, SelectMode.SelectWrite))
                    return false;

                if (_client.Client.Poll(0, SelectMode.SelectError))
                    return false;

                Byte[] arrBuffer = new Byte[1];
                // Peek leaves the byte in the socket for the frame reader, and a result of 0 means
                // the peer closed the connection in an orderly way. On a blocking socket the peek
                // waits until a byte arrives or the connection closes.
                if (_client.Client.Receive(arrBuffer, SocketFlags.Peek) == 0)
                    return false;

                return true;
            }
            catch
            {
                // Any exception, including one from a null _client, counts as disconnected.
                return false;
            }
        }
        #endregion
    }
}
