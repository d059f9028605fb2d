/*
 * Server end of the discovery handshake. It listens for TCP on one port and broadcasts that port
 * number over UDP to the local subnets until a client connects or three rounds have passed. An
 * accepted socket becomes Base's _sockClient, and OnConnect starts the worker threads. Until then,
 * and after a rejected peer, OnAccept re-arms the accept. Start runs the full Reconnect, while
 * StartLocal only closes and listens, without broadcasting.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact.Network.Server
{
    public class Tcp : Base
    {
        Socket _sockListen;

        int _nListenPort;
        int _nBroadcastPort;

        /// <summary>
        /// Separate from Base's private flag of the same name; OnAccept sets it and Broadcast polls
        /// it to stop retrying.
        /// </summary>
        bool _fConnected = false;

        #region Start/Stop

        protected override bool Reconnect()
        {
            if (!base.Reconnect())
                return false;

            // Cleared before listening so that an earlier connection does not end the broadcast
            // loop at once.
            _fConnected = false;

            if (!Listen())
                return false;

            if (!Broadcast())
                return false;

            return true;
        }

        /// <summary>
        /// Runs up to three rounds. Each round broadcasts the 4-byte listen port to ports
        /// _nBroadcastPort through _nBroadcastPort+4 on every local subnet, then waits one second.
        /// It returns false when no client has been accepted after about three seconds, and it
        /// blocks the calling thread meanwhile with the wait cursor shown.
        /// </summary>
        bool Broadcast()
        {
            try
            {
                byte[] bBuffer = BitConverter.GetBytes(_nListenPort);

                Cursor.Current = Cursors.WaitCursor;

                int nRetryCount = 3;

                while (!_fConnected && nRetryCount != 0)
                {
                    BroadcastOnLocalInterfaces(bBuffer, _nBroadcastPort);
                    nRetryCount--;

                    Thread.Sleep(1000);
                }

                Cursor.Current = Cursors.Default;

                if (!_fConnected)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }

        bool Listen()
        {
            try
            {
                var ipSocketListen = new IPEndPoint(IPAddress.Any, _nListenPort);
                EndPoint endListen = ipSocketListen;
                lock (this)
                {
                    _sockListen = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // ReuseAddress lets a later Reconnect bind the same port again after Close.
                    _sockListen.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    _sockListen.Bind(endListen);
                    // Allows a backlog of 10 pending connections, while only one accept is
                    // outstanding at a time.
                    _sockListen.Listen(10);

                    _sockListen.BeginAccept(OnAccept, endListen);
                }
                Log.Write("Server: listening on port " + _nListenPort);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }

        public bool StartLocal(int nListenPort)
        {
            _nListenPort = nListenPort;

            // Calls Base.Reconnect directly, so no broadcast round runs and _fConnected is not
            // cleared here.
            if (!base.Reconnect())
                return false;

            if (!Listen())
                return false;

            return true;
        }

        public bool Start(int nListenPort, int nBroadcastPort)
        {
            _nListenPort = nListenPort;
            _nBroadcastPort = nBroadcastPort;

            if (!Reconnect())
                return false;

            return true;
        }

        public override bool Close()
        {
            if (!base.Close())
                return false;

            if (_sockListen != null)
            {
                _sockListen.Close();
                _sockListen = null;
            }

            return true;
        }

        #endregion

        #region OnAccept

        void OnAccept(IAsyncResult ar)
        {
            EndPoint ipListenEndPoint = (EndPoint)ar.AsyncState;

            try
            {
                if (_sockListen != null)
                {
                    _sockClient = _sockListen.EndAccept(ar);

                    if (_sockClient != null)
                    {
                        // Keeps a peer only when its address equals the local end's address, that
                        // is, a connection from this same host address. Any other peer is shut
                        // down, and the finally block starts accepting again.
                        if (!((IPEndPoint)_sockClient.LocalEndPoint).Address.Equals(((IPEndPoint)_sockClient.RemoteEndPoint).Address))
                        {
                            _sockClient.Shutdown(SocketShutdown.Both);
                            _sockClient.Close();
                            _sockClient = null;
                            return;
                        }

                        _fConnected = true;

                        var ip = (IPEndPoint)_sockClient.RemoteEndPoint;
                        int nPathMTU = Common.GetPathMTU(ip.Address);

                        Log.Write("Server: client connected from " + _sockClient.RemoteEndPoint.ToString() +
                                  ", path MTU is " + nPathMTU);

                        OnConnect(_sockClient.LocalEndPoint, _sockClient.RemoteEndPoint);
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                // Re-arms accepting after a rejected peer or an error, but not once a client is
                // connected, so the server holds one client at a time.
                if (!IsConnected && _sockListen != null)
                {
                    _sockListen.BeginAccept(OnAccept, ipListenEndPoint);
                }
            }
        }

        #endregion
    }
}
