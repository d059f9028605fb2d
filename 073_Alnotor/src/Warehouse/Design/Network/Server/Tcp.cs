/*
 * Server side of a TCP link: Start stores the listening and broadcast ports, then Reconnect opens
 * a listening socket on all interfaces and broadcasts the listening port until a client connects
 * or the tries run out. Accepting happens on a callback thread that sets _fConnected, which the
 * broadcast loop polls; a client whose address differs from the socket's local address is closed
 * and accepting resumes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design.Network.Server
{
    public class Tcp : Base
    {
        #region Fields

        private Socket _sockListen = null;
        private bool _fConnected = false;
        private int _nListenPort;
        private int _nBroadcastPort;

        #endregion

        #region Overrids

        protected override bool Reconnect()
        {
            if(!base.Reconnect())
                return false;

            // The flag is cleared before listening so that only a connection accepted during this
            // attempt ends the broadcast loop.
            _fConnected = false;

            if(!Listen())
                return false;

            return Broadcast();
        }

        #endregion

        #region Methods
        private bool Broadcast()
        {
            try
            {
                // The broadcast payload is just the four bytes of the listening port, telling
                // receivers where to connect.
                byte[] bMsg = BitConverter.GetBytes(_nListenPort);

                Cursor.Current = Cursors.WaitCursor;

                // Three broadcasts with a one-second pause after each give a client about three
                // seconds to connect while the wait cursor is shown.
                int tries = 3;

                while (!_fConnected && tries != 0)
                {
                    BroadcastOnLocalInterfaces(bMsg, _nBroadcastPort, 5);
                    tries--;

                    Thread.Sleep(1000);
                }

                Cursor.Current = Cursors.Arrow;
				
                if(!_fConnected)
                    return false;

                return true;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }
        private bool Listen()
        {
            try
            {
                IPEndPoint ipep = new IPEndPoint(IPAddress.Any, _nListenPort);
                EndPoint endp = ipep;
				
				lock(this)
				{
					_sockListen = new Socket(
						AddressFamily.InterNetwork,
						SocketType.Stream,
						ProtocolType.Tcp);

					// ReuseAddress lets the port be bound again after an earlier listening socket
					// closed; up to 10 pending connections are queued.
					_sockListen.SetSocketOption(
						SocketOptionLevel.Socket,
						SocketOptionName.ReuseAddress,
						true);

					_sockListen.Bind(endp);

					_sockListen.Listen(10);

					_sockListen.BeginAccept(new AsyncCallback(OnAccept), endp);
				}

                Log.Write("Server: listening on port " + _nListenPort);

                return true;
            }
            catch(Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }

        public bool Start(int nListenPort, int nBroadcastPort)
        {
            _nListenPort = nListenPort;
            _nBroadcastPort = nBroadcastPort;

            return Reconnect();
        }

        public override bool Close()
        {
            // If the base close reports failure, the listening socket is left open.
            if(!base.Close())
                return false;

            if(_sockListen!=null)
            {
                _sockListen.Close();
                _sockListen = null;
            }
            return true;
        }

        private void OnAccept(IAsyncResult ar)
        {
            EndPoint epListen = (EndPoint)ar.AsyncState;

            try
            {
                if(_sockListen!=null)
                {
					_sockClient = _sockListen.EndAccept(ar);

                    if(_sockClient != null)
                    {
                        // Accepts only clients whose remote address equals the accepted socket's
                        // local address.
                        if(!Equals(((IPEndPoint)_sockClient.LocalEndPoint).Address, ((IPEndPoint)_sockClient.RemoteEndPoint).Address))
                        {
                            _sockClient.Shutdown(SocketShutdown.Both);
                            _sockClient.Close();
                            _sockClient = null;

                            return;
                        }
                        _fConnected = true;

                        IPEndPoint ipep = (IPEndPoint)_sockClient.RemoteEndPoint;
                        int nPathMTU = Alnotor.Warehouse.Design.Network.Common.GetPathMTU(ipep.Address, 5000);
                        Log.Write("Server: client connected from " + _sockClient.RemoteEndPoint + ", path MTU is " + nPathMTU);

                        OnConnect(epListen);
                    }
                }
            }
            catch(Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                // Accepting is re-armed whenever no connection is established, including after a
                // rejected or failed accept, so later clients can still connect.
                if(!IsConnected)
                {
                   	if(_sockListen!=null)
                        _sockListen.BeginAccept(new AsyncCallback(OnAccept), epListen);
                }
            }
        }
        #endregion
    }
}
