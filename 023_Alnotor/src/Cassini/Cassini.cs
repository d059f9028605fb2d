using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Alnotor;
using Alnotor.Hosting;

namespace Cassini
{
    public delegate void ServerRestartEvent(Server server);

    /// <summary>
    /// Hosts the web application in a separate application domain. It derives from
    /// MarshalByRefObject so that the host in that domain can call back into it across the domain
    /// boundary.
    /// </summary>
    public class Server : MarshalByRefObject, IDisposable
    {
        //The default language of the advertised strings.
        const string _strLang = "en-US";
        // These constants are the text that are to be advertised to discovering
        // Devices on the network.
        const string _strManufacturer = "Sample Vendor Ltd";
        const string _strModelName = "ZalvaVik Server";
        const string _strManufacturerUrl = "http://vendor.example/";

        /// <summary>
        /// The physical directory that this server is running in
        /// </summary>
        private string _installPath;

        #region Member Variables
        string _serverName;     // name of the service
        Settings _settings;
        /// <summary>
        /// Callback that recreates the host. Queued on the worker thread pool
        /// when a restart is requested
        /// </summary>
        WaitCallback _restartCallback;
        // The Host object we make calls into
        Host_next _host;
        IWSDDeviceHost _wsdDeviceHost = null;
        // Flag for stoping service.
        bool _isServerStoped;
        #endregion

        internal string ServerName
        {
            get { return _serverName; }
        }

        /// <summary>
        /// Also advertised as the model description in the device metadata.
        /// </summary>
        public string Version { get; private set; }

        public string Protocol
        {
            // Follows the same UseHttp switch as Port, so the two always agree.
            get { return _settings.UseHttp ? "http" : "https"; }
        }

        public void AddMappedPath(string virtualPath, string physicalFolder)
        {
            _mappedPathes.AddMapping(virtualPath, physicalFolder);
        }

        public string GetMappedPhysicalPath(string virtualPath)
        {
            return _mappedPathes.GetPhysicalPath(virtualPath);
        }

        MappedPaths _mappedPathes = new MappedPaths();

        public Server(string serverName, string version, Settings settings)
        {
            _settings = settings;
            _restartCallback = new WaitCallback(RestartCallback);
            // May be null when the ASP.NET registry key can't be read. That error is logged, not
            // thrown.
            this._installPath = GetInstallPathAndConfigureAspNetIfNeeded();
            _serverName = serverName;
            this.Version = version;
            // The host is only created here. It does not serve requests until Start is called.
            CreateHost();
        }

        /// <summary>
        /// The form 065's PrintService and 070's WarehouseService call: plain HTTP on the port. Their code base's
        /// folder reads "file:/..." under Mono, which their "file:\" check misses: the "file:" prefix is dropped here.
        /// </summary>
        public Server(int port, string serverName, string virtualPath, string physicalPath, string version)
            : this(serverName, version, new Settings { UseHttp = true, HttpPort = port, VirtualPath = virtualPath,
                PhysicalPath = physicalPath.StartsWith("file:") ? physicalPath.Substring(5) : physicalPath })
        {
        }

        //  Get a lifetime service object to control the lifetime
        //  policy for this instance
        public override object InitializeLifetimeService()
        {
            // Returning null designates an infinite non-expiring lease.
            return null;
        }
        //  Property for retrieving the physical path where this instance
        //  is running.
        public String PhysicalPath
        {
            get
            {
                return _settings.PhysicalPath;
            }
        }

        //  Property for retrieving the port this server is listening
        //  on. DANGER, WILL ROBINSON: this may change during the lifetime
        //  of an instance, so don't cache the return value of this 
        //  property.
        public int Port
        {
            get
            {
                return _settings.UseHttp ? _settings.HttpPort : _settings.HttpsPort;
            }
        }

        //  Url to access on localhost. DANGER, WILL ROBINSON: this may change
        //  during the lifetime of an instance, so don't cache the return value
        //  of this property.
        public String RootUrl
        {
            get
            {
                return Protocol + "://localhost:" + Port + _settings.VirtualPath;
            }
        }

        //  Property for retrieving the virtual path this instance
        //  is answering requests for.
        public String VirtualPath
        {
            get
            {
                return _settings.VirtualPath;
            }
        }

        //  Property for retrieving the physical directory from which
        //  ASP.NET is loaded.
        public string InstallPath
        {
            get
            {
                return _installPath;
            }
        }

