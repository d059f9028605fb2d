using System;
using System.IO;
using System.Net.Sockets;
using ServerRPC;

namespace ClientRPC
{
    /// <summary>
    /// The calling side of the debugger's RPC: a TCP connection to a TCPConnector host, made when the connector is
    /// created, that sends one call at a time and reads its answer (TCPData: TCPHeader and payload). With keepConnection the
    /// host keeps the connection for further calls; without it the connector closes after its first call. Written
    /// from its callers (055's and 073's SocketRPC, AsyncMessager, BaseClient).
    /// </summary>
    public class TCPClientConnector
    {
        private readonly TcpClient client;
        private readonly bool keepConnection;
        private readonly object callLock = new object();

        public TCPClientConnector(string host, int port, bool keepConnection)
        {
            this.keepConnection = keepConnection;
            client = new TcpClient();
            client.Connect(host, port);
            networkStream = client.GetStream();
        }

        public NetworkStream networkStream { get; private set; }

        public bool IsClosed { get; private set; }

        internal MemoryStream Call(byte[] call)
        {
            lock (callLock)
            {
                if (IsClosed)
                    throw new ObjectDisposedException("TCPClientConnector");
                new TCPHeader(keepConnection, call.Length).Write(networkStream);
                networkStream.Write(call, 0, call.Length);
                TCPData answer = TcpUtils.ReadData(networkStream);
                if (!answer.Header.Valid)
                    throw new IOException("The RPC host sent no valid answer.");
                if (!keepConnection)
                    Close();
                return answer.Payload;
            }
        }

        public void Close()
        {
            IsClosed = true;
            client.Close();
        }
    }
}
