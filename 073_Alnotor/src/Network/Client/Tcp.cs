using System;
using System.Net;
using System.Net.Sockets;
using Alnotor.Network;

namespace Alnotor.Network.Client
{
	public class Tcp : Base
	{
        private Socket _sockBroadcast;
        private int _nBroadcastListenPort;
        private Object _objLocker = new Object();

        #region Public
        protected override bool Reconnect()
        {
            if (!base.Reconnect())
            {
                return false;
            }

            try
            {
                _bBuffer = new byte[520];

                IPEndPoint iepReceiveListen = new IPEndPoint(IPAddress.Any, _nBroadcastListenPort);
                EndPoint epReceiveListen = iepReceiveListen;
                
                _sockBroadcast = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);                
                _sockBroadcast.Bind(epReceiveListen);
                _sockBroadcast.BeginReceiveFrom(_bBuffer, 0, _bBuffer.Length, SocketFlags.None, ref epReceiveListen, new AsyncCallback(OnReceiveFrom), epReceiveListen);

                Log.Write("Client: listening for broadcast message on port " + epReceiveListen);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }

        /// <summary>
        /// Connect local
        /// </summary>
        public bool ConnectLocal(int nPort)
        {
            if (!base.Reconnect())
            {
                return false;
            }

            try
            {
                IPEndPoint iepRemote = new IPEndPoint(IPAddress.Loopback, nPort);
                _tcpClient = new TcpClient();
                _tcpClient.Connect(iepRemote);

                OnConnect(iepRemote);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Connect
        /// </summary>
        public bool Connect(int nBroadcastListenPort)
        {
            _nBroadcastListenPort = nBroadcastListenPort;

            return Reconnect();
        }

        public override bool Close()
        {
            if (!base.Close())
            {
                return false;
            }

            if (_sockBroadcast != null)
            {                
                _sockBroadcast.Close();
                _sockBroadcast = null;
            }

            return true;
        }
        #endregion

        #region Events
        private void OnReceiveFrom(IAsyncResult ar)
        {
            EndPoint epReceiveListen = (EndPoint)ar.AsyncState;            
            
            try
            {
                lock (_objLocker)
                {
                    if (_sockBroadcast == null)
                    {
                        return;
                    }

                    int nReceived = _sockBroadcast.EndReceiveFrom(ar, ref epReceiveListen);
                    if (nReceived < 4)
                    {
                        EndPoint epNext = new IPEndPoint(IPAddress.Any, 0);
                        _sockBroadcast.BeginReceiveFrom(_bBuffer, 0, _bBuffer.Length, SocketFlags.None, ref epNext, new AsyncCallback(OnReceiveFrom), epNext);
                        return;
                    }

                    byte[] bBuffer = new byte[nReceived];
                    Array.Copy(_bBuffer, bBuffer, nReceived);
                    int nPort = BitConverter.ToInt32(bBuffer, 0);

                    IPEndPoint iepRemote = (IPEndPoint)epReceiveListen;
                    iepRemote = new IPEndPoint(iepRemote.Address, nPort);
                    _tcpClient = new TcpClient();
                    _tcpClient.Connect(iepRemote);

                    OnConnect(iepRemote);

                    int nPathMTU = Alnotor.Network.Common.GetPathMTU(iepRemote.Address);
                    Log.Write("Client: connected to " + iepRemote.ToString() + ", path MTU is " + nPathMTU);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        #endregion
    }
}
