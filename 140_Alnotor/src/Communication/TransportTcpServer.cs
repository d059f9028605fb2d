/*
 * Server side of the TCP transport. Activate starts a listener on the endpoint and then either
 * waits for one client on the calling thread or accepts clients on a pool thread. Each accepted
 * client becomes the shared _client and _stream and gets the base single-thread receive loop and a
 * connect event. Only one client is served at a time: a newly accepted client replaces the
 * previous one and closes it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Alnotor.Communication
{
    /// <summary>
    /// Represents a TCP/IP server side.
    /// </summary>
    public sealed class TransportTcpServer : TransportTcpBase
    {
        #region Members

        /// <summary>
        /// The GUID of the node.
        /// </summary>
        private static readonly Guid ID = new Guid("{46A7155C-8BF2-45F4-B331-3ABE90CCC9CF}");

        /// <summary>
        /// Gets the GUID of the node.
        /// </summary>
        public override Guid Id
        {
            get { return ID; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// "Initializes a newly created TransportTcpServer."
        /// </summary>
        public TransportTcpServer(IEndpoint endpoint)
            : base(endpoint)
        {
        }
        #endregion

        #region ITransport

        //запуск сервера
        /// <summary>
        /// Activates or initializes a node or transport mode to be able to transfer messages.
        /// </summary>
        /// <param name="fAsync">If it is false, the current thread will block until it completes.</param>
        /// <returns></returns>
        public override Boolean Activate(bool fAsync)
        {
            try
            {
                // Reset here as well as in the base Activate, so the accept loop started below
                // does not see a stop left over from an earlier session.
                _eventStop.Reset();
                _listener = new TcpListener(_endpoint.IPEndPoint);
                _listener.Start();

                if (fAsync)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(AcceptThread), null);
                }
                else
                {
                    // Blocks until a client connects. The method then returns true whatever the
                    // connect event returns.
                    _client = _listener.AcceptTcpClient();

                    _stream = _client.GetStream();
                    base.Activate(fAsync);

                    _OnConnect();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts a pending connection request from client.
        /// </summary>
        /// <param name="objParam"></param>
        private void AcceptThread(object objParam)
        {
            try
            {
                while (!_eventStop.WaitOne(1, false))
                {
                    // AcceptTcpClient blocks, so _eventStop is checked again only after the next
                    // client arrives. Stopping the listener in Deactivate makes the call throw,
                    // and the empty catch turns that into the end of the loop.
                    TcpClient client = _listener.AcceptTcpClient();
                    if (_client != null)
                    {
                        _client.Close();
                    }

                    _client = client;
                    _stream = _client.GetStream();

                    // Passing false gives the new client the single-thread receive loop without
                    // the connection watcher; it also resets _eventStop.
                    base.Activate(false);

                    _OnConnect();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