        // Create the host for the web application
        private void CreateHost()
        {
            // Creates a new application domain rooted at the physical path. The returned object
            // lives in that domain.
            _host = (Host_next)ApplicationHost.CreateApplicationHost(
                typeof(Host_next), _settings.VirtualPath, _settings.PhysicalPath);
            // Passes this server to the host in the other domain, along with the settings.
            _host.Configure(this, _settings);
        }

        // Event
        public event ServerRestartEvent OnServerRestart;

        // Call event for unload host
        public void RecycleInit()
        {
            // Copied to a local first, so a handler removed after the null check is not called
            // through a null reference.
            ServerRestartEvent handler = OnServerRestart;
            if(handler != null)
                handler(this);
        }

        // Create WSDDeviceHost
        public void CreateWSDDeviceHost(string asmxFileName, string strFriendlyName)
        {

            //
            // Create metadata for this Device Host.  Metadata contains various types
            // of information about the Device, including human-readable information 
            //  such as the manufacturer name.  In addition, it contains structured data
            //  such as a list of Hosted Services.
            //

            //  The manufacturer of this Device.
            WSD_LOCALIZED_STRING_LIST wszManufacturer =
                new WSD_LOCALIZED_STRING_LIST(
                new WSD_LOCALIZED_STRING(_strLang, _strManufacturer));

            //  The model name of this Device.
            WSD_LOCALIZED_STRING_LIST wszModelName =
                    new WSD_LOCALIZED_STRING_LIST(
                    new WSD_LOCALIZED_STRING(_strLang, _strModelName));

            string strHostName = System.Net.Dns.GetHostName();
            Uri modelUri = new Uri(String.Format("{0}://{1}:{2}/", Protocol, strHostName, Port.ToString()));
            WSD_THIS_MODEL_METADATA tmmModelMetadata =
                new WSD_THIS_MODEL_METADATA(
                    wszManufacturer,                   // manufacturer
                    _strManufacturerUrl,               // manufacturer URL
                    wszModelName,                      // model name
                    Version,                          // model description
                    modelUri);                  // model URL


            // Create the name of this Device, known as the 'friendly name'.
            WSD_LOCALIZED_STRING_LIST wszDeviceDescription =
                new WSD_LOCALIZED_STRING_LIST(
                    new WSD_LOCALIZED_STRING(_strLang, strFriendlyName));

            WSD_THIS_DEVICE_METADATA tdmDeviceMetadata =
                new WSD_THIS_DEVICE_METADATA(wszDeviceDescription);


            // The service type advertised by this Device.
            WSDXML_NAME serviceTypeName = new WSDXML_NAME("Server");
            WSDXML_NAMESPACE serviceTypeNamespace =
                new WSDXML_NAMESPACE("http://schemas.vendor.example/ws/zalvaVik", "ZalvaVik");
            // The name and its namespace are linked in both directions.
            serviceTypeName.SetNamespace(serviceTypeNamespace);
            serviceTypeNamespace.SetName(serviceTypeName);
            WSD_NAME_LIST ServiceTypes = new WSD_NAME_LIST(serviceTypeName);

            WSDXML_NAME deviceTypeName = new WSDXML_NAME("Device");
            WSDXML_NAMESPACE deviceTypeNamespace =
                new WSDXML_NAMESPACE("http://schemas.xmlsoap.org/ws/2006/02/devprof", "wsdp");
            deviceTypeName.SetNamespace(deviceTypeNamespace);
            deviceTypeNamespace.SetName(deviceTypeName);
            // Advertises both the ZalvaVik service type and the standard wsdp Device type.
            WSD_NAME_LIST DeviceTypes = new WSD_NAME_LIST(ServiceTypes, deviceTypeName);


            // The service names we export
            //  "ZalvaVik Service"
            WSD_SERVICE_METADATA sm = new WSD_SERVICE_METADATA("ZalvaVik Service", DeviceTypes);

            // Create a Service Model description for all the services we are providing.
            WSD_HOST_METADATA hmHostMetadata =
                new WSD_HOST_METADATA(sm);

            // A new GUID on every call, so each device host gets a fresh identity.
            Guid guidDeviceHostInstance = Guid.NewGuid();
            //  Get the Device Host object so we can configure its metadata.
            WSDAPI.WSDCreateDeviceHost(
                "urn:uuid:" + guidDeviceHostInstance.ToString(),
                IntPtr.Zero,
                out _wsdDeviceHost);

            //  Use the Device Host object to set the metadata.
            _wsdDeviceHost.SetMetadata(
                tmmModelMetadata.Structure,
                tdmDeviceMetadata.Structure,
                hmHostMetadata.Structure,
                IntPtr.Zero);

            // Advertising on the network begins only after the metadata has been set.
            _wsdDeviceHost.Start(0, IntPtr.Zero, IntPtr.Zero);
        }

