/*
 * Client end of the discovery handshake. It listens for a UDP datagram on a given port and reads
 * the server's TCP port from the datagram's first four bytes. It then connects to the sender's
 * address on that port and hands the socket to Base through OnConnect. Connect stores the port and
 * runs Reconnect, which closes any earlier connection before binding the UDP socket again.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Alnotor.Warehouse.Compact.Network.Client
{
    public class Tcp : Base
    {
        Socket _sockBroadcast;

        int _nBroadcastListenPort;

        object _objLocker = new object();
        #region Connection

        protected override bool Reconnect()
        {
            if (!base.Reconnect())
                return false;

            try
            {
                // Sized for one datagram, of which only the first four bytes are read.
                _bBuffer = new byte[8 + 512];

                var ipBroadcast = new IPEndPoint(IPAddress.Any, _nBroadcastListenPort);
                EndPoint endBroadcast = ipBroadcast;

                _sockBroadcast = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _sockBroadcast.Bind(endBroadcast);
                // Only one receive is posted and OnReceiveFrom does not post another, so later
                // datagrams are not read until the next Reconnect.
                _sockBroadcast.BeginReceiveFrom(_bBuffer, 0, _bBuffer.Length, SocketFlags.None, ref endBroadcast, OnReceiveFrom, endBroadcast);

                Log.Write("Client: listening for broadcast message on port " + endBroadcast);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }

        public bool Connect(int nBroadcastListenPort)
        {
            _nBroadcastListenPort = nBroadcastListenPort;

            if (!Reconnect())
                return false;

            return true;
        }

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

        #endregion

        #region Receiving

        /// <summary>
        /// Returns early when Close has already dropped the UDP socket.
        /// </summary>
        void OnReceiveFrom(IAsyncResult ar)
        {
            EndPoint endBroadcast = (EndPoint) ar.AsyncState;

            try
            {
                lock(_objLocker)
                {
                    if (_sockBroadcast == null)
                        return;

                    int nResult = _sockBroadcast.EndReceiveFrom(ar, ref endBroadcast);
                    if (nResult == 0)
                        return;

                    byte[] bResult = new byte[nResult];
                    Array.Copy(_bBuffer, bResult, nResult);

                    // The server sends BitConverter.GetBytes of its listen port, so a datagram
                    // carrying 5000 yields 5000; fewer than four bytes make ToInt32 throw, and
                    // ProcessException handles the exception.
                    int nServerPort = BitConverter.ToInt32(bResult, 0);

                    var ip = (IPEndPoint) endBroadcast;
                    ip = new IPEndPoint(ip.Address, nServerPort);
                    endBroadcast = ip;
                    _sockClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    _sockClient.Connect(endBroadcast);

                    // Starts Base's worker threads for the new socket while the lock is still
                    // held.
                    OnConnect(_sockClient.LocalEndPoint, _sockClient.RemoteEndPoint);

                    int nPathMTU = Common.GetPathMTU(ip.Address);

                    Log.Write("Client: connected to " + ip + ", path MTU is " + nPathMTU);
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
