/*
 * Connects to an external application through COM by ProgID. It builds a connection string from
 * either a server and database or a file path, calls Connect, and then optionally creates a named
 * processor object on which InvokeMethod calls methods by name through late binding. Initialize
 * records the PID of the process that appeared while the COM object was created, so that Dispose
 * can kill it while calls are still running. InvokeMethod runs calls one at a time under a lock or
 * bounds them with a semaphore, and it treats string results that start with '#' as errors. On
 * messages or COM codes that signal a lost session, Reconnect disposes and reinitialises under a
 * lock, and the call is retried once. Subclasses supply the ProgID prefix and the display name.
 */
namespace Alnotor.Connectivity.OneC
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Diagnostics;
    using System.Reflection;
    using System.Threading;
    using System.Collections.Generic;

    using Alnotor.Warehouse;

    public abstract class OneC_8_DriverConnectorBase : IConnector, IDisposable, ILogClient
    {
        /// <summary>
        /// Static, so the process snapshots and COM creation are serialised across all connector
        /// instances; otherwise two instances initialising at once could each take the other's new
        /// process as their own.
        /// </summary>
        private static readonly object _objPidLock = new object();
        /// <summary>
        /// Static, so reconnects of every instance run one at a time, not only those of this
        /// instance.
        /// </summary>
        private static readonly object _reconnectLock = new object();
        /// <summary>
        /// Stays -1 until Initialize detects a new process; Dispose only tries to kill when it is
        /// not -1.
        /// </summary>
        int _nPid = -1;
        /// <summary>
        /// Number of calls currently inside DoInvokeMethod, changed with Interlocked; Dispose kills
        /// the tracked process only while it is above zero.
        /// </summary>
        int _nInvokes = 0;

        /// <summary>
        /// Static as well, so Dispose of any instance runs one at a time.
        /// </summary>
        static readonly object _disposeLock = new object();

        int _nMaxConcurrentInvokes;
        /// <summary>
        /// Only consulted when InvokeAsync is true; stays null until MaxConcurrentInvokes is set
        /// above zero.
        /// </summary>
        Semaphore _semaphore = null;
        /// <summary>
        /// When false, InvokeMethod runs calls one at a time under invokeLock; when true,
        /// concurrency is limited only by _semaphore, if one exists.
        /// </summary>
        bool _fInvokeAsync = false;
        public bool InvokeAsync
        {
            get
            {
                return _fInvokeAsync;
            }

            set
            {
                _fInvokeAsync = value;
            }
        }
        public int MaxConcurrentInvokes
        {
            get
            {
                return _nMaxConcurrentInvokes;
            }
            set
            {
                _nMaxConcurrentInvokes = value;

                // A value of zero or less leaves the current semaphore, if any, unchanged.
                if (_nMaxConcurrentInvokes > 0)
                {
                    // Initial and maximum counts are equal, so all slots start free; for example,
                    // 3 lets three calls run at once and a fourth waits.
                    _semaphore = new Semaphore(_nMaxConcurrentInvokes, _nMaxConcurrentInvokes);
                }
            }
        }
        public enum ConnectorTypeName
        {
            ComConnector,
            Application
        }
        public abstract string ApplicationName { get; }
        public abstract string GetOneCApplicationTypeName();

        /// <summary>
        /// Process name used to find the process started by COM creation in Initialize and killed
        /// by Dispose.
        /// </summary>
        const string PROCESS_NAME = "1cv8";

        string connectionString;
        public string ConnectionString { get { return connectionString; } }

        Type comType;
        /// <summary>
        /// The COM object created from the ProgID; extProcessorsMgr and dataProcessor are obtained
        /// through it in Initialize.
        /// </summary>
        object connector;
        object extProcessorsMgr;
        /// <summary>
        /// First holds Connect's return value, then is replaced by the created processor that
        /// InvokeMethod calls into.
        /// </summary>
        object dataProcessor;

        /// <summary>
        /// Milliseconds for the semaphore wait in InvokeMethod; 0 means wait without limit.
        /// </summary>
        private int timeout = 0;
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        private TimeoutBehavaior timeoutBehavaior = TimeoutBehavaior.NoTimeoutForDebug;
        public TimeoutBehavaior TimeoutBehavaior
        {
            get { return timeoutBehavaior; }
            set { timeoutBehavaior = value; }
        }

        ConnectorTypeName oneCTypeName = ConnectorTypeName.Application;
        public ConnectorTypeName OneCTypeName
        {
            get { return oneCTypeName; }
            set { oneCTypeName = value; }
        }

        bool loggingEnabled = true;
        public bool LoggingEnabled
        {
            get { return loggingEnabled; }
            set { loggingEnabled = value; }
        }

        #region Configurator Interface

        string id;
        [Description("Идентификатор.")]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        string path;
        [Description("Путь к папке с базой данных.")]
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        string user;
        [Description("Имя пользователя.")]
        public string User
        {
            get { return user; }
            set { user = value; }
        }

        string password;
        [Description("Пароль.")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        string server;
        [Description("Сервер.")]
        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        string database;
        [Description("База данных.")]
        public string Database
        {
            get { return database; }
            set { database = value; }
        }

        /// <summary>
        /// Name of the processor fetched from the manager; an empty value makes Initialize stop
        /// right after connecting.
        /// </summary>
        string dataProcessorPath = "ВнешниеВызовы";
        [Description("Имя обработки драйвера.")]
        public string DataProcessorPath
        {
            get { return dataProcessorPath; }
            set { dataProcessorPath = value; }
        }

        /// <summary>
        /// True whenever connector is non-null; Dispose sets connector to null.
        /// </summary>
        public bool Initialized { get { return connector != null; } }

        bool enabled = true;
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        #endregion

        /// <summary>
        /// Appends the mode suffix to the subclass prefix; for example, prefix V82 with
        /// ComConnector gives V82.COMConnector, the ProgID that Initialize resolves.
        /// </summary>
        public string Get1CTypeName()
        {
            string s = GetOneCApplicationTypeName();
            switch (oneCTypeName)
            {
                case ConnectorTypeName.ComConnector:
                    s += ".COMConnector";
                    break;
                case ConnectorTypeName.Application:
                    s += ".Application";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Must succeed before InvokeMethod, which throws while dataProcessor is null; Reconnect
        /// calls it again after Dispose.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // A processor name or path beginning with [% makes Initialize return without
                // connecting or throwing, so later InvokeMethod calls fail as not initialized.
                if (dataProcessorPath != null && dataProcessorPath.StartsWith("[%"))
                    return;
                if (path != null && path.StartsWith("[%"))
                    return;

                if (!enabled)
                    throw new InvalidOperationException(GetType().Name + " is not enabled.");

                // Server form needs both server and database, otherwise the file path is used. Pwd
                // is left out when the password is empty; for example, server S, database D, user
                // U and no password give Srvr="S";Ref="D";Usr="U".
                if (!string.IsNullOrEmpty(server) && !string.IsNullOrEmpty(database))
                {
                    if (string.IsNullOrEmpty(password))
                        connectionString = string.Format("Srvr=\"{0}\";Ref=\"{1}\";Usr=\"{2}\"", server, database, user);
                    else
                        connectionString = string.Format("Srvr=\"{0}\";Ref=\"{1}\";Usr=\"{2}\";Pwd=\"{3}\"", server, database, user, password);
                }
                else
                {
                    var databasePath = path;

                    if (string.IsNullOrEmpty(password))
                        connectionString = string.Format("File=\"{0}\";Usr=\"{1}\"", databasePath, user);
                    else
                        connectionString = string.Format("File=\"{0}\";Usr=\"{1}\";Pwd=\"{2}\"", databasePath, user, password);
                }

                // Copy for logging with the password replaced by ***, used in both log lines
                // below.
                string logConnectionString = string.IsNullOrEmpty(password) ? connectionString : connectionString.Replace("Pwd=\"" + password + "\"", "Pwd=\"***\"");

                string comTypeName = Get1CTypeName();

                // A null result is reported as a component not registered on this machine.
                comType = Alnotor.Runtime.InteropServices.DispatchHelper.GetTypeFromProgID(comTypeName);
                if (comType == null)
                    throw new InvalidOperationException("Компонент '" + comTypeName + "' приложения " + ApplicationName + " не зарегистрирован в реестре на данной машине.");

                // Snapshots process IDs before and after creating the COM object; the first
                // process with this name missing from the first snapshot is taken as the one the
                // creation started. If no new one appears, _nPid keeps its previous value.
                lock (_objPidLock)
                {
                    List<int> procPids = new List<int>();
                    Process[] thisCurProcesses = Process.GetProcessesByName(PROCESS_NAME);
                    foreach(Process proc in thisCurProcesses)
                        procPids.Add(proc.Id);

                    connector = Activator.CreateInstance(comType);

                    thisCurProcesses = Process.GetProcessesByName(PROCESS_NAME);
                    foreach (Process proc in thisCurProcesses)
                    {
                        if (!procPids.Contains(proc.Id))
                        {
                            _nPid = proc.Id;
                            break;
                        }
                    }
                }

                string s;
                if (oneCTypeName == ConnectorTypeName.Application)
                {
                    s = string.Format("Подключение к приложению {0} ... [connection string = '{1}']", ApplicationName, logConnectionString);
                }
                else
                {
                    s = string.Format("Соединение с {0} ... [connection string = '{1}']", ApplicationName, logConnectionString);
                }
                if (loggingEnabled && log != null)
                    log.Write(s);
                
                Trace.WriteLine(s);

                try
                {
                    // Called late-bound with the connection string; the checks below expect a
                    // connection object in ComConnector mode and a boolean in Application mode.
                    dataProcessor = comType.InvokeMember("Connect", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod, null, connector, new object[] { connectionString });
                }
                catch (Exception exc)
                {
                    // The failed call assigned nothing, so dataProcessor is whatever was left
                    // before, normally null after Dispose.
                    if (oneCTypeName == ConnectorTypeName.Application)
                    {
                        s = "ConnectObj = null";
                        if (dataProcessor != null)
                        {
                            s = string.Format("ConnectObj type = '{0} value='{1}'", dataProcessor.GetType().Name, dataProcessor.ToString());
                        }
                        Alnotor.Log.Write(s);
                    }
                    throw new COMException("Не удалось вызвать метод " + comTypeName + ".Connect()", exc);
                }

                if (oneCTypeName == ConnectorTypeName.ComConnector)
                {
                    if (connector == null || dataProcessor == null)
                    {
                        throw new COMException("Не удалось установить соединение с 1C.");
                    }
                }
                else
                {
                    // Unboxing throws InvalidCastException if Connect returned anything but a
                    // bool; the outer catch then releases the COM objects and rethrows.
                    bool success = (bool)dataProcessor;
                    if (connector == null || !success)
                    {
                        throw new COMException(string.Format("Компонент '{0}' приложения {1} возвратил Ложь на попытку подключения.", comTypeName, ApplicationName));
                    }
                }

                s = string.Format("Соединение с {0} установлено. {1}", ApplicationName, logConnectionString);
                if (loggingEnabled && log != null)
                    log.Write(s);

                Trace.WriteLine(s);

                // With no processor name, Connect's result stays in dataProcessor and is what
                // InvokeMethod calls into.
                if (string.IsNullOrEmpty(dataProcessorPath))
                    return;

                // In ComConnector mode NewObject is called on the connection returned by Connect;
                // in Application mode it is called on the application object itself.
                if (oneCTypeName == ConnectorTypeName.ComConnector)
                    extProcessorsMgr = comType.InvokeMember("NewObject", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, dataProcessor, new object[] { "ОбработкиМенеджер" });
                else
                    extProcessorsMgr = comType.InvokeMember("NewObject", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, connector, new object[] { "ОбработкиМенеджер" });

                if (extProcessorsMgr == null)
                    throw new COMException("ОбработкиМенеджер не был создан.");

                object extProcessors = null;
                try
                {
                    // The processor name is resolved as a method, field or property of the
                    // manager, ignoring case.
                    extProcessors = InvokeMember(extProcessorsMgr, dataProcessorPath, new object[] { });
                }
                catch (Exception exc)
                {
                    throw new COMException("Не удалось получить обработку " + dataProcessorPath, exc);
                }

                if (extProcessors == null)
                {
                    throw new COMException("Обработка '" + dataProcessorPath + "' не получена.");
                }

                try
                {
                    // The result replaces Connect's return value in dataProcessor.
                    dataProcessor = InvokeMember(extProcessors, "Создать", new object[] { });
                }
                catch (Exception exc)
                {
                    throw new COMException("Не удалось создать обработку " + dataProcessorPath, exc);
                }

                if (dataProcessor == null)
                {
                    throw new COMException("Обработка '" + dataProcessorPath + "' не создана.");
                }
            }
            catch
            {
                // Releases the COM references held so far before rethrowing the original
                // exception; IsComObject is checked because in Application mode dataProcessor may
                // be a boxed bool.
                if (dataProcessor != null && Marshal.IsComObject(dataProcessor))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(dataProcessor);

                if (connector != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(connector);

                throw;
            }
        }

        /// <summary>
        /// Late-bound call that also reads fields and properties, so a name can resolve to a member
        /// of any of these kinds; obj must not be null, or GetType throws.
        /// </summary>
        object InvokeMember(object obj, string name, params object[] prms)
        {
            Type t = obj.GetType();
            return t.InvokeMember(name,
                                  BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod | BindingFlags.GetField | BindingFlags.GetProperty,
                                  null, obj, prms);
        }

        #region Сеанс работы завершен администратором
        /// <summary>
        /// Returns true when the message contains any of these fragments; callers treat a match as
        /// a lost session and reconnect.
        /// </summary>
        bool IsOneCSessionClosedMessage(string msg)
        {
            if (msg.IndexOf("Неизвестная ошибка") >= 0
                || msg.IndexOf("Сеанс работы завершен администратором") >= 0
                || msg.IndexOf("Объект COM, который был отделен от своего базового RCW") >= 0
                || msg.IndexOf("Сеанс отсутствует или удален") >= 0
                || (msg.IndexOf("Процесс с идентификатором") >= 0 && msg.IndexOf("не выполняется") >= 0)
                || msg.IndexOf("HRESULT: 0x800706BA") >= 0
                || msg.IndexOf("HRESULT: 0x800706BE") >= 0
                )
                return true;
            return false;
        }
        /// <summary>
        /// Looks only at the exception and its direct inner exception, first by message, then by
        /// COM error code.
        /// </summary>
        bool IsOneCSessionClosed(Exception exc)
        {
            COMException comException = null;

            if (IsOneCSessionClosedMessage(exc.Message))
                return true;

            if (exc.InnerException != null && IsOneCSessionClosedMessage(exc.InnerException.Message))
                return true;

            comException = null;
            if (exc is COMException)
                comException = exc as COMException;
            else
            if (exc.InnerException is COMException)
                comException = exc.InnerException as COMException;
            if (comException != null)
            {
                // For these codes ErrorCode is a negative int, and ToString("X") gives its 32-bit
                // hex form, so 0x800706BA prints as 800706BA and matches the string.
                if (comException.ErrorCode.ToString("X") == "800706BA" || comException.ErrorCode.ToString("X") == "800706BE")
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Runs Dispose and then Initialize under a static lock, with reconnectEvent reset so that
        /// new InvokeMethod calls wait at their start. The reconnected flag makes a thread queued
        /// behind another's reconnect return without reconnecting again. If Initialize throws, the
        /// flag stays false and the event is still set, so waiting callers proceed and find
        /// dataProcessor null.
        /// </summary>
        void Reconnect()
        {
            lock (_reconnectLock)
            {
                if (reconnected)
                    return;

                reconnectEvent.Reset();
                try
                {
                    Dispose();
                    Initialize();

                    reconnected = true;
                }
                finally
                {
                    reconnectEvent.Set();
                }

            }

        }
        bool reconnected = false;
        ManualResetEvent reconnectEvent = new ManualResetEvent(true);
        /// <summary>
        /// Returns at once when dataProcessor is set; otherwise polls five times at two-second
        /// intervals, about 10 seconds, and throws if it is still null.
        /// </summary>
        void WaitForReconnect()
        {
            if (dataProcessor != null)
                return;

            int i = 0;
            while (dataProcessor == null && i++ < 5)
            {
                System.Threading.Thread.Sleep(2000);
            }
            if (dataProcessor == null)
                throw new InvalidOperationException(GetType().Name + " is not initialized.");
        }
        #endregion
        readonly object invokeLock = new object();
        /// <summary>
        /// Waits for any running reconnect, checks state, expands a single InvokeArgs argument into
        /// an array, runs the call serialised or throttled, and turns '#' strings into exceptions.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            // Blocks only while Reconnect has reset the event.
            reconnectEvent.WaitOne();

            // Checked after the wait, so callers that waited on a failed reconnect get this
            // exception.
            if (dataProcessor == null)
                throw new InvalidOperationException(GetType().Name + " is not initialized.");

            if (!enabled)
                throw new InvalidOperationException(GetType().Name + " is not enabled.");

            if (args == null)
                args = new object[0];

            if (args.Length == 1 && args[0] is InvokeArgs)
                args = ConnectivityManager.ConvertInvokeArgsToArray(args[0] as InvokeArgs);

            object result = null;
            if (_fInvokeAsync)
            {
                bool signal = true;
                if (_semaphore != null)
                {
                    // With timeout 0 the wait has no limit; otherwise, if no slot frees within
                    // timeout milliseconds, the call is skipped and InvokeMethod returns null.
                    if (timeout == 0)
                    {
                        signal = _semaphore.WaitOne();
                    }
                    else
                    {
                        signal = _semaphore.WaitOne(timeout);
                    }
                }
                if (signal)
                {
                    try
                    {
                        result = DoInvokeMethod(methodName, args);
                    }
                    finally
                    {
                        if (_semaphore != null)
                            _semaphore.Release();
                    }
                }
            }
            else
            {
                lock(invokeLock)
                {
                    result = DoInvokeMethod(methodName, args);
                }
            }

            // A string result starting with '#' is treated as an error. If its text matches a
            // lost-session message, the call is redone once after Reconnect, outside invokeLock
            // and the semaphore, and a second '#' result is thrown.
            string res = result as string;
            if (res != null && res.StartsWith("#"))
            {
                if (IsOneCSessionClosedMessage(res))
                {
                    Reconnect();
                    result = DoInvokeMethod(methodName, args);
                    res = result as string;
                    if (res != null && res.StartsWith("#"))
                        throw OneC_Operations.FormatExceptionString(res);
                    return result;
                }
                else
                    throw OneC_Operations.FormatExceptionString(res);
            }

            return result;
        }
        /// <summary>
        /// Calls the method on dataProcessor late-bound; an exception recognised as a lost session
        /// triggers Reconnect and one retry, whose own exceptions propagate. _nInvokes stays raised
        /// for the whole call, retry included.
        /// </summary>
        object DoInvokeMethod(string methodName, object[] args)
        {
            try
            {
                Interlocked.Increment(ref _nInvokes);
                WaitForReconnect();
                // Cleared so that the next lost session leads to a real reconnect rather than an
                // early return in Reconnect.
                reconnected = false;
                return dataProcessor.GetType().InvokeMember(methodName,
                                            BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod,
                                            null, dataProcessor, args);
            }
            catch (Exception exc)
            {
                if (IsOneCSessionClosed(exc))
                {
                    Reconnect();
                    WaitForReconnect();
                    return dataProcessor.GetType().InvokeMember(methodName,
                                                BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod,
                                                null, dataProcessor, args);
                }
                else
                    throw;
            }
            finally
            {
                Interlocked.Decrement(ref _nInvokes);
            }
        }

        /// <summary>
        /// Runs the same Dispose, so the COM objects are released even if Dispose is never called.
        /// </summary>
        ~OneC_8_DriverConnectorBase()
        {
            Dispose();
        }

        // The designer's members (from 076's settings copy of this class, which stays out of the build)
        // and the members of the server's IConnector that this class lacked: no licence limitation, no device
        // information in the arguments, the host's timeout.
        public string GetDisplayTextForAction(InvokeMethodAction action) { return ""; }
        public Type GetResultType(InvokeMethodAction action) { return null; }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }

        /// <summary>
        /// Kills the tracked process if calls are in flight. It then disposes, fully releases and
        /// nulls dataProcessor, extProcessorsMgr and connector, calling Terminate on the connector
        /// first. Each step swallows its own exceptions so later steps still run, and a repeated
        /// call finds the fields already null.
        /// </summary>
        public void Dispose()
        {
            Process proc;
            lock (_disposeLock)
            {
                // When Reconnect is reached from DoInvokeMethod, the caller's own increment keeps
                // _nInvokes above zero, so that path always kills the tracked process.
                if (_nInvokes > 0)
                {
                    if (_nPid != -1)
                    {
                        try
                        {
                            proc = Process.GetProcessById(_nPid);
                            if (proc != null)
                                proc.Kill();
                            // Reset only after a successful kill.
                            _nPid = -1;
                        }
                        catch
                        {
                        }
                    }
                }

                if (dataProcessor != null)
                {
                    try
                    {
                        if (dataProcessor is IDisposable)
                            (dataProcessor as IDisposable).Dispose();
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (Marshal.IsComObject(dataProcessor))
                        {
                            // Drops every reference held by the runtime wrapper, not just one.
                            Marshal.FinalReleaseComObject(dataProcessor);
                        }
                    }
                    catch
                    {
                    }
                    dataProcessor = null;
                }

                if (extProcessorsMgr != null)
                {
                    try
                    {
                        if (extProcessorsMgr is IDisposable)
                            (extProcessorsMgr as IDisposable).Dispose();
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (Marshal.IsComObject(extProcessorsMgr))
                        {
                            Marshal.FinalReleaseComObject(extProcessorsMgr);
                        }
                    }
                    catch
                    {
                    }
                    extProcessorsMgr = null;
                }

                if (connector != null)
                {
                    if (comType != null)
                    {
                        try
                        {
                            // Terminate is called late-bound before releasing; any failure is
                            // ignored.
                            comType.InvokeMember("Terminate", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod,
                                                null, connector, new object[0]);
                        }
                        catch
                        {
                        }
                    }
                    try
                    {
                        if (connector is IDisposable)
                            (connector as IDisposable).Dispose();
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (Marshal.IsComObject(connector))
                        {
                            Marshal.FinalReleaseComObject(connector);
                        }
                    }
                    catch
                    {
                    }
                    connector = null;
                }

                comType = null;
            }

            // Forces a collection and finalizer run so that wrappers released above are cleaned up
            // before a following Initialize creates a new COM object.
            GC.Collect();

            GC.WaitForPendingFinalizers();
        }

        ILog log;
        /// <summary>
        /// Set by the host; when null, Initialize writes its connection messages only to Trace.
        /// </summary>
        ILog ILogClient.Log
        {
            get
            {
                return log;
            }
            set
            {
                log = value;
            }
        }
    }
}