        // Restart host.
        public void Restart()
        {
            // Ignored once Stop has been called. Otherwise it returns at once and the work runs on
            // a pool thread.
            if (!_isServerStoped)
                ThreadPool.QueueUserWorkItem(_restartCallback); // create new AppHost after time
        }
        private void RestartCallback(object unused)
        {
            // Waits 15 000 ms before a new host is created.
            Thread.Sleep(1000 * 15);
            Log.Write("RestartCallback createhost");
            CreateHost();
            Log.Write("RestartCallback createhost end");
            // CreateHost has just set _host, so Start only starts it. OnServerRestart is raised
            // after that.
            Start();
            RecycleInit();
        }


        // Start host.
        public void Start()
        {
            // The host is null only after a stop or a failed stop. Clearing the flag here lets
            // Restart work again.
            if (_host == null)
            {
                _isServerStoped = false;
                CreateHost();
            }

            // Start the server. This will complete asynchronously, so the 
            // function will return while the server is still running.
            _host.Start();
        }

        // Stop host.
        public void Stop()
        {
            if (_host == null)
                return;

            // Set before stopping, so later Restart calls are ignored. A restart already queued
            // still runs after its delay.
            _isServerStoped = true;
            StopService();
        }

        /// <summary>
        /// Unlike Stop, this leaves the stopped flag untouched.
        /// </summary>
        internal void StopService()
        {
            if (_host == null)
            {
                return;
            }
            try
            {
                _host.Stop();
                // Unloads the application domain created by CreateApplicationHost.
                AppDomain.Unload(_host.GetDomain());
            }
            catch (Exception ex)
            {
                // A failed stop is logged as a warning and not rethrown.
                Log.Write("Stop service error.", ex, Log.LogType.Warning);
            }
            finally
            {
                // Cleared even when stopping fails, so the next Start builds a fresh host.
                _host = null;
            }

        }

        /// <summary>
        /// Stops the web host. The device host is terminated only if CreateWSDDeviceHost created
        /// it.
        /// </summary>
        public void Dispose()
        {
            StopService();
            if (_wsdDeviceHost != null)
                _wsdDeviceHost.Terminate();
        }

        //  Get the physical directory from which the web server is loading the dlls
        private String GetInstallPathAndConfigureAspNetIfNeeded()
        {
            // get the key
            RegistryKey key = null;
            string s = null;

            try
            {
                // cut the leading 'v' from the clr version, as the registry path
                // doesn't include it.
                string version = RuntimeEnvironment.GetSystemVersion();
                // Example: "v4.0.30319" becomes "4.0.30319".
                if (version.StartsWith("v", StringComparison.OrdinalIgnoreCase))
                    version = version.Substring(1);
                // Pads the version to four parts. Example: "4.0.30319" becomes "4.0.30319.0".
                for (int n = version.Split('.').Length; n < 4; n++)
                    version += ".0";

                // convert the version into a registry subkey
                string subkey =
                    "Software\\Microsoft\\ASP.NET\\" + version;

                // all versions but v1 use a zero last component
                if (!version.StartsWith("1.0."))
                    subkey = subkey.Substring(0, subkey.LastIndexOf('.') + 1) + "0";

                // Example subkey: "Software\Microsoft\ASP.NET\4.0.30319.0".
                key = Registry.LocalMachine.OpenSubKey(subkey);
                if (key != null)
                {
                    // If "Path" holds a non-string value, the cast throws. That exception is
                    // logged below and null is returned.
                    s = (string)key.GetValue("Path");
                }
                else
                {
                    // couldn't get it -- report error
                    Log.Write("Couldn't open the registry sub key \"" + subkey + "\".", Log.LogType.Error);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
            finally
            {
                if (key != null)
                    key.Close();
            }

            // Null when the key is missing or on any error.
            return s;
        }
    }
}
