/*
 * Carries debugger calls over WCF named pipes. The host side publishes DebuggerService at the
 * panel pipe under the relative address Debugger, and the client side connects to the Debugger
 * endpoint under the client pipe. Client and host are static, so all instances share one of each.
 * ClientOpen builds and opens the client on demand and replaces it whenever the channel has closed
 * or faulted; Connected reports true only for an Opened channel. Close and DisconnectLocal release
 * the client before the host, and Close delays the host shutdown on a pool thread.
 */
using System;
using System.Threading;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Diagnostics;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Реализация IPlatformRPC c использованием WPF. Используется для отладки в Win32
	/// </summary>
	public class WpfRpc : IPlatformRPC
	{
		const string PIPE_CLIENT = "net.pipe://alnotor/client";
		const string PIPE_PANEL = "net.pipe://alnotor/panel";
		static DebuggerServiceClient _client = null;
		static ServiceHost _host = null;
		public object _objLock{get;set;}

		public IDebuggerServiceClient ClientCreate()
		{
            // The client binding mirrors the host's: no security, raised size quotas and unlimited
            // timeouts, so idle debug sessions never time out.
            NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
            binding.ReaderQuotas.MaxStringContentLength = 52428800;
            binding.MaxReceivedMessageSize = 52428800;
            binding.ReceiveTimeout = TimeSpan.MaxValue;
            binding.SendTimeout = TimeSpan.MaxValue;
            EndpointAddress address = new EndpointAddress(string.Format("{0}/Debugger", PIPE_CLIENT));
			_client = new DebuggerServiceClient(binding,address);
            return _client;
		}

        public IDebuggerServiceClient ClientOpen()
		{
			// With no client yet, one is created, and the recursive call then opens it through the
			// Created branch.
			if (_client == null)
				{
				_client = (DebuggerServiceClient) ClientCreate();
				return ClientOpen();
				}

			// States not listed, such as Opening and Opened, return the existing client unchanged.
			switch (_client.State)
			{
				case CommunicationState.Created:
					_client.Open();
					break;
				// A closing, closed or faulted WCF channel cannot be reopened, so a new one is built
				// and opened through the recursive call.
				case CommunicationState.Closing:
				case CommunicationState.Closed:
				case CommunicationState.Faulted:
					_client = (DebuggerServiceClient)ClientCreate();
					return ClientOpen();
			}
			return _client;
		}

		public bool Connected
		{
			get
			{				
				return (_client != null && _client.State == CommunicationState.Opened);
			}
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
					// Close is tried only on an open channel; if it throws, Abort releases the
					// channel, and the field is cleared either way.
					if (_client.State == CommunicationState.Opened)
					{
						_client.Close();
					}
				}
				catch
				{
					_client.Abort();
				}
				_client = null;
			}
		}
		
		public void CreateHost()
		{
			try
			{
                NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                binding.ReaderQuotas.MaxStringContentLength = 52428800;
                binding.MaxReceivedMessageSize = 52428800;
                binding.ReceiveTimeout = TimeSpan.MaxValue;
                binding.SendTimeout = TimeSpan.MaxValue;
				if (_host == null)
				{
					_host = new ServiceHost(typeof(DebuggerService), new System.Uri(PIPE_PANEL));
					ServiceDebugBehavior debug = _host.Description.Behaviors.Find<ServiceDebugBehavior>();
					if (debug == null)
					{
						debug = new System.ServiceModel.Description.ServiceDebugBehavior();
						_host.Description.Behaviors.Add(debug);
					}

					// Fault messages returned to clients then carry the service's exception
					// details.
					if (debug.IncludeExceptionDetailInFaults == false)
					{
						debug.IncludeExceptionDetailInFaults = true;
					}
                    _host.AddServiceEndpoint(typeof(IDebuggerService), binding, "Debugger");
				}

				// If creation or Open throws, the error is logged and _host is cleared, so the
				// next CreateHost builds a new host.
				if (_host.State != CommunicationState.Opened)
				{
					_host.Open();
				}

            }
            catch (Exception e)
            {
                Log.Write("Debugger::constructor failed", e);
                _host = null;
            }
        }

		public void Close()
		{
            Disconnect();
			if (_host != null)
			{
				ServiceHost tempHost = _host;
				ThreadPool.QueueUserWorkItem(delegate(object a)
					{
						Thread.Sleep(200);
                        try
                        {
						    tempHost.Close();
                        }
                        catch{}
					});
				_host = null;
			}
		}

        public void DisconnectLocal()
        {
            if (_client != null)
            {
                // Disconnect is sent to the service before the channel closes, and only while it
                // is open; a closed or faulted client is simply dropped.
                if (_client.State == CommunicationState.Opened)
                {
                    try
                    {
                        _client.Disconnect();
                        _client.Close();
                    }
                    catch
                    {
                        _client.Abort();
                    }
                }
                _client = null;
            }
            if (_host != null)
            {
                try
                {
                    if (_host.State == CommunicationState.Opened)
                    {
                        _host.Close();
                    }
                }
                catch
                {
                }
                _host = null;
            }
            this.Disconnect();
        }

	}
}
