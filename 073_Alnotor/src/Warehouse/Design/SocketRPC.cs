/*
 * Carries debugger calls over TCP sockets. The panel side hosts a DebuggerService listener on
 * PanelPort, and the client side dials IPAdress on PDAPort. The client connection is static and
 * shared by all instances, while each instance owns its own listener. ClientOpen reconnects lazily
 * whenever Connected reports that the stream is unusable. Close tears down the client first, then
 * stops the listener on a pool thread after a short delay.
 */
using System.Net.Sockets;
using System.Threading;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Realization IPlatformRPC with using Socket. Use for debug in PocketPC
	/// </summary>
	public class SocketRPC : IPlatformRPC
	{
        public const string LocalHost = "127.0.0.1";

        /// <summary>
        /// Static, so every SocketRPC instance and every ClientOpen call share and replace the same
        /// connection.
        /// </summary>
        static DebuggerServiceClientClientInvoker _client = null;
		public static string IPAdress = LocalHost;
		public static int PanelPort = 6890;
		public static int PDAPort = 6891;

		ServerRPC.TCPConnector serverRPC = null;

		public IDebuggerServiceClient ClientCreate()
		{
            // The old connection is closed before it is replaced, so a second socket is not left
            // open.
            if(_client!=null) {
                _client.Close();
            }
            ClientRPC.TCPClientConnector conn = new ClientRPC.TCPClientConnector(IPAdress, PDAPort, true);
            _client = new DebuggerServiceClientClientInvoker(conn);
            return _client;
		}

		public void CreateHost()
		{
			if (serverRPC != null)
				return;

            serverRPC = new ServerRPC.TCPConnector();
			serverRPC.Target = new DebuggerServiceClientServerPanelInvoker(new DebuggerService());
			serverRPC.Open(PanelPort, 1);
		}

        public IDebuggerServiceClient ClientOpen()
		{
            if (!Connected)
                ClientCreate();

            return _client;
		}

		public bool IsClientOpened()
		{
			ClientOpen();
			return this.Connected;
		}

        public void Disconnect()
        {
            if (_client != null)
            {
                try
                {
                    _client.Close();
                }
                catch
                {
                }
                _client = null;
            }
        }

		public void Close()
		{
            Disconnect();
		
			if (serverRPC != null)
			{
				ServerRPC.TCPConnector tempServerRPC = this.serverRPC;
				// The reference is copied so the field can be cleared at once; the delayed close
				// runs on a pool thread, and its exceptions are swallowed.
				ThreadPool.QueueUserWorkItem(delegate
				{
					Thread.Sleep(100);
					try
					{
						tempServerRPC.Close();
					}
					catch
					{
					}
				});
                this.serverRPC = null;
			}
		}

        public bool Connected
        {
            get
            {
                return _client != null && _client.Connector.IsClosed == false && _client.Connector.networkStream != null && _client.Connector.networkStream.CanWrite;
            }
        }


        public void DisconnectLocal()
        {
            try
            {
                if (this.Connected)
                {
                    _client.Disconnect();
                }
                this.Disconnect();
                this.Close();
            }
            catch
            {
            }
        }

        
    }
}
