/*
 * Sets up a two-way debugger link over WCF named pipes. CreateHost publishes DebuggerService under
 * the client pipe address, and the client methods connect a DebuggerServiceClient to the panel
 * pipe address. Both connections live in static fields, so every WpfRpc instance shares one client
 * and one host. ClientOpen creates or rebuilds the client on demand. Disconnect drops only the
 * client, while Close shuts down both the client and the host.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Rpc for WPF
    /// </summary>
    public class WpfRpc : IPlatformRPC
    {
        const string PIPE_CLIENT = "net.pipe://alnotor/client";
        const string PIPE_PANEL = "net.pipe://alnotor/panel";

        /// <summary>
        /// Static, so it is shared by all instances. ClientOpen replaces it whenever it is missing
        /// or no longer usable.
        /// </summary>
        static DebuggerServiceClient _client;
        static ServiceHost _host;

        #region Client
        /// <summary>
        /// Create debugger rpc client
        /// </summary>
        public IDebuggerServiceClient ClientCreate()
        {
            // 52428800 bytes is 50 × 1024 × 1024. Timeouts of TimeSpan.MaxValue keep an idle pipe
            // from timing out.
            NetNamedPipeBinding b = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
            b.ReaderQuotas.MaxStringContentLength = 52428800;
            b.MaxReceivedMessageSize = 52428800;
            b.ReceiveTimeout = TimeSpan.MaxValue;
            b.SendTimeout = TimeSpan.MaxValue;

            EndpointAddress epa = new EndpointAddress(String.Format("{0}/Debugger", PIPE_PANEL));
            _client = new DebuggerServiceClient(b, epa);

            return _client;
        }

        /// <summary>
        /// Open client
        /// </summary>
        public IDebuggerServiceClient ClientOpen()
        {
            // The recursive call sees the new client in the Created state and opens it.
            if (_client == null)
            {
                _client = (DebuggerServiceClient)ClientCreate();
                return ClientOpen();
            }

            // A client in the Opening or Opened state falls through and is returned as it is.
            switch (_client.State)
            {
                case CommunicationState.Created:
                    _client.Open();
                    break;
                case CommunicationState.Closing:
                case CommunicationState.Closed:
                case CommunicationState.Faulted:
                    // A closed or faulted channel cannot be reopened, so a new client replaces it.
                    _client = (DebuggerServiceClient)ClientCreate();
                    return ClientOpen();
            }

            return _client;
        }

        /// <summary>
        /// Is client connected?
        /// </summary>
        public bool Connected
        {
            // Only the Opened state counts as connected.
            get { return _client != null && _client.State == CommunicationState.Opened; }
        }

        /// <summary>
        /// Is client connected?
        /// </summary>
        public bool IsClientOpened()
        {
            // This can create and open a new client, so the check has side effects.
            ClientOpen();
            return Connected;
        }

        /// <summary>
        /// Disconnect
        /// </summary>
        public void Disconnect()
        {
            if (_client != null)
            {
                // Abort tears the channel down at once, without a graceful close.
                _client.Abort();
                _client.CloseAsyncMessager();
                _client = null;
            }
        }
        #endregion

        #region Host
        /// <summary>
        /// Creates debugger rpc host
        /// </summary>
        public void CreateHost()
        {
            try
            {
                _host = new ServiceHost(typeof(DebuggerService), new Uri[]{
                    new Uri(PIPE_CLIENT)});

                ServiceDebugBehavior serviceDebugBehavior = _host.Description.Behaviors.Find<ServiceDebugBehavior>();
                if (serviceDebugBehavior == null)
                {
                    serviceDebugBehavior = new ServiceDebugBehavior();
                    _host.Description.Behaviors.Add(serviceDebugBehavior);
                }

                if (!serviceDebugBehavior.IncludeExceptionDetailInFaults)
                {
                    // Exceptions thrown by the service reach callers as fault details.
                    serviceDebugBehavior.IncludeExceptionDetailInFaults = true;
                }

                NetNamedPipeBinding b = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                // These are the same limits as on the client side, so messages up to 50 MiB pass
                // in either direction.
                b.ReaderQuotas.MaxStringContentLength = 52428800;
                b.MaxReceivedMessageSize = 52428800;
                b.ReceiveTimeout = TimeSpan.MaxValue;
                b.SendTimeout = TimeSpan.MaxValue;
                _host.AddServiceEndpoint(typeof(IDebuggerService), b, "Debugger");

                _host.Open();
            }
            catch (Exception ex)
            {
                // A null host tells Close there is nothing to close.
                Log.Write("Debugger::constructor failed", ex);
                _host = null;
            }
        }

        /// <summary>
        /// Creates debugger rpc host
        /// </summary>
        public void CreateHost(int portNumber)
        {

        }

        /// <summary>
        /// Close all
        /// </summary>
        public void Close()
        {
            if (_client != null)
            {
                // Errors are swallowed so that the host is still closed even when the client fails
                // to close.
                try
                {
                    _client.Disconnect();
                    _client.InnerChannel.Close();
                }
                catch (Exception)
                { }

                _client = null;
            }

            if (_host != null)
            {
                try
                {
                    // The field is cleared even if Close throws, so a later CreateHost starts
                    // fresh.
                    _host.Close();
                }
                catch (Exception)
                { }

                _host = null;
            }
        }
        #endregion
    }
}
