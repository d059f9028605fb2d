/*
 * Keeps the registry of connectors and plugins and drives their life cycle and their calls. Bulk
 * initialization runs on a background thread, and while it runs a flag makes InvokeMethod wait.
 * Bulk deinitialization aborts that thread and every tracked call thread before it disposes the
 * modules. InvokeMethod parses "connectorId:method" and runs the call on its own thread under the
 * connector's timeout; when a debug session is attached to the connector, it queues the call for
 * that session instead and polls until the session posts a result. Arguments can be flattened to
 * an array, with complex values turned into XML strings.
 */
namespace Alnotor.Connectivity
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Threading;

    using Alnotor.Collections;
    using Alnotor.DataCollection.DataAccess;
    using Alnotor.DataCollection.Xml;
    using Alnotor.Infrastructure;
    using Alnotor.Warehouse;

    /// <summary>
    /// <see cref="ConnectivityManager"/> является корневым объектом инфраструктуры коннекторов.
    /// Он хранит коллекцию всех зарегистрированных коннекторов и плагинов.
    /// </summary>
    public class ConnectivityManager
    {
        /// <summary> Ключ сообщения ошибки: тип внешнего модуля </summary>
        public const string KEY_CONN_TYPE = "CONNECTOR_TYPE";

        /// <summary> Ключ сообщения ошибки: Ид внешнего модуля </summary>
        public const string KEY_CONN_ID = "CONNECTOR_ID";

        /// <summary> Ключ сообщения ошибки: был ли инициализирован внешний модуль </summary>
        public const string KEY_INITIALIZED = "INITIALIZED";

        /// <summary> Ключ сообщения ошибки: расширенное сообщение ошибки </summary>
        public const string KEY_DETAILS = "DETAILS";

        /// <summary> Круглая скобка </summary>
        public const string DELIM_circumflexus = "^";

        /// <summary> Волнистая скобка </summary>
        public const string DELIM_tilde = "~";

        #region Initialization

        /// <summary>
        /// Set by InitializeAllConnectors and cleared when its worker ends; while it is set,
        /// InvokeMethod waits before calling any connector other than a ServerOperationConnector.
        /// </summary>
        private bool initializing;

        /// <summary>
        /// Set for the whole of DeinitializeAllConnectors; while it is set, InvokeMethod refuses
        /// calls and both bulk methods return at once.
        /// </summary>
        private bool deinitializing;

        /// <summary>
        /// true во время деинициализации коннекторов
        /// </summary>
        public bool Deinitializing { get { return this.deinitializing; } }

        /// <summary>
        /// true во время инициализации коннекторов
        /// </summary>
        public bool Initializing { get { return this.initializing; } }

        /// <summary>
        /// The bulk initialization worker, kept so that a new bulk run or a deinitialization can
        /// abort it while it is still alive.
        /// </summary>
        private Thread initThread;

        // true, если коннекторы уже были деинициализированы, и
        // их не нужно деинициализировать повторно.
        private bool deinitialized;

        /// <summary>
        /// All registration goes through this collection; the bulk methods, lookups by Id and debug
        /// attachment all scan it.
        /// </summary>
        private ConnectorCollection connectors = new ConnectorCollection();

        /// <summary>
        /// Все зарегистрированные внешние модули: см. <see cref="ConnectorCollection" />
        /// </summary>
        public ConnectorCollection Connectors { get { return connectors; } }

        /// <summary>
        /// Initializes all external modules with an 'Enabled' attribute. 
        /// Single instance of each external module will be created.
        /// All external modules will be deinitialized.
        /// </summary>
        /// <param name="iconnectorsIncluded">True if all external modules should be initialized, otherwise false. In this case, only plugins will be initialized.</param>
        public void InitializeAllConnectors(bool iconnectorsIncluded)
        {
            // Cleared before the guard below, so even a call that returns early re-arms
            // DeinitializeAllConnectors.
            this.deinitialized = false;

            if (this.initializing || this.deinitializing)
            {
                return;
            }

            this.initializing = true;

            // A previous worker can still be alive for a moment after its finally block has
            // cleared the flag, so it is aborted before a new one starts.
            if (this.initThread != null && this.initThread.IsAlive)
            {
                try
                {
                    this.initThread.Abort();
                    this.initThread = null;
                }
                catch
                {
                    /* the thread is not alive */
                }
            }

            this.initThread = new Thread(
                delegate()
                {
                    try
                    {
                        // Hooked for the length of the loop so that assemblies a module needs
                        // during Initialize can be found in the data service bin folder.
                        AppDomain.CurrentDomain.AssemblyResolve += this.CurrentDomain_AssemblyResolve;

                        foreach (IConnectivityBase connector in this.connectors)
                        {
                            if (connector == null)
                            {
                                continue;
                            }
 
                            // Если коннектор, то проверяю, возвращать ли. Если плагин, то возвращаю.
                            if (
                                iconnectorsIncluded
                                || (!(connector is IConnector))
                                || (connector is IPlugin))
                            {
                                // Reached when iconnectorsIncluded is true, or for any module that
                                // is not an IConnector or is an IPlugin; with false, plain
                                // connectors are skipped here and left for on-demand
                                // initialization in InvokeMethod, and disabled modules are never
                                // initialized by this loop.
                                if (connector.Enabled)
                                {
                                    try
                                    {
                                        // The licence check returns without throwing, so every
                                        // enabled module that is not yet initialized goes on to
                                        // Initialize; a failure is logged and the loop moves on to
                                        // the next module.
                                        this.CheckGlobalLicenseLimitationsForConnector(connector);
                                        if (!connector.Initialized)
                                        {
                                            connector.Initialize();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Write(
                                            string.Format(
                                                "Инициализация внешнего модуля '{0}' ({1}) не удалась.", 
                                                connector.Id, 
                                                connector.GetType().Name),
                                            ex);
                                    }
                                }
                            }
                        }

                        AppDomain.CurrentDomain.AssemblyResolve -= this.CurrentDomain_AssemblyResolve;
                    }
                    catch (ThreadAbortException)
                    {
                        /* just quit the thread */
                    }
                    catch (Exception ex)
                    {
                        Log.Write("Ошибка инициализации внешних модулей", ex, Log.LogType.Error);
                    }
                    finally
                    {
                        // Cleared in every outcome, including an abort, which releases
                        // InvokeMethod's wait loop and allows later bulk runs.
                        this.initializing = false;
                    }
                });

            this.initThread.Name = "Connectrors initialization";
            // A background thread cannot keep the process alive, and the caller returns at once
            // without waiting for the loop to finish.
            this.initThread.IsBackground = true;
            this.initThread.Start();
        }

        /// <summary>
        /// Occurs before the connectors deinitialization  / deinitializing
        /// </summary>
        public event EventHandler DeinitializingAll;

        /// <summary>
        /// Raises DeinitializingAll synchronously on the deinitializing thread, after the init
        /// worker has been aborted and before the call threads are aborted.
        /// </summary>
        private void OnDeinitializeAll()
        {
            if (this.DeinitializingAll != null)
            {
                this.DeinitializingAll(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Deinitializes all external modules.
        /// Destroys all instances of each external module.
        /// </summary>
        /// <param name="forceStop">True if the deinitialization thread should be aborted after 30 seconds. Otherwise, if false, the current thread waits until all modules are disposed.</param>
        public void DeinitializeAllConnectors(bool forceStop)
        {
            // After a completed run a second call does nothing until InitializeAllConnectors
            // clears deinitialized again.
            if (this.deinitialized)
            {
                return;
            }

            if (this.deinitializing)
            {
                return;
            }

            this.deinitializing = true;

            try
            {
                // Прерываем поток, в котором выполняется инициализация внешних модулей.
                if (this.initThread != null && this.initThread.IsAlive)
                {
                    try
                    {
                        Log.Write("Прерывание потока инициализации коннекторов.", Log.LogType.Trace);
                        // The abort makes the worker skip its remaining modules; its finally block
                        // clears initializing, and the assignment below clears it as well in case
                        // the worker never reached that block.
                        this.initThread.Abort();
                        this.initThread = null;
                    }
                    catch
                    {
                        /* the thread is not alive */
                    }
                }

                this.initializing = false;

                OnDeinitializeAll();

                // Every thread still in threads belongs to an InitializeConnector,
                // DeinitializeConnector or InvokeMethod call in progress, and each live one is
                // aborted before the modules are disposed; threads is static, so this also reaches
                // calls made through other manager instances.
                foreach (Thread callThread in threads)
                {
                    if (callThread.IsAlive)
                    {
                        try
                        {
                            Log.Write(
                                "Прерывание потока вызова коннектора " + callThread.Name + ".", 
                                Log.LogType.Trace);
                            callThread.Abort();
                        }
                        catch
                        {
                            /* the thread is not alive */
                        }
                    }
                }

                threads.Clear();

                var thread = new Thread(
                    delegate()
                    {
                        // Each IDisposable module is disposed in turn, and an exception from one
                        // is swallowed so the rest are still disposed; for a ConnectorBase
                        // subclass, Dispose runs Deinitialize.
                        foreach (IConnectivityBase connector in this.connectors)
                        {
                            try
                            {
                                if (connector is IDisposable)
                                {
                                    (connector as IDisposable).Dispose();
                                }
                            }
                            catch
                            {
                            }
                        }
                    });

                thread.IsBackground = true;
                thread.Name = "Connectors deinitialization";
                thread.Start();

                // With forceStop the caller waits at most 30 seconds, after which the disposal
                // thread is aborted and any modules it has not reached stay undisposed; without
                // forceStop the caller waits however long disposal takes.
                if (forceStop)
                {

                    thread.Join(new TimeSpan(0, 0, 0, 30, 0));
                    if (thread.IsAlive)
                    {
                        try
                        {
                            Log.Write("Прерывание потока деинициализации коннекторов.", Log.LogType.Trace);
                            thread.Abort();
                        }
                        catch
                        {
                            /* the thread is not alive */
                        }
                    }
                }
                else
                {
                    thread.Join();
                }
            }
            finally
            {
                // Set even when an exception escapes the block above, so the manager counts as
                // deinitialized after any attempt.
                this.deinitializing = false;
                this.deinitialized = true;
            }
        }

        /// <summary>
        /// Initializes one enabled, uninitialized module on a separate thread but joins it, so the
        /// call is synchronous for the caller while the worker can still be aborted through
        /// threads. With throwExc the module's exception is stored and rethrown on the caller's
        /// thread after the join; without it the exception is only logged. A disabled or already
        /// initialized module is left as it is.
        /// </summary>
        public void InitializeConnector(IConnectivityBase connector, bool throwExc = false)
        {
            Exception inThreadEx = null;
            Thread thread = new Thread(delegate()
            {
                try
                {
                    AppDomain.CurrentDomain.AssemblyResolve += this.CurrentDomain_AssemblyResolve;

                    if (connector.Enabled && !connector.Initialized)
                    {
                        try
                        {
                            this.CheckGlobalLicenseLimitationsForConnector(connector);
                            connector.Initialize();
                        }
                        catch (ThreadAbortException)
                        {
                            /* just quit the thread */
                        }
                        catch (Exception ex)
                        {
                            if (throwExc)
                            {
                                inThreadEx = ex;
                            }
                            else
                            {
                                Log.Write(
                                    string.Format(
                                        "Инициализация внешнего модуля '{0}' ({1}) не удалась.", 
                                        connector.Id, connector.GetType().Name),
                                        ex);
                            }
                        }
                    }
                }
                finally
                {
                    // Unhooked in finally, so the resolve handler added by this call is removed
                    // even when Initialize throws.
                    AppDomain.CurrentDomain.AssemblyResolve -= this.CurrentDomain_AssemblyResolve;
                }
            });

            // Registered before the thread starts so that DeinitializeAllConnectors can abort it,
            // and removed once the join returns.
            threads.Add(thread);

            thread.IsBackground = true;
            thread.Name = "Connector " + connector.Id + " initialization";
            thread.Start();
            thread.Join();

            threads.Remove(thread);

            if (inThreadEx != null) 
            {
                throw inThreadEx;
            }
        }

        /// <summary>
        /// Static, so it needs no manager instance. It calls Deinitialize only for an initialized
        /// IPlugin and then Dispose for any IDisposable, on a tracked thread that the caller joins;
        /// errors are logged at Trace level and not rethrown.
        /// </summary>
        public static void DeinitializeConnector(IConnectivityBase connector)
        {
            Thread thread = new Thread(delegate()
            {
                try
                {
                    if (connector.Initialized && connector is IPlugin)
                    {
                         // connector.Initialized should be true only if there was a call of "Initialize" method.
                         // and if connector is the IPlugin, which defines Deinitialize() method.

                         (connector as IPlugin).Deinitialize();
                    }

                    if (connector is IDisposable)
                    {
                        (connector as IDisposable).Dispose();
                    }
                }
                catch (ThreadAbortException)
                {
                    // just quit the thread
                }
                catch (Exception ex)
                {
                    Log.Write(
                        string.Format("Не удалось деинициализировать внешний модуль '{0}'({1})", connector.Id,
                            connector.GetType().Name), ex, Log.LogType.Trace);
                }
            });

            threads.Add(thread);

            thread.IsBackground = true;
            thread.Name = "Connector " + connector.Id + " deinitialization";
            thread.Start();
            thread.Join();

            threads.Remove(thread);
        }

        #endregion

        /// <summary>
        /// The id of the data server this manager works for (its statistics key; 114 sets it at start).
        /// </summary>
        public string ServerId { get; set; }

        /// <summary>
        /// Read through BaseRuntimeContext.Current on every access, so the resolve handler always
        /// uses the current application folders.
        /// </summary>
        public AppInstance AppInstance
        {
            get
            {
                return BaseRuntimeContext.Current.AppInstance;
            }
        }

        /// <summary>
        /// Handles a failed assembly load by scanning the data service bin folder for a DLL whose
        /// full assembly name equals the requested one; returning null lets the runtime report the
        /// load failure as usual. Each call reads the name of every DLL from disk again.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string[] fileEntries = Directory.GetFiles(this.AppInstance.Folders.DataServiceBinPath, "*.dll");
            foreach (var fileName in fileEntries)
            {
                AssemblyName aName = AssemblyName.GetAssemblyName(fileName);
                if (args.Name == aName.FullName)
                {
                    return Assembly.Load(aName);
                }
            }

            return null;
        }

        #region Invoke block

        /// <summary>
        /// Calls a method of a registered connector.
        /// The <paramref name="methodName"/> should contain the connector Id and the method name separated by a colon.
        /// <para/> 
        /// Example: 'connectorId:className.methodName'
        /// </summary>
        /// <param name="methodName">Connector Id with a method name</param>
        /// <param name="args">Array of arguments that will be passed to a connector method: <see cref="IConnector.InvokeMethod"/></param>
        /// <returns>Result of the connector method</returns>
        public object InvokeMethod(string methodName, object[] args)
        {
            // The last colon splits the text, so "erp:Orders.Get" gives connector "erp" and method
            // "Orders.Get", while "a:b:c" gives connector "a:b" and method "c".
            int idMethodSep = methodName.LastIndexOf(":");
            if (idMethodSep == -1)
            {
                throw new ArgumentException(
                    "Value should contain a connector Id as long as the method name.  Example: 'connectorId:className.methodName'",
                    "methodName");
            }

            string connectorId = methodName.Substring(0, idMethodSep);
            string realMethodName = methodName.Substring(idMethodSep + 1);

            // A registered module that is not an IConnector becomes null here and is rejected with
            // the same exception as an unknown Id.
            var connector = this.connectors.FindById(connectorId) as IConnector;

            if (connector == null)
            {
                throw new ArgumentException(
                    string.Format("No connectors with id='{0}' were registered.", connectorId), "methodName");
            }

            // Each pass makes one attempt, and only a timeout under TimeoutBehavaior.ReInvoke
            // loops back for another, after the connector has been reinitialized.
            while (true)
            {
                object ret = null;
                Exception inThreadEx = null;

                int waited = 0;
                // A value of -1 makes WaitOne wait forever, which happens when the connector times
                // itself or Timeout is 0; a Timeout of 3000 gives a 3 second wait.
                int millisecondsTimeout = connector.IsSelfTimeoutBehavior ? -1 : ((connector.Timeout == 0) ? -1 : connector.Timeout);
                // The wait for bulk initialization reuses Timeout, or 5000 ms when Timeout is 0 or
                // negative; with 5000 the loop below throws after its eleventh sleep, when waited
                // reaches 5500.
                int initWaitTimeout = connector.Timeout > 0 ? connector.Timeout : 5000;

                // A ServerOperationConnector skips this wait and can be called while bulk
                // initialization is still running.
                if (!(connector is ServerOperationConnector))
                {
                    while (this.initializing)
                    {
                        Thread.Sleep(500);
                        waited += 500;
                        if (waited > initWaitTimeout)
                        {
                            throw new Exception("Невозможно сделать вызов, так как все еще выполняется первичная инициализация внешних модулей.");
                        }
                    }
                }

                if (this.deinitializing)
                {
                    throw new Exception("Невозможно сделать вызов, так как выполняется деинициализация внешних модулей.");
                }

                // Debug mode replaces the real call: the call is queued for the attached session,
                // and this thread polls once a second until SetDebugResult posts a result or the
                // session is disconnected, which makes GetResult throw. The connector timeout does
                // not apply on this path.
                if (this.IsConnectorInDebugMode(connector))
                {
                    DebugCall call = new DebugCall();
                    call.Connector = connector;

                    InvokeArgs invokeArgs = null;
                    if (args.Length != 0)
                    {
                        // Only the first argument is forwarded to the session, and only when it is
                        // an InvokeArgs; anything else is replaced by an empty InvokeArgs.
                        invokeArgs = args[0] as InvokeArgs;
                    }

                    if (invokeArgs == null)
                    {
                        invokeArgs = new InvokeArgs();
                    }

                    DebugInvokeArgs description = new DebugInvokeArgs();
                    description.ConnectorId = connector.Id;
                    description.MethodName = realMethodName;
                    description.Args = invokeArgs;
                    call.CallDescription = description;

                    // invokeLock guards callStack and results, which debug sessions read and
                    // change from other threads.
                    lock (this.invokeLock)
                    {
                        this.callStack.Add(call);
                    }

                    // Ожидаем, пока отладочная сессия не вернет результат
                    bool calculated;
                    object result;
                    do
                    {
                        Thread.Sleep(1000);
                        calculated = false;
                        result = this.GetResult(call, out calculated);
                    }
                    while (!calculated);

                    return result;
                }

                bool finished = false;
                ManualResetEvent mre = new ManualResetEvent(false);
                Thread connectorThread = null;

                // The call runs on its own background thread so that this thread can stop waiting
                // at the timeout and abort it; the worker writes ret, inThreadEx and finished as
                // captured variables, and this thread reads them after the wait.
                new Thread(delegate(object s)
                {
                    connectorThread = Thread.CurrentThread;
                    if (connectorThread.Name == null)
                    {
                        connectorThread.Name = string.Concat(connector.Id, ".", methodName);
                    }

                    // Registered so that DeinitializeAllConnectors can abort a call in flight; the
                    // calling thread removes it after the wait.
                    threads.Add(connectorThread);

                    try
                    {
                        // A connector that is not yet initialized, for example one skipped by
                        // InitializeAllConnectors(false), is initialized on demand with throwExc
                        // set to true, so a failure reaches the error text built below.
                        if (!connector.Initialized)
                        {
                            try
                            {
                                this.InitializeConnector(connector, true);
                            }
                            catch (Exception ex)
                            {
                                // The failure becomes a key~value list joined by ^, for example
                                // CONNECTOR_TYPE~'Ns.Erp'^CONNECTOR_ID~'erp'^INITIALIZED~False^DETAILS~message^,
                                // where the DETAILS part appears only when
                                // Log.GetUIExceptionMessage returns text; it is thrown as
                                // InvalidOperationException and surfaces from InvokeMethod through
                                // inThreadEx.
                                System.Text.StringBuilder errwr = new System.Text.StringBuilder();
                                errwr.Append(KEY_CONN_TYPE);
                                errwr.Append(DELIM_tilde);
                                errwr.Append('\'');
                                errwr.Append(connector.GetType().FullName);
                                errwr.Append('\'');

                                errwr.Append(DELIM_circumflexus);
                                errwr.Append(KEY_CONN_ID);
                                errwr.Append(DELIM_tilde);
                                errwr.Append('\'');
                                errwr.Append(connectorId);
                                errwr.Append('\'');

                                errwr.Append(DELIM_circumflexus);
                                errwr.Append(KEY_INITIALIZED);
                                errwr.Append(DELIM_tilde);
                                errwr.Append(connector.Initialized);

                                string str;
                                str = Log.GetUIExceptionMessage(ex);
                                if (!string.IsNullOrEmpty(str))
                                {
                                    errwr.Append(DELIM_circumflexus);
                                    errwr.Append(KEY_DETAILS);
                                    errwr.Append(DELIM_tilde);
                                    errwr.Append(str);
                                    errwr.Append(DELIM_circumflexus);
                                }

                                str = errwr.ToString();

                                throw new InvalidOperationException(str);
                            }
                        }

                        ret = connector.InvokeMethod(realMethodName, args);
                    }
                    catch (ThreadAbortException)
                    {
                        // just quit the thread
                    }
                    catch (Exception ex)
                    {
                        inThreadEx = ex;
                    }
                    finally
                    {
                        // Set in every outcome, so the waiting thread wakes at once when a call
                        // fails fast instead of running out its timeout.
                        finished = true;
                        mre.Set();
                    }
                }) { IsBackground = true }.Start();

                // Returns when the worker signals or when the timeout passes; finished, not the
                // return value, tells which of the two happened.
                mre.WaitOne(millisecondsTimeout);
                threads.Remove(connectorThread);

                // On timeout the worker is aborted and TimeoutBehavaior decides the rest:
                // ThrowException raises TimeoutException, ReInvoke deinitializes and reinitializes
                // the connector and retries, and any other value falls through and returns ret as
                // it stands.
                if (!finished)
                {
                    try
                    {
                        if (connectorThread != null)
                        {
                            connectorThread.Abort();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex, Log.LogType.Trace);
                    }

                    if (connector.TimeoutBehavaior == TimeoutBehavaior.ThrowException)
                    {
                        throw new TimeoutException(
                            string.Format("Коннектор {0} не завершил вызов {1} за {2} мс", 
                            connector.Id,
                            methodName, 
                            millisecondsTimeout));
                    }

                    if (connector.TimeoutBehavaior == TimeoutBehavaior.ReInvoke)
                    {
                        DeinitializeConnector(connector);
                        this.InitializeConnector(connector, false);
                        continue;
                    }
                }

                // A failure captured on the worker thread is rethrown here on the caller's thread.
                if (inThreadEx != null)
                {
                    throw inThreadEx;
                }

                return ret;
            }
        }

        /// <summary>
        /// Returns the result of a debug call if the debug session has already set it.
        /// </summary>
        private object GetResult(DebugCall call, out bool calculated)
        {
            lock (this.invokeLock)
            {
                // A posted result wins even though the call is no longer in callStack, because
                // SetDebugResult removes every call it posts a result for.
                if (this.results.ContainsKey(call.CallDescription.CallId))
                {
                    // Если результат уже получен, то возвращаем его
                    object ret = results[call.CallDescription.CallId];
                    calculated = true;
                    return ret;
                }

                // Защита от DeadLock'а
                if (!callStack.Contains(call))
                {
                    // A call that has left callStack without a result was removed by
                    // DisconnectInvokeDebug, and throwing here ends the polling loop in
                    // InvokeMethod instead of leaving it to wait forever.
                    throw new Exception("Данная отладочная сессия была прервана.");
                }

                calculated = false;
                return null;
            }
        }
        #endregion

        #region UnitTests Debug

        /// <summary>
        /// Подключает отладочную сессию к коннектору с заданным типом или Ид.
        /// </summary>
        /// <param name="id">Тип или Ид для подключения</param>
        public string ConnectInvokeDebug(string id)
        {
            // Attaches a session to a connector Id or type name and returns a new GUID session
            // key; the id is stored exactly as given, and later matching uses that exact text.
            lock (debugLockObj)
            {
                if (this.connectors.Count == 0)
                {
                    throw new System.Exception("Не задано ни одного коннектора, отладка вызовов невозможна!");
                }
                // An empty id is allowed only when exactly one module is registered, and it then
                // becomes that module's type name.
                if (string.IsNullOrEmpty(id))
                {
                    if (this.connectors.Count > 1)
                    {
                        throw new System.Exception("Зарегистрировано более одного коннектора, для отладки требуется задать тип или имя конектора!");
                    }
                    else
                    {
                        id = this.connectors[0].GetType().Name;
                    }
                }
                // When no module has this Id, the text is treated as a type name; more than one
                // module of that type, compared case-insensitively here, is ambiguous and refused,
                // while zero matches is accepted.
                if (this.connectors.FindById(id) == null)
                {
                    // не найдено коннекторов с таким ид, проверяем, что в подключенных типах только один искомый тип
                    int count = 0;
                    foreach (IConnectivityBase connector in this.connectors)
                    {
                        if (connector.GetType().Name.ToLower() == id.ToLower())
                        {
                            count++;
                        }
                    }
                    if (count > 1)
                    {
                        throw new System.Exception(string.Format("Зарегистрировано более одного коннектора c типом {0}. В таком случае требуется подключаться по Id коннектора!", id));
                    }
                }

                // Проводим отключение предыдущей отладочной сессии для данного коннектора
                if (debugConnections_IdToSessionId.ContainsKey(id))
                {
                    // Each id has at most one session, so the previous session is disconnected,
                    // which also drops the calls queued for this id so that their callers' polling
                    // throws.
                    this.DisconnectInvokeDebug(debugConnections_IdToSessionId[id]);
                }

                // формируем новый сеансовый ключ
                string sessionId = Guid.NewGuid().ToString();

                // и отмечаем его для соответствующего ид/типа
                debugConnections_IdToSessionId[id] = sessionId;
                // The two dictionaries are kept as inverse maps with one entry each per session,
                // and DisconnectInvokeDebug removes both entries.
                debugConnections_SessionIdToId[sessionId] = id;
                return sessionId;
            }
        }

        /// <summary>
        /// Locks are taken in the order debugLockObj then invokeLock, the same order as
        /// ConnectInvokeDebug's nested call into this method; an unknown session id is ignored.
        /// </summary>
        public void DisconnectInvokeDebug(string sessionId)
        {
            lock (debugLockObj)
            {
                if (!debugConnections_SessionIdToId.ContainsKey(sessionId))
                {
                    return;
                }
                string id = debugConnections_SessionIdToId[sessionId];

                debugConnections_SessionIdToId.Remove(sessionId);

                List<DebugCall> callsToRemove = new List<DebugCall>();
                lock (this.invokeLock)
                {
                    // A pending call is dropped if this session claimed it or if it targets this
                    // session's id as a connector Id or type name, and its caller then fails in
                    // GetResult.
                    foreach (DebugCall call in this.callStack)
                    {
                        // убираем те вызовы, что еще не обработанны и принадлежат даннойотладочной сессии, либо они
                        // отправлены на конкретный ид/тип, который используется данной сессией
                        if (
                            (call.WorkingSessionId == sessionId)
                            || (call.Connector.Id == id)
                            || (call.Connector.GetType().Name == id)
                        )
                        {
                            callsToRemove.Add(call);
                        }
                    }

                    foreach (DebugCall call in callsToRemove)
                    {
                        this.callStack.Remove(call);
                    }
                }
                // The id entry is removed only while it still points to this session, so
                // disconnecting an older session cannot detach a newer session on the same id.
                if (debugConnections_IdToSessionId.ContainsKey(id) && debugConnections_IdToSessionId[id] == sessionId)
                {
                    debugConnections_IdToSessionId.Remove(id);
                }
            }
        }

        /// <summary>
        /// Процес вызова метода коннектора проверяет наличие типа или Ид данного коннектора в
        /// списке подключенных отладочных сессий.
        /// </summary>
        /// <param name="connector">Проверяемый коннектор</param>
        public bool IsConnectorInDebugMode(IConnectivityBase connector)
        {
            // Matching here is exact, on the connector Id or the type name, against the ids stored
            // by ConnectInvokeDebug.
            lock (debugLockObj)
            {
                if (this.debugConnections_IdToSessionId.ContainsKey(connector.Id)
                    || this.debugConnections_IdToSessionId.ContainsKey(connector.GetType().Name))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Stores a session's result under the call id and removes the call from callStack, which
        /// releases the polling caller; an unknown or already answered callId is ignored.
        /// </summary>
        public void SetDebugResult(string sessionId, string callId, object result)
        {
            lock (this.invokeLock)
            {
                DebugCall found = null;
                foreach (DebugCall call in this.callStack)
                {
                    if (call.CallDescription.CallId == callId)
                    {
                        found = call;
                        break;
                    }
                }
                if (found != null)
                {
                    // Здесь следует записать результаты в массив результатов
                    this.results[callId] = result;
                    this.callStack.Remove(found);
                }
            }
        }

        /// <summary>
        /// Hands the session its next call, which is the first unclaimed call whose connector Id or
        /// type name equals the session's id, and marks that call as claimed by this session.
        /// Returns null when no call is waiting, and throws when the session is unknown or still
        /// holds an unanswered call.
        /// </summary>
        public DebugInvokeArgs GetDebugCall(string sessionId)
        {
            lock (this.invokeLock)
            {
                string id;
                this.debugConnections_SessionIdToId.TryGetValue(sessionId, out id);
                if (string.IsNullOrEmpty(id))
                {
                    throw new Exception("Данная сессия отладки уже отключена!");
                }

                foreach (DebugCall call in this.callStack)
                {
                    // Calls claimed by other sessions are skipped; a call claimed by this session
                    // means SetDebugResult has not yet been called for it.
                    if (!string.IsNullOrEmpty(call.WorkingSessionId))
                    {
                        // Данный вызов уже обрабатывается в сессии, поэтому проверяем, является ли id данной сессией
                        if (call.WorkingSessionId == sessionId)
                        {
                            throw new Exception(string.Format("Данной сессией еще не завершена обработка вызова {0}", call.CallDescription.CallId));
                        }
                    }
                    else
                    {
                        if ((call.Connector.Id == id) || (call.Connector.GetType().Name == id))
                        {
                            // Вызов найден
                            call.WorkingSessionId = sessionId;
                            return call.CallDescription;
                        }
                    }
                }
            }

            return null;
        }

        #endregion

        # region Common Invoke functions (WEB-INTERFACE)

        /// <summary>
        /// Parses the id the same way as InvokeMethod but only resolves the connector; with throwEx
        /// false, a missing colon or an unknown or non-IConnector id returns null instead of
        /// throwing.
        /// </summary>
        public IConnector GetConnectorForMethod(string methodName, bool throwEx = true)
        {
            int id_method_sep = methodName.LastIndexOf(":");
            if (id_method_sep == -1)
            {
                if (throwEx)
                {
                    // No connector id specified
                    throw new ArgumentException("Имя метода должно содержать Ид коннектора: 'connectorId:className.methodName'", "methodName");
                }

                return null;
            }

            string connectorId = methodName.Substring(0, id_method_sep);

            var connector = this.connectors.FindById(connectorId) as IConnector;

            if (connector == null)
            {
                if (throwEx)
                {
                    // Connector is not exists
                    throw new ArgumentException(
                        String.Format(
                            "Не зарегистрировано коннекторов с id='{0}'", 
                            connectorId), 
                        "methodName");
                }

                return null;
            }

            return connector;
        }

        #endregion

        #region Natively Exports

        /// <summary>
        /// Flattens InvokeArgs into an object array in ArgList.Values order, and null gives an
        /// empty array. With needSerialize, each complex value becomes an XML string, so an int or
        /// a DateTime stays as it is while a Guid or a Product arrives as text.
        /// </summary>
        public static object[] ConvertInvokeArgsToArray(InvokeArgs iArgs, bool needSerialize = true)
        {
            if (iArgs == null)
            {
                return new object[] { };
            }

            object[] result = new object[iArgs.Count];
            int index = 0;
            foreach (object arg in iArgs.ArgList.Values)
            {
                object value = arg;
                if (needSerialize && IsComplexType(value))
                {
                    value = SaveObjectToString(value);
                }

                result[index++] = value;
            }

            return result;
        }

        private static bool IsComplexType(object xArg)
        {
            // Null counts as simple and stays null; apart from primitives, only string, decimal
            // and DateTime are simple, so every other struct or class is complex.
            if (xArg == null)
                return false;
            Type argType = xArg.GetType();
            return (
                         !argType.IsPrimitive
                         && !(xArg is string)
                         && !(xArg is decimal)
                         && !(xArg is DateTime)
                    );
        }


        #endregion

        #region Internals

        private static XmlSerializer serializer = null;

        private static string SaveObjectToString(object obj)
        {
            // The static serializer is configured once, on the first complex value: the assemblies
            // are registered with SerializationContext, the listed types get fixed names, and
            // every later call reuses the same serializer.
            if (serializer == null)
            {
                SerializationContext.RegisteredAssemblies.Add(typeof(Product).Assembly);
                SerializationContext.RegisteredAssemblies.Add(typeof(int).Assembly);
                SerializationContext.RegisteredAssemblies.Add(typeof(Uri).Assembly);

                serializer = new XmlSerializer();
                serializer.TypeProvider.AddAssembly(typeof(WarehouseModel).Assembly);
                serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
                serializer.TypeProvider.Add(typeof(InvokeResult), "InvokeResult", true);
                serializer.TypeProvider.Add(typeof(FieldValue), "FieldValue", true);
            }

            return serializer.Serialize(obj);
        }

        /// <summary>
        /// Always returns an empty string without throwing, so the licence check never stops an
        /// initialization.
        /// </summary>
        private string CheckGlobalLicenseLimitationsForConnector(IConnectivityBase connector)
        {
            return string.Empty;
        }

        /// <summary>
        /// Static, so the tracked call threads are shared by all manager instances; each thread is
        /// added when its work starts and removed by the caller after the join or wait.
        /// </summary>
        private static ThreadSafeCollection<Thread> threads = new ThreadSafeCollection<Thread>();

        /// <summary>Данные отладки: блокировка вызовов</summary>
        private object invokeLock = new object();

        /// <summary>Данные отладки</summary>
        private Dictionary<string, string> debugConnections_IdToSessionId = new Dictionary<string, string>();

        /// <summary>Данные отладки</summary>
        private Dictionary<string, string> debugConnections_SessionIdToId = new Dictionary<string, string>();

        /// <summary>Данные отладки: вызовы</summary>
        private List<DebugCall> callStack = new List<DebugCall>();

        /// <summary>Данные отладки: результат</summary>
        public Dictionary<string, object> results = new Dictionary<string, object>();

        /// <summary>Данные отладки</summary>
        private static object debugLockObj = new object();

        #endregion
    }
}
