/*
 * Holds the one process-wide context through which the warehouse program reaches its managers,
 * storages, configuration and serializer, plus helpers that inspect the current ASP.NET request.
 * Current creates the instance lazily. Callers then fill it with Init, attach the application
 * instance with SetAppInstance, and mark readiness with OnEndInit, which sets the volatile
 * IsInitialized flag that other threads can read. The request helpers turn a missing HTTP context
 * or request into null or, for IsManagementCall, into a management call. CreateAuthForUser uses
 * these helpers to choose what it serializes.
 */
using System;
using System.Web;
using Alnotor.Connectivity;
using Alnotor.Infrastructure;
using Alnotor.Threading;
using Alnotor.Warehouse.Managers;
using Alnotor.Warehouse.Plugins;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Контекст исполняемой программы
    /// </summary>
    /// <remarks>Через этот класс осуществляется доступ к основным возможностям и параметрам программы</remarks>
    public class BaseRuntimeContext : IDisposable
    {
        #region singleton     
        private EnvironmentManager _environmentManager = new EnvironmentManager();
        private ConfigurationWrapper _configuration = new ConfigurationWrapper();

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both saw null from each building an instance.
        /// </summary>
        private static BaseRuntimeContext _current;
        private static Object _currentLock = new object();
        JobSchedulerManager _jobScheduller = new JobSchedulerManager();
        public static BaseRuntimeContext Current
        {
            get
            {
                if (_current == null)
                {
                    lock (_currentLock)
                    {
                        if (_current == null)
                        {
                            _current = new BaseRuntimeContext();
                        }
                    }
                }
                return _current;
            }
        }
        /// <summary>
        /// Volatile, so the true written by OnEndInit is seen by other threads without a lock.
        /// </summary>
        public volatile bool IsInitialized = false;
        public ConfigurationWrapper Configuration => _configuration;
        #endregion

        #region params
        public XmlSerializer Serializer { get; private set; }
        public EnvironmentManager EnvironmentManager => _environmentManager;
        // внешние классы
        public Alnotor.Infrastructure.AppInstance AppInstance { get; private set; }
        public TablesManager TablesManager { get; private set; }
        public JobSchedulerManager JobSchedulerManager { get; private set; }
        public IStorageUploadManager<ProductCollection> ProductsExchange { get; private set; }
        public IProductsManager ProductsManager { get; private set; }
        public ILabelsStorage LabelsStorage { get; private set; }
        public ICashRegistersStorage CashRegistersStorage { get; private set; }
        public IPalletsStorage PalletsStorage { get; private set; }      
        public ICellsManager CellManager { get; private set; }
        public IPluginManager PluginManager { get; private set; }

        public IServerEvents ServerEvents { get; set; }
        public DocumentCrossThreadLock DocumentWriteLocker { get; set; }
        public DocumentStorage DocumentsManager { get; private set; }
        #endregion

        #region Methods - sync devices
        
        public DeviceInfoCollection GetAllDevices()
        {
            return DeviceStorage.MakeCombinedDeviceInfos();
        }

        /// <summary>
        /// Keeps devices whose last report is within twice ClientExchangeTimeEnd milliseconds; with
        /// 30000 the cutoff is 60 seconds, so a device last heard 70 seconds ago is left out.
        /// </summary>
        public DeviceInfoCollection GetActiveDevices()
        {
            var allDevices = DeviceStorage.MakeCombinedDeviceInfos();
            int deviceUnactivateTimeMs = Configuration.ClientExchangeTimeEnd * 2;

            var Devices = new DeviceInfoCollection();
            // Now is read once so every device is measured against the same instant.
            var dt = DateTime.Now;
            foreach (var device in allDevices)
            {
                if (device.LastInfoTime.AddMilliseconds(deviceUnactivateTimeMs) < dt)
                    continue;
                Devices.Add(device);
            }
            return Devices;
        }

        #endregion

        #region Methods - init        

        /// <summary>
        /// Until this runs, the managers and storages below are null. SetAppInstance needs the
        /// JobSchedulerManager created here, so Init must come first. The managers built with this
        /// receive the context itself.
        /// </summary>
        public void Init(XmlSerializer serializer, IPluginManager pluginManager, IProductsManager productsManager)
        {
            Serializer = serializer;
            PluginManager = pluginManager;
            TablesManager = new TablesManager(this);
            CellManager = new CellManager(this);
            ProductsExchange = new ProductsExchangeManager(this);
            ProductsManager = productsManager;
            LabelsStorage = new DefaultLabelsStorage();
            CashRegistersStorage = new DefaultCashRegistersStorage();
            PalletsStorage = new DefaultPalletsStorage();
            JobSchedulerManager = new JobSchedulerManager();
            DocumentWriteLocker = new DocumentCrossThreadLock();
            this.DocumentsManager = DocumentStorage.Current;
        }

        /// <summary>
        /// Starts the scheduler service with the given instance, so this throws if Init has not yet
        /// created JobSchedulerManager.
        /// </summary>
        public void SetAppInstance(Alnotor.Infrastructure.AppInstance appInstance)
        {
            AppInstance = appInstance;
            JobSchedulerManager.InitSchedulerService(AppInstance);
        }

        #endregion

        public void OnEndInit()
        {
            IsInitialized = true;
        }

        public void Dispose()
        {
            // The null-conditional call lets Dispose run even when Init never did.
            JobSchedulerManager?.UninitSchedulerService();
        }

        public static HttpContext ContextSafe
        {
            get
            {
                try
                {
                    if (HttpContext.Current == null)
                        return null;
                    // In System.Web, reading Request throws when a context exists without a
                    // request, such as during application start; the catch turns that into null so
                    // callers test only for null.
                    var r = HttpContext.Current.Request;
                    return HttpContext.Current;
                }
                catch
                {
                    return null;
                }
            }
        }

        public string CreateAuthForUser()
        {
            // Without server authorization, or for an administrator calling from a management
            // client, this branch serializes typeof(Authorization) instead of an object tied to
            // the caller's user name.
            if (!AppInstance.CacheSettings.HasServerAuth || (IsManagementCall && IsCallerRoleAdmin()))
                return Serializer.Serialize(typeof(Authorization));

            var auth = new AuthorizationForUser(GetCallerUserName());
            return Serializer.Serialize(auth);
        }

        /// <summary>
        /// Any exception, such as no current HTTP context or user, is read as not an administrator.
        /// </summary>
        private bool IsCallerRoleAdmin()
        {
            try
            {
                var currentUser = HttpContext.Current.User;
                return currentUser.IsInRole(Security.RoleUserGroup.Administrator.ToString());
            }
            catch { return false; }
        }

        /// <summary>
        /// Gives null when the current context or user cannot be read.
        /// </summary>
        private string GetCallerUserName()
        {
            try
            {
                var currentUser = HttpContext.Current.User;
                return currentUser.Identity.Name;
            }
            catch { return null; }
        }

        public static bool IsManagementCall
        {
            get
            {
                var isManagement = false;
                try
                {
                    var context = ContextSafe;
                    // Calls outside any request count as management calls. Inside a request, only
                    // a ClientType header equal to Panel makes it one, and any exception leaves
                    // the result false.
                    if (context == null)
                        return true;

                    var clientMode = context.Request.Headers["ClientType"];
                    if (!string.IsNullOrEmpty(clientMode) && clientMode == "Panel")
                        isManagement = true;
                }
                catch { }
                return isManagement;
            }
        }
    }
}
