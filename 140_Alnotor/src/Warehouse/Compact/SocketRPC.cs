using System;
using System.Windows.Forms;

using Alnotor.Compact;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using Alnotor.Infrastructure;
using ClientRPC;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Работа по сети по средствам RPC
    /// </summary>
    public class SocketRPC : IPlatformRPC
    {
        #region Api Implementation
        private static DebuggerServiceClientClientInvoker _client = null;

        /// <summary>
        /// Создание подключения-клиента к серверу
        /// </summary>
        public IDebuggerServiceClient ClientCreate()
        {
            // Only one client exists at a time: the static client is shared by all instances, and
            // creating a new one first closes the old one.
            if (_client != null) _client.Close(); //каждое новое создание приложения под андроидом создает и закрывает сессию на сервере
            var ipAddress = IPAdress;
            // Once the local host has seen a client, the client connects back to that client's
            // address instead of the static IPAdress.
            if (this.serverRPC != null && !String.IsNullOrEmpty(this.serverRPC.CurrentClientIpAdress))
                ipAddress = this.serverRPC.CurrentClientIpAdress;
            _client = new DebuggerServiceClientClientInvoker(new TCPClientConnector(ipAddress, PanelPort, true));
            return _client;
        }

        private ServerRPC.TCPConnector serverRPC = null;

        /// <summary>
        /// Создание сервера
        /// </summary>
        public void CreateHost()
        {
            if (serverRPC == null)
            {
                serverRPC = new ServerRPC.TCPConnector();
                serverRPC.Target = new DebuggerServiceInvoker(new DebuggerService());
                // Listens on the fixed port 6891 with a backlog of 1; a second call does nothing
                // while a server exists.
                serverRPC.Open(SocketRPC.PdaPortNumber, 1);
            }
        }

        public static int PdaPortNumber { get { return 6891; } }

        /// <summary>
        /// Создание порта сервера
        /// </summary>
        /// <param name="portNumber"></param>
        public void CreateHost(int portNumber)
        {
            if (serverRPC == null)
            {
                serverRPC = new ServerRPC.TCPConnector();
                serverRPC.Target = new DebuggerServiceInvoker(new DebuggerService());
                serverRPC.Open(portNumber, 1);
            }
        }

        /// <summary>
        /// Открытие соединения клиента
        /// </summary>
        /// <returns></returns>
        public IDebuggerServiceClient ClientOpen()
        {
            if (!this.Connected)
            {
                ClientCreate();
            }
            return _client;
        }

        /// <summary>
        /// Информацонное состояние клиента (открыт/закрыт)
        /// </summary>
        /// <returns></returns>
        public bool IsClientOpened()
        {
            // Tries to connect first, so checking the state can itself open a connection.
            this.ClientOpen();
            return this.Connected;
        }

        /// <summary>
        /// Закарытие соединения клиента
        /// </summary>
        public void Disconnect()
        {
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }

        /// <summary>
        /// Закрытие соединения сервера
        /// </summary>
        public void Close()
        {
            if (_client != null)
            {
                try
                {
                    // Tells the server before closing; errors during this are ignored so that the
                    // close still finishes.
                    if (this.Connected)
                        _client.Disconnect();
                }
                catch { }
            }

            this.Disconnect();
            if (serverRPC != null) serverRPC.Close();
            serverRPC = null;
        }

        /// <summary>
        /// Признак доступности к клиенту (запущен/остановлен)
        /// </summary>
        public bool Connected
        {
            // Connected only when the connector is open and its network stream exists and is
            // writable.
            get { return _client != null && !_client.Connector.IsClosed && _client.Connector.networkStream != null && _client.Connector.networkStream.CanWrite; }
        }
        #endregion

        #region Props
        /// <summary>
        /// IP-адрес клиента
        /// </summary>
        public static string IPAdress = "127.0.0.1";

        /// <summary>
        /// Порт клиента
        /// </summary>
        public static int PanelPort = 6890;
        #endregion

    }
}
