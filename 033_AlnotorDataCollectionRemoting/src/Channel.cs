/*
 * Accepts TCP connections on one port and runs each connection on its own session. Open starts a
 * background thread that binds to all local IPv4 addresses and loops on Accept. For each
 * connection it creates a session via CreateSession (an HttpSession by default), records it and
 * starts it. Close clears the listen flag, wakes the blocked Accept with a loopback connection so
 * the loop exits and closes the listening socket, then closes every recorded session.
 * GetServerObject maps a request URL to a new instance of a type registered with RemotingServices.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// An fully functionally HTTP channel implementing actual TCP socket listener.
	/// </summary>
	public class Channel : IChannel
	{

		private string name;
		private int port;
		private Socket socket;
		private Thread listeningThread;
		/// <summary>
		/// Most recently accepted session; each accept overwrites it, so Close reaches earlier
		/// sessions only through the sessions list.
		/// </summary>
		private Session session;

		private bool listen = false;
		private ArrayList sessions = new ArrayList();

		/// <summary>
		/// Creates new HTTP channel instance.
		/// </summary>
		/// <param name="name">HTTP channel instance name.</param>
		/// <param name="port">Port number to listen to.</param>
		/// <exception cref="ArgumentNullException"/>
		public Channel(string name, int port)
		{
			if (name == null || name.Length == 0)
				throw new ArgumentNullException("name", "Value cannot be empty or null");

			this.name = name;
			this.port = port;
		}

		/// <summary>
		/// Gets the name of channel instance.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Gets the TCP port number channel is redirected to.
		/// </summary>
		public int Port
		{
			get { return port; }
		}

		/// <summary>
		/// Open the channel to see requests on.
		/// </summary>
		public void Open()
		{
			Initialize();
		}

		/// <summary>
		/// Close receiving socket.
		/// </summary>
		public void Close()
		{
			listen = false;

			if (session != null)
				session.Close();

			// connect to ourselves to stop listening

			try
			{
				// Accept blocks until a client arrives, so a throwaway loopback connection is what
				// lets the listening thread return and see the cleared flag. A SocketException,
				// for example when nothing is listening on the port, is ignored.
				Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				s.Connect(new IPEndPoint(IPAddress.Loopback, port));
				s.Send(new byte[1]);
				s.Shutdown(SocketShutdown.Both);
				s.Close();
			}

			catch (SocketException)
			{
			}

			CloseSessions();
		}

		/// <summary>
		/// Closes all current sessions.
		/// </summary>
		public void CloseSessions()
		{
			foreach (Session session in sessions)
			{
				session.Close();
			}

			sessions.Clear();
		}
		
		public bool IsOpen
		{
			get { return listen; }
		}

		internal void Initialize()
		{
			socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			
			listen = true;

			listeningThread = new Thread(new ThreadStart(Listen));
			listeningThread.Start();

			OnInitialization();
		}

		protected virtual void OnInitialization()
		{
		}

		public virtual object GetServerObject(string requestUrl)
		{
			// An unregistered URL gives null from the service table and becomes a WebException.
			// Each call creates a new instance through the type's public parameterless
			// constructor, so no object state carries over between requests.
			Type serviceType = RemotingServices.RegisteredServices[requestUrl];
			if (serviceType == null)
				throw new WebException(String.Format("Requested service '{0}' is not listed in current web server services list.", requestUrl));
			return Activator.CreateInstance(serviceType);
		}

		private void Listen()
		{
			IPAddress ipAddress = IPAddress.Any;
			IPEndPoint localEP = new IPEndPoint(ipAddress, port);

			socket.Bind(localEP);
			socket.Listen(7829375);

			while (listen)
			{
				Socket acceptSocket = socket.Accept();

				if (!listen)
					break;

				// StartSession returns as soon as the session thread is started, so
				// OnSessionComplete below runs right away rather than when the client disconnects,
				// and the loop goes straight back to Accept.
				session = CreateSession(acceptSocket);
				sessions.Add(session);

				OnAcceptSession(session);

				session.StartSession();

				OnSessionComplete(session);
			}

			socket.Close();
		}

		private void OnAccept_callback(IAsyncResult asyncResult)
		{
			Socket acceptSocket = socket.EndAccept(asyncResult);

			session = CreateSession(acceptSocket);

			OnAcceptSession(session);

			session.StartSession();

			OnSessionComplete(session);
		}

		protected virtual Session CreateSession(Socket acceptSocket)
		{
			return new HttpSession(this, acceptSocket);
		}

		protected virtual void OnAcceptSession(Session session)
		{
		}

		protected virtual void OnSessionComplete(Session session)
		{
		}

	}

}
