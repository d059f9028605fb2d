/*
 * Wraps a late-bound COM connector whose ProgID each subclass supplies. Initialize turns the
 * Server and Database settings, or Path, plus User and Password into a connection string. It then
 * creates the COM object and calls its Connect method, whose result receives every later call.
 * Callers set the properties and call Initialize before InvokeMethod. InvokeMethod runs calls one
 * at a time under a lock, reconnects and retries once when an error looks like a dropped session,
 * and turns string results starting with '#' into exceptions. Dispose releases both COM objects,
 * which makes Initialized false.
 */
using System;
using Alnotor.Warehouse;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC
{
    /// <summary>
    /// Subclasses shown differ only in the ProgID returned by GetOneCConectorTypeName.
    /// </summary>
    [ComVisible(false)]
    public abstract class OneC_ConnectorBase : IConnector, IDisposable, ILogClient
    {
        /// <summary>
        /// Built by Initialize; it can contain the password, so log and trace output use
        /// GetConnectionStringForLog instead.
        /// </summary>
        string connectionString;
        public string ConnectionString { get { return connectionString; } }

        Type comType;
        /// <summary>
        /// connector is the object created from the ProgID; configObj is what its Connect returned
        /// and is the target of every invoked method. Both are null until Initialize succeeds and
        /// again after Dispose.
        /// </summary>
        object connector;
        object configObj;

        string id;
        string path;
        string user;
        string password;
        string server;
        string database;


        /// <summary>
        /// The ProgID that Initialize resolves with DispatchHelper.GetTypeFromProgID.
        /// </summary>
        public abstract string GetOneCConectorTypeName();


        bool loggingEnabled = true;
        public bool LoggingEnabled
        {
            get
            {
                return loggingEnabled;
            }
            set
            {
                loggingEnabled = value;
            }
        }

        [System.ComponentModel.Description("Идентификатор.")]
        public string Id { get { return id; } set { id = value; } }

        [System.ComponentModel.Description("Путь к папке с базой данных.")]
        public string Path { get { return path; } set { path = value; } }

        [System.ComponentModel.Description("Имя пользователя.")]
        public string User { get { return user; } set { user = value; } }

        [System.ComponentModel.Description("Пароль.")]
        public string Password { get { return password; } set { password = value; } }

        [System.ComponentModel.Description("Сервер.")]
        public string Server { get { return server; } set { server = value; } }

        [System.ComponentModel.Description("База данных.")]
        public string Database { get { return database; } set { database = value; } }

        int timeout = 0;
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        TimeoutBehavaior timeoutBehavaior = default(TimeoutBehavaior);
        public TimeoutBehavaior TimeoutBehavaior
        {
            get
            {
                return timeoutBehavaior;
            }
            set
            {
                timeoutBehavaior = value;
            }
        }

        /// <summary>
        /// Masks the password only in the exact Pwd="..." form Initialize writes: password abc
        /// turns ...;Pwd="abc" into ...;Pwd="***". With no password the string comes back
        /// unchanged.
        /// </summary>
        private string GetConnectionStringForLog()
        {
            if (string.IsNullOrEmpty(password) || connectionString == null)
                return connectionString;
            return connectionString.Replace("Pwd=\"" + password + "\"", "Pwd=\"***\"");
        }

        public void Initialize()
        {
            // Checked first, so a disabled connector never creates a COM object.
            if (!enabled)
                throw new InvalidOperationException(GetType().Name + " is not enabled.");

            // Server mode wins when both Server and Database are set; otherwise Path is required.
            // The Pwd part is left out for an empty password, e.g. Server srv, Database db, User u
            // gives Srvr="srv";Ref="db";Usr="u".
            if (!string.IsNullOrEmpty(server) && !string.IsNullOrEmpty(database))
            {
                if(string.IsNullOrEmpty(password))
                    connectionString = string.Format("Srvr=\"{0}\";Ref=\"{1}\";Usr=\"{2}\"", server, database, user);
                else 
                    connectionString = string.Format("Srvr=\"{0}\";Ref=\"{1}\";Usr=\"{2}\";Pwd=\"{3}\"", server, database, user, password);
            }
            else
            {
                if (string.IsNullOrEmpty(path))
                    throw new Exception("В коннекторе " + Id + " не задан путь к базе данных.");

                if (string.IsNullOrEmpty(password))
                    connectionString = string.Format("File=\"{0}\";Usr=\"{1}\"", path, user);
                else
                    connectionString = string.Format("File=\"{0}\";Usr=\"{1}\";Pwd=\"{2}\"", path, user, password);
            }

            string oneCType = GetOneCConectorTypeName();
            // A null type is treated as an unregistered ProgID.
            comType = Alnotor.Runtime.InteropServices.DispatchHelper.GetTypeFromProgID(oneCType);
            if (comType == null)
                throw new InvalidOperationException("Компонент" + oneCType + " не зарегистрирован. Зарегистрируйте его или переустановите 1С:Предприятие.");

            // The new object stays in a local until Connect succeeds, so a failed connect releases
            // it and leaves connector unset.
            object comObj = Activator.CreateInstance(comType);

            string logConnectionString = GetConnectionStringForLog();
            if (loggingEnabled && log != null)
                log.Write(string.Format("Соединение с 1C ... [connection string = '{0}']", logConnectionString));
            Trace.WriteLine(string.Format("Соединение с 1C... [connection string = '{0}']", logConnectionString));

            try
            {
                // Connect is bound late by name, ignoring case; its return value, not comObj,
                // becomes configObj.
                configObj = comType.InvokeMember("Connect", System.Reflection.BindingFlags.IgnoreCase |
                                                System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance
                                                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy,
                                                 null, comObj, new object[] { connectionString });
            }
            catch (Exception exc)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObj);
                throw new COMException("Не удалось вызвать метод 1C Connect.", exc);
            }

            connector = comObj;

            // A null result from Connect counts as a failed connection even without an exception.
            if (connector == null || configObj == null)
                throw new COMException("Не удалось утановить соединние с 1C.");

            if (loggingEnabled && log != null)
                log.Write(string.Format("Соединение с 1C установлено.", logConnectionString));
            Trace.WriteLine("Соединение с 1C установлено.");
        }

        /// <summary>
        /// Checks only connector, so it is true from a successful Initialize until Dispose.
        /// </summary>
        public bool Initialized { get { return connector != null; } }

        bool enabled = true;
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Substring matches on message texts the code treats as a lost session; any one match is
        /// enough.
        /// </summary>
        private bool IsOneCSessionClosedMessage(string msg)
        {
            if (msg.IndexOf("Неизвестная ошибка") >= 0 || msg.IndexOf("Сеанс работы завершен администратором") >= 0 ||
                 msg.IndexOf("Сеанс отсутствует или удален") >= 0 || msg.IndexOf("HRESULT: 0x800706BA") >= 0 ||
                 msg.IndexOf("HRESULT: 0x800706BE") >= 0)
                return true;

            return false;
        }

        /// <summary>
        /// Looks only one level deep, at the exception and its direct InnerException.
        /// </summary>
        private bool IsOneCSessionClosed(Exception exc)
        {
            if (IsOneCSessionClosedMessage(exc.Message))
                return true;
            if (exc.InnerException != null && IsOneCSessionClosedMessage(exc.InnerException.Message))
                return true;
            COMException comExc = null;
            if (exc is COMException)
                comExc = exc as COMException;
            else if (exc.InnerException is COMException)
                comExc = exc.InnerException as COMException;
            if (comExc != null)
            {
                // These codes are negative ints, and ToString("X") prints their 32-bit pattern, so
                // 0x800706BA prints as 800706BA and the string comparison matches.
                if (comExc.ErrorCode.ToString("X") == "800706BA" || comExc.ErrorCode.ToString("X") == "800706BE")
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Called only from InvokeMethod under invokeLock, so the reconnect below cannot overlap
        /// another call on the same instance.
        /// </summary>
        private object DoInvokeMethod(string methodName, object[] args)
        {
            object ret;

            try
            {
                ret = configObj.GetType().InvokeMember(methodName, System.Reflection.BindingFlags.IgnoreCase |
                                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance
                                                        | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy,
                        null, configObj, args);
            }
            catch (Exception exc)
            {
                if (IsOneCSessionClosed(exc))
                {
                    // Dispose then Initialize replaces both COM objects and configObj before a
                    // single retry. An exception from Initialize or from the retry goes to the
                    // caller.
                    Dispose();
                    Initialize();

                    ret = configObj.GetType().InvokeMember(methodName, System.Reflection.BindingFlags.IgnoreCase |
                                                        System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance
                                                        | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy,
                        null, configObj, args);
                }
                else
                    throw;
            }

            return ret;
        }

        public object InvokeMethod(string methodName, object[] args)
        {
            // Checked before Enabled, so an uninitialized connector reports that it is not started
            // even when it is also disabled.
            if (connector == null || configObj == null)
                throw new InvalidOperationException(GetType().Name + " не запущен.");
            if (!enabled)
                throw new InvalidOperationException(GetType().Name + " запрещен для запуска (в Панели управления).");

            // A null args becomes an empty array, so the late-bound call passes no arguments.
            if (args == null)
                args = new object[0];

            // A lone InvokeArgs argument is unpacked into a positional array.
            if(args.Length == 1 && args[0] is InvokeArgs)
                args = ConnectivityManager.ConvertInvokeArgsToArray(args[0] as InvokeArgs);


            object obj;
            // The COM objects are shared fields, so calls and reconnects are serialized per
            // instance.
            lock (invokeLock)
            {
                obj = DoInvokeMethod(methodName, args);
            }

            string objStr = obj as string;
            // A string result starting with '#' is treated as an error reported by the called
            // method and thrown as the exception OneC_Operations builds.
            if (objStr != null && objStr.StartsWith("#"))
                throw OneC_Operations.FormatExceptionString(objStr);

            return obj;
        }


        /// <summary>
        /// One lock object per connector, so separate instances never block each other.
        /// </summary>
        object invokeLock = new object();


        #region ILogClient Members
        ILog log;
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
        #endregion

        /// <summary>
        /// Releases the COM objects if the owner never called Dispose.
        /// </summary>
        ~OneC_ConnectorBase()
        {
            Dispose();
        }

        #region IDisposable Members

        // The designer's members (from 115's settings copy of this class, which stays out of the build)
        // and the members of the server's IConnector that this class lacked: no licence limitation, no device
        // information in the arguments, the host's timeout.
        public string GetDisplayTextForAction(InvokeMethodAction action) { return ""; }
        public Type GetResultType(InvokeMethodAction action) { return null; }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }

        /// <summary>
        /// Each object is released and nulled separately, so a repeated call releases nothing
        /// twice. InvokeMethod then fails until Initialize runs again.
        /// </summary>
        public void Dispose()
        {
            if (connector != null)
            {
                Marshal.ReleaseComObject(connector);
                connector = null;
            }

            if (configObj != null)
            {
                Marshal.ReleaseComObject(configObj);
                configObj = null;
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #endregion
    }
}
