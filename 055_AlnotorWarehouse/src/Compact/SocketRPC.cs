/*
 * Handles both directions of debugger traffic over TCP: a host that serves DebuggerService on a
 * port, and a client connection to the panel. ClientCreate replaces any previous client, prefers
 * the address of the client connected to the host over IPAdress, and builds a new AsyncMessager
 * for the new connector. The client is static and so shared by all instances, while each instance
 * has its own messager.
 */
using System;
using System.Windows.Forms;
using ServerRPC;

namespace Alnotor.Warehouse.Compact
{
    public class SocketRPC : IPlatformRPC
    {
        private AsyncMessager asyncMessager;

        public IDebuggerServiceClient ClientCreate()
        {
            if(_client != null)
            {
                _client.Close();
            }
            string ipAdress = IPAdress;

            // The default is the loopback address in IPAdress; an address of a client known to the
            // host overrides it.
            if (serverRPC != null
                && !String.IsNullOrEmpty(serverRPC.CurrentClientIpAdress))
            {
                ipAdress = serverRPC.CurrentClientIpAdress;
            }

            var connector = new ClientRPC.TCPClientConnector( ipAdress, PanelPort, true );
            // The previous messager is closed and replaced, so that the invoker and the messager
            // share the new connector.
            CloseAsyncMessager();
            asyncMessager = new AsyncMessager(connector);
            _client = new DebuggerServiceClientClientInvoker( connector, asyncMessager );
            return _client;
        }

        private void CloseAsyncMessager()
        {
            if (asyncMessager != null)
            {
                asyncMessager.Close();
                asyncMessager = null;
            }
        }

        
        TCPConnector serverRPC;
        public void CreateHost()
        {
            // Only the first call opens a host. Later calls, with any port, do nothing until Close
            // clears serverRPC.
            if (serverRPC == null)
            {
                serverRPC = new TCPConnector();
                serverRPC.Target = new DebuggerServiceInvoker(new DebuggerService());
                serverRPC.Open(PdaPortNumber, 1);
            }
        }

        public void CreateHost(int portNumber)
        {
            if (serverRPC == null)
            {
                serverRPC = new TCPConnector();
                serverRPC.Target = new DebuggerServiceInvoker(new DebuggerService());
                serverRPC.Open( portNumber, 1);
            }
        }

        public static int PdaPortNumber { get { return 6891; } }
        public IDebuggerServiceClient ClientOpen()
        {
            if (!this.Connected)
            {
                ClientCreate();
            }

            return _client;
        }

        public bool IsClientOpened()
        {
            // Creates a client as a side effect when not connected.
            ClientOpen();
            return this.Connected;
        }

        public void Disconnect()
        {
            CloseAsyncMessager();
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }

        public void Close()
        {
            CloseAsyncMessager();
            if (_client != null)
            {
                try
                {
                    // The panel is told to disconnect only while the stream is writable, and any
                    // failure is ignored so the host still gets closed.
                    if (Connected)
                    {
                        _client.Disconnect();
                    }
                }
                catch
                {
                }
            }

            this.Disconnect();
            if(serverRPC != null)
                serverRPC.Close();
            serverRPC = null;
        }

        private static DebuggerServiceClientClientInvoker _client = null;

        public static string IPAdress = "127.0.0.1";
        public static int PanelPort = 6890;

        public bool Connected
        {
            get
            {
                // Needs a client, an open connector and a writable stream; since _client is
                // static, one instance's connection is seen by all instances.
                return ((_client != null) && (!_client.Connector.IsClosed) && (_client.Connector.networkStream != null) && (_client.Connector.networkStream.CanWrite));
            }
        }
    }
}
