using System;

namespace Alnotor.Communication
{
    /// <summary>
    /// Class for creating ITransport objects
    /// </summary>
    public static class Transport
    {
        /// <summary>
        /// The enumeration contains the types of the transports which we can create
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Pipe Transport type
            /// </summary>
            Pipe,

            /// <summary>
            /// Message Queue Transport type
            /// </summary>
            MessageQueue,

            /// <summary>
            /// TCP Transport type
            /// </summary>
            Tcp,

            /// <summary>
            /// UDP Transport type
            /// </summary>
            Udp,
        }

        /// <summary>
        /// The side of the transport that we will create
        /// </summary>
        public enum Side
        {
            /// <summary>
            /// Server side
            /// </summary>
            Server,

            /// <summary>
            /// Client side
            /// </summary>
            Client,
        }

        /// <summary>
        /// Create the ITransport of the given type and side with the given endpoint
        /// </summary>
        /// <param name="type">Type of Transport</param>
        /// <param name="side">Side of Transport</param>
        /// <param name="endpoint">Endpoint of transport</param>
        /// <returns>The newly constructed Transport object</returns>
        public static ITransport Create(Type type, Side side, IEndpoint endpoint)
        {
            // Only Tcp is handled; Pipe, MessageQueue and Udp all reach the null return below.
            switch (type)
            {
                case Type.Tcp:
                    // The endpoint is handed to the transport as given, with no check that it is
                    // an EndpointTcp or not null.
                    if (side == Side.Server)
                        return new TransportTcpServer(endpoint);
                    else if (side == Side.Client)
                        return new TransportTcpClient(endpoint);
                    else
                        return null;
            }

            // A null result means the type or side has no transport here, not that creation failed
            // with an error.
            return null;
        }
    }
}
