/*
 * Client side of the TCP transport. Activate opens a new connection to the configured endpoint,
 * takes its stream, starts the shared receive threads through the base Activate and then returns
 * the connect event's result. Any failure along the way, such as a refused connection, makes
 * Activate return false instead of throwing.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Alnotor.Communication
{
    /// <summary>
    /// Represents a TCP/IP client side.
    /// </summary>
    public sealed class TransportTcpClient : TransportTcpBase
    {
        #region Members

        /// <summary>
        /// The GUID of the node.
        /// </summary>
        private static readonly Guid ID = new Guid("{A733A805-49F6-43F1-934A-C2DE3F6EF576}");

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
        /// "Initializes a newly created TransportTcpClient."
        /// </summary>
        public TransportTcpClient(IEndpoint endpoint)
            : base(endpoint)
        {
        }

        #endregion

        #region ITransport

        /// <summary>
        /// Activates or initializes a node or transport mode to be able to transfer messages.
        /// </summary>
        /// <param name="fAsync">If it is false, the current thread will block until it completes.</param>
        /// <returns></returns>
        public override Boolean Activate(Boolean fAsync)
        {
            try
            {
                _client = new TcpClient();
                if (_client == null)
                    return false;
                // Connect blocks the calling thread until the connection is made or fails,
                // whatever fAsync says.
                _client.Connect(_endpoint.IPEndPoint);

                _stream = _client.GetStream();
                if (_stream == null)
                {
                    _client.Close();
                    _client = null;
                    return false;
                }

                if (!base.Activate(fAsync))
                    return false;

                // The result is the value of OnConnect's last handler, or true when there is no
                // subscriber.
                return _OnConnect();
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
