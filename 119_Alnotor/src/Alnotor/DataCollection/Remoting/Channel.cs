/*
 * Runs a TCP listener on a background thread. Each accepted connection becomes a Session made by
 * the overridable CreateSession, is started on its own thread, and is kept in a list for later
 * shutdown. Open must come first: Initialize creates the socket and starts Listen, which binds to
 * all local addresses on Port. Close clears the listen flag, makes a throwaway loopback connection
 * so that the blocked Accept returns and the loop ends, and then closes every session. Sessions
 * call GetServerObject to turn a request URL into a new instance of the service type registered in
 * RemotingServices.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Threading;
using System.Runtime.Remoting;

namespace Alnotor.DataCollection.Remoting
{
	public class Channel : IChannel
	{
		/// <summary>
		/// Name of channel
		/// </summary>
		private string name;
		/// <summary>
		/// Communication port
		/// </summary>
		private int port;
		private Socket socket;
		private Thread listeningThread;
		/// <summary>
		/// current active session
		/// </summary>
		private Session session;
		/// <summary>
		/// Indicates that channel is open or not
		/// </summary>
		private bool listen = false;
		/// <summary>
		/// All sessions of channel
		/// </summary>
		private ArrayList sessions = new ArrayList();

		/// <summary>
		/// Rejects a null or empty name with ArgumentNullException; the port is not checked until
		/// Listen binds to it.
		/// </summary>
		public Channel(string name, int port)
		{
			if (name == null || name.Length == 0)
				throw new System.ArgumentNullException("Value cannot be empty or null", "name");
			this.name = name;
			this.port = port;
		}

		public string Name
		{
			get { return name; }
		}

		public int Port
		{
			get { return port; }
		}

		/// <summary>
		/// Open channel
		/// </summary>
		public void Open()
		{
			Initialize();
		}

		/// <summary>
		/// Close channel
		/// </summary>
		public void Close()
		{
            // send request to socket to finish waiting in 
            // socket.Accept() in Listen() call and close socket
			listen = false;
			// This field holds only the most recently accepted session; CloseSessions below closes
			// the full list.
			if (session != null)
				session.Close();

            // Connecting to the channel's own port on loopback unblocks Accept; because listen is
            // already false, Listen leaves its loop and closes the listening socket. A
            // SocketException, such as when nothing is listening, is ignored.
            try
			{
                Socket s = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                s.Connect( new IPEndPoint( IPAddress.Loopback, port ) );
                s.Send( new byte[] {0} );
                s.Shutdown(SocketShutdown.Both);
                s.Close();
            }
            catch (System.Net.Sockets.SocketException)
            {
                /* ignore */
            }
            
			CloseSessions();
		}

		public void CloseSessions()
		{
			foreach (Session session in sessions)
				session.Close();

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

		/// <summary>
		/// Each call creates a fresh instance with the type's parameterless constructor, so no
		/// object state carries over between requests; an unregistered URL raises WebException.
		/// </summary>
		public virtual object GetServerObject(string requestUrl)
		{
			Type type = RemotingServices.RegisteredServices[requestUrl];
			if (type == null)
				throw new WebException(string.Format("Requested service '{0}' is not listed in current web server services list.", requestUrl));
			return Activator.CreateInstance(type);
		}

		private void Listen() 
		{
			IPAddress iPAddress = IPAddress.Any;
			IPEndPoint iPEndPoint = new IPEndPoint( iPAddress, port );
			socket.Bind( iPEndPoint );
			socket.Listen(7829375);
			while (listen)
			{
				// Accept blocks until a client connects; the check after it lets the wake-up
				// connection from Close end the loop without creating a session.
				Socket acceptSocket = socket.Accept();
				if (!listen)
					break;
				session = CreateSession(acceptSocket);
				sessions.Add(session);
				OnAcceptSession(session);

				// it's smarter to create one more thread :)
				session.StartSession();
				// This runs as soon as the session thread has started, not when the session ends.
				OnSessionComplete(session);
			}
            socket.Close();
		}

		private void OnAccept_callback( IAsyncResult asyncResult )
		{
			Socket acceptSocket = socket.EndAccept( asyncResult );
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
