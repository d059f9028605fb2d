using System;
using System.Net;
using System.Threading;
using System.Web.Hosting;
using Alnotor;
using Alnotor.Hosting;

namespace Cassini
{
    /// <summary>
    /// The ASP.NET host of the web application: Server creates it in the application's domain
    /// (ApplicationHost.CreateApplicationHost) and configures it; Start listens on the server's port with an
    /// HttpListener and hands each request to a Connection_next, whose Request_next passes it to HttpRuntime.
    /// When ASP.NET shuts the domain down by itself (a changed web.config or bin folder), the host asks the
    /// server to restart it.
    /// </summary>
    public class Host_next : MarshalByRefObject, IRegisteredObject
    {
        Server _server;
        Settings _settings;
        HttpListener _listener;
        // Set when the server stops the host, so the domain's shutdown then asks for no restart.
        volatile bool _stopped;

        public string Version { get; private set; }
        public string ServerName { get; private set; }
        public DateTime StartTime { get; private set; }

        public TimeSpan WorkingTime
        {
            get { return DateTime.Now - StartTime; }
        }

        public int Port
        {
            get { return _settings.UseHttp ? _settings.HttpPort : _settings.HttpsPort; }
        }

        public string VirtualPath
        {
            get { return _settings.VirtualPath; }
        }

        public string PhysicalPath
        {
            get { return _settings.PhysicalPath; }
        }

        /// <summary>The virtual path with a trailing slash: "/Zalvavik" gives "/Zalvavik/".</summary>
        public string NormalizedVirtualPath
        {
            get { return VirtualPath.EndsWith("/") ? VirtualPath : VirtualPath + "/"; }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Configure(Server server, Settings settings)
        {
            _server = server;
            _settings = settings;
            Version = server.Version;
            ServerName = server.ServerName;
            if (settings.WatchDogTimeout > 0)
                Connection_next.CONNECTION_DEAD_TIMEOUT = settings.WatchDogTimeout;
            HostingEnvironment.RegisterObject(this);
        }

        public void Start()
        {
            _stopped = false;
            StartTime = DateTime.Now;
            _listener = new HttpListener();
            _listener.Prefixes.Add(_server.Protocol + "://+:" + Port + "/");
            _listener.Start();
            ConnectionCollector.Instance.InitializeWatcher();
            _listener.BeginGetContext(OnContext, _listener);
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListener listener = (HttpListener)ar.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
                listener.BeginGetContext(OnContext, listener);
            }
            catch (Exception)
            {
                // the listener was stopped
                return;
            }
            Connection_next conn = new Connection_next(this, context);
            ConnectionCollector.Instance.RegisterConnection(conn);
            try
            {
                conn.ProcessOneRequest();
            }
            catch (Exception ex)
            {
                Log.Write("Request processing failed.", ex, Log.LogType.Warning);
            }
            finally
            {
                ConnectionCollector.Instance.UnregisterConnection(conn);
                try { context.Response.Close(); }
                catch { }
            }
        }

        public void Stop()
        {
            _stopped = true;
            StopListener();
            ConnectionCollector.Instance.StopWatcher();
            HostingEnvironment.UnregisterObject(this);
        }

        void IRegisteredObject.Stop(bool immediate)
        {
            bool restart = !_stopped;
            _stopped = true;
            StopListener();
            HostingEnvironment.UnregisterObject(this);
            if (restart)
                _server.Restart();
        }

        void StopListener()
        {
            HttpListener listener = Interlocked.Exchange(ref _listener, null);
            if (listener != null)
                listener.Close();
        }

        public AppDomain GetDomain()
        {
            return AppDomain.CurrentDomain;
        }

        public string GetMappedVirtualPathValue(string virtualPath)
        {
            return _server.GetMappedPhysicalPath(virtualPath);
        }

        public bool IsVirtualPathAppPath(string path)
        {
            return string.Equals(path, VirtualPath, StringComparison.OrdinalIgnoreCase)
                || string.Equals(path, NormalizedVirtualPath, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsVirtualPathInApp(string path)
        {
            if (path == null)
                return false;
            if (VirtualPath == "/")
                return path.StartsWith("/");
            return path.StartsWith(NormalizedVirtualPath, StringComparison.OrdinalIgnoreCase)
                || string.Equals(path, VirtualPath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// pathIsDir: the path lies in a folder mapped with Server.AddMappedPath, whose files are sent as they are,
        /// without ASP.NET. No path is redirected.
        /// </summary>
        public bool IsVirtualPathInApp(string path, out bool pathIsDir, out string redirectToDir)
        {
            redirectToDir = null;
            pathIsDir = false;
            if (!IsVirtualPathInApp(path))
                return false;
            if (path.Length > NormalizedVirtualPath.Length)
                pathIsDir = !string.IsNullOrEmpty(GetMappedVirtualPathValue(path.Substring(NormalizedVirtualPath.Length)));
            return true;
        }
    }
}
