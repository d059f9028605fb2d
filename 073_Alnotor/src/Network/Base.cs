using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Network
{
    public abstract class Base : IDisposable
    {        
        private const int _nKeepAlive = 1000;

        protected TcpClient _tcpClient;

        private Dictionary<MessageCommand, List<MessageCallback>> dictCallbacks = new Dictionary<MessageCommand, List<MessageCallback>>();

        protected Compression _compression;
        protected bool _fUseCompression;

        private ManualResetEvent _eventStop = new ManualResetEvent(false);

        private bool _fQueueReceiveStop = true, _fQueueSendStop = true, _fReceiveStop = true;        
        private Queue<NetworkMessage> _queueReceive = new Queue<NetworkMessage>();
        private Queue<byte[]> _queueSend = new Queue<byte[]>();

        protected byte[] _bBuffer;        
        readonly List<byte> _listMessages = new List<byte>();

        private bool _fConnected;

        public event EventHandler OnConnectCallback;
        public event EventHandler OnDisconnectCallback;

        public bool IsConnected
        {
            get {
                if (_tcpClient == null)
                {
                    return false;
                }
                return _tcpClient.Client.Connected;
            }
        }

        #region Public
        public virtual bool Initialize(Compression compression)
        {
            _compression = compression;
            return true;
        }

        protected virtual bool Reconnect()
        {
            return Close();
        }

        public virtual bool Close()
        {
            if (_eventStop != null)
            {
                _eventStop.Set();
            }

            if (_tcpClient != null)
            {
                _tcpClient.Close();
                _tcpClient = null;
            }

            // we need to wait until all thread complete execution
            if (_fConnected)
            {
                while (!_fQueueReceiveStop || !_fQueueSendStop || !_fReceiveStop)
                {
                    Thread.Sleep(0);
                }
            }

            if (_eventStop != null)
            {
                _eventStop.Reset();
            }

            _fQueueReceiveStop = _fQueueSendStop = _fReceiveStop = false;
            _fConnected = false;

            if (OnDisconnectCallback != null)
            {
                OnDisconnectCallback(this, EventArgs.Empty);
            }

            return true;
        }

        public void Dispose()
        {
            Close();
        }

        protected virtual void OnMessage(NetworkMessage message)
        {
            try
            {
                List<MessageCallback> arrCallbacks = null;
                if (dictCallbacks.TryGetValue(message.Command, out arrCallbacks))
                {
                    foreach (MessageCallback callback in arrCallbacks)
                    {
                        try
                        {
                            object objResult = callback(message.Params.ToArray());
                            if (objResult is bool)
                            {
                                bool fResult = (bool)objResult;
                                if (!fResult)
                                {
                                    string strError = "OnMessage '" + message.Command.ToString() + "' error: ";
                                    foreach (object objParam in message.Params)
                                    {
                                        strError += objParam.ToString() + ", ";
                                    }
                                    strError = strError.Substring(0, strError.Length - 2);
                                    Log.Write(strError);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ProcessException(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        public virtual void RegisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
        {
            try
            {
                List<MessageCallback> arrCallbacks = null;
                if (dictCallbacks.TryGetValue(msgCmd, out arrCallbacks))
                {
                    // Check if exists
                    if (arrCallbacks.Contains(msgCallback))
                    {
                        return;
                    }

                    // Add new callback
                    arrCallbacks.Add(msgCallback);
                }
                else
                {
                    // Create new list of callbacks
                    arrCallbacks = new List<MessageCallback>();

                    // Add new callback
                    arrCallbacks.Add(msgCallback);

                    // Add to callback dictionary
                    dictCallbacks.Add(msgCmd, arrCallbacks);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        public virtual void UnregisterMessage(MessageCommand msgCmd, MessageCallback msgCallback)
        {
            try
            {
                List<MessageCallback> arrCallbacks = null;

                if (dictCallbacks.TryGetValue(msgCmd, out arrCallbacks))
                {
                    // Check whether exists
                    if (!arrCallbacks.Contains(msgCallback))
                    {
                        return;
                    }

                    // Remove callback
                    arrCallbacks.Remove(msgCallback);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        public virtual void Send(MessageCommand msgCmd, object[] objParams)
        {
            if (!IsConnected)
            {
                return;
            }

            try
            {
                var message = new NetworkMessage(msgCmd, objParams);
                var bBuffer = message.SaveToBytesArray();
                lock (_queueSend)
                    _queueSend.Enqueue(bBuffer);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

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
                    NetworkStream networkStream = _tcpClient.GetStream();
                    networkStream.Write(bBuffer, nIndex, nLength);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        #endregion

        #region Protected
        protected virtual void OnConnect(IPEndPoint iepRemote)
        {
            try
            {                                
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadRawReceive));                
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadQueueReceive));
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadQueueSend));
                _fConnected = true;
                if (OnConnectCallback != null)
                {
                    OnConnectCallback(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        #endregion

        #region Threads

        private void ThreadRawReceive(Object objParam)
        {
            try
            {
                var bBuffer = new byte[2 * 1024 * 1024];
                NetworkStream networkStream = null;

                int nBufferSize = 0;
                int nReceived = 0;

                while (_eventStop != null && !_eventStop.WaitOne(50, false))
                {
                    if (IsConnected)
                    {
                        if (networkStream == null)
                        {
                            networkStream = _tcpClient.GetStream();
                        }

                        nReceived = 0;
                        if (networkStream.DataAvailable)
                        {
                            nReceived = networkStream.Read(bBuffer, nBufferSize, bBuffer.Length - nBufferSize);
                        }

                        nReceived += nBufferSize;
                        nBufferSize = 0;

                        bool fIncomplete = false;

                        while (nBufferSize < nReceived)
                        {
                            NetworkMessage message = NetworkMessage.Create(bBuffer, nReceived, ref nBufferSize);
                            if (message == null)
                            {
                                // not enough data for deserializing, wait for the next chunk
                                fIncomplete = true;
                                if (nBufferSize != 0)
                                {
                                    var nLength = nReceived - nBufferSize;
                                    var bCopy = new byte[nLength];
                                    Array.Copy(bBuffer, nBufferSize, bCopy, 0, nLength);
                                    Array.Copy(bCopy, 0, bBuffer, 0, nLength);
                                    nBufferSize = nLength;
                                    break;
                                }
                                nBufferSize = nReceived;
                                break;
                            }

                            if (message.Command != MessageCommand.KeepAlive)
                            {
                                lock (_queueReceive)
                                    _queueReceive.Enqueue(message);
                            }
                        }

                        if (!fIncomplete)
                        {
                            nBufferSize = 0;
                        }
                    }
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

        protected virtual void ThreadQueueReceive(Object objParam)
        {
            try
            {
                while (_eventStop != null && !_eventStop.WaitOne(50, false))
                {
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
                Log.Write(ex.Message);
            }
            finally
            {
                _fQueueReceiveStop = true;
            }
        }

        protected virtual void ThreadQueueSend(Object objParam)
        {
            try
            {
                DateTime dateKeepAlive = DateTime.Now;
                while (_eventStop != null && !_eventStop.WaitOne(50, false))
                {
                    _listMessages.Clear();

                    lock (_queueSend)
                    {
                        while (_queueSend.Count > 0)
                        {
                            var bBuffer = _queueSend.Dequeue();
                            _listMessages.AddRange(bBuffer);
                        }
                    }

                    if (IsConnected)
                    {
                        Send(_listMessages.ToArray());
                    }

                    if ((DateTime.Now - dateKeepAlive).Ticks >= _nKeepAlive)
                    {
                        var message = new NetworkMessage(MessageCommand.KeepAlive, new object[] { });
                        Send(message.SaveToBytesArray());
                        dateKeepAlive = DateTime.Now;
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
        #endregion

        #region Exceptions
        protected virtual void ProcessException(Exception ex)
        {
            while (ex != null && !(ex is SocketException))
            {
                ex = ex.InnerException;
            }

            if (ex != null && ex is SocketException)
            {
                var socketException = (SocketException)ex;

                switch (socketException.ErrorCode)
                {
                    case 10053:
                    case 10054:
                        if (OnDisconnectCallback != null)
                        {
                            OnDisconnectCallback(this, EventArgs.Empty);
                        }
                        var _reconnectThread = new Thread(() => { Reconnect(); });
                        _reconnectThread.Start();
                        break;
                    default:
                        Log.Write(socketException);
                        break;
                }
            }
            else
            {
                Log.Write(ex);
            }
        }

        #endregion

        #region Broadcast
        protected static void BroadcastOnLocalInterfaces(byte[] bBuffer, int nPort)
        {
            BroadcastOnLocalInterfaces(bBuffer, nPort, 5);
        }

        protected static void BroadcastOnLocalInterfaces(byte[] bBuffer, int nPort, int nTryNextPorts)
        {
            foreach (IPAddress addressLocal in GetLocalIPAddresses())
            {
                long nAddress = BitConverter.ToUInt32(addressLocal.GetAddressBytes(), 0);
                nAddress = nAddress | 0xFF000000L;
                var addressBroadcast = new IPAddress(nAddress);

                Broadcast(bBuffer, addressBroadcast, nPort, nTryNextPorts);
            }
        }

        protected static void Broadcast(byte[] bBuffer, IPAddress ipAddress, int nPort, int nTryNextPorts)
        {
            var socketBroadcast = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socketBroadcast.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            for (var i = nPort; i < nPort + nTryNextPorts; i++)
            {
                var iepBroadcast = new IPEndPoint(ipAddress, i);
                EndPoint epBroadcast = iepBroadcast;

                socketBroadcast.SendTo(bBuffer, epBroadcast);

                Log.Write("Server: broadcasting " + bBuffer.Length + " byte(s) to " + iepBroadcast);
            }
        }

        protected static IPAddress[] GetLocalIPAddresses()
        {
            var listAddresses = new List<IPAddress>();
            var allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in allNetworkInterfaces)
            {
                if (adapter.OperationalStatus == OperationalStatus.Up)
                {
                    UnicastIPAddressInformationCollection localAddresses = adapter.GetIPProperties().UnicastAddresses;
                    foreach (UnicastIPAddressInformation localAddress in localAddresses)
                    {
                        if (localAddress.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            listAddresses.Add(localAddress.Address);
                        }
                    }
                }
            }

            return listAddresses.ToArray();
        }
        #endregion
    }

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
}
