/*
 * Runs a named warehouse operation as a nested application inside the current action flow. Begin
 * finds the operation, copies inputs from the outer session into a new child session, runs it
 * through the static Execute, then copies returns back and picks the next direction from the
 * child's final state. Execute serialises runs with ReaderWriterLockSlim objects kept in a static
 * dictionary: one application-wide lock under the empty-string key, and one lock per operation
 * name. Each run is also wrapped in a SQLite transaction context for the current thread. Per
 * instance, the parameters and returns passed straight through by name are computed once and then
 * cached.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.Warehouse;
using Alnotor.Execution;
using System.Collections.Generic;
using System.ComponentModel;
using Alnotor.Warehouse.Debugging;
using System.Threading;
using Alnotor.Warehouse.SQLite;
namespace Alnotor.Warehouse
{
    [Guid("F49CAB34-BA00-40FD-961C-9EA7A5E94DE6")]
    [ProgId("Alnotor.Warehouse.OperationAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.OperationActionDesigner, Alnotor.ZalvaVik.Design")] // joined from 115's copy: the designer's property grid takes this class's designer from it
    public class OperationAction : Action, ISynchronousAction
    {
        // Словарь блокировок по имени операции или её типу
        // key = operation name || operation type name
        // value = lock
        private static Dictionary<string, ReaderWriterLockSlim> _shOperationLocks = new Dictionary<string, ReaderWriterLockSlim>();

        bool transactionNotch = false; //Логический признак необходимости проведения операции в рамках единой транзакции сессии, если это поддерживается текущим провайдером БД.
        private string operationName = "";
        private string abortDirection = "";

        /// <summary>
        /// InKeys/InValues and OutKeys/OutValues are parallel lists matched by index. InKeys[i]
        /// names an operation parameter filled from the template InValues[i], and OutValues[i]
        /// names the outer variable that receives the return OutKeys[i]. Each values list needs at
        /// least as many items as its keys list, or indexing throws.
        /// </summary>
        private StringCollection inkeys = new StringCollection();
        private StringCollection invalues = new StringCollection();
        private StringCollection outkeys = new StringCollection();
        private StringCollection outvalues = new StringCollection();

        /// <summary>
        /// These guard the one-time building of the directParams and directReturns caches, because
        /// one action instance can be run by several threads at once.
        /// </summary>
        private readonly object directParamsLocker = new object();
        private readonly object directReturnsLocker = new object();

        /// <summary>
        /// Конструктор OperationAction
        /// </summary>
        public OperationAction()
            : base()
        {
        }

        public string OperationName
        {
            get
            {
                return operationName;
            }
            set
            {
                operationName = value;
            }
        }

        public string AbortDirection
        {
            get
            {
                return abortDirection;
            }
            set
            {
                abortDirection = value;
            }
        }

        [Browsable(false)]
        public StringCollection InKeys
        {
            get
            {
                return inkeys;
            }
        }

        public StringCollection InValues
        {
            get
            {
                return invalues;
            }
        }

        public StringCollection OutKeys
        {
            get
            {
                return outkeys;
            }
        }

        public StringCollection OutValues
        {
            get
            {
                return outvalues;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool TransactionNotch
        {
            get
            {
                return transactionNotch;
            }
            set
            {
                transactionNotch = value;
            }
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Timeout { get; set; }


        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string TimeoutDirection { get; set; }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IsAsync { get; set; }

        private string onAsyncDirection = "";
        public string OnAsyncDirection
        {
            get
            {
                return onAsyncDirection;
            }
            set
            {
                onAsyncDirection = value;
            }
        }

        /// <summary>
        /// These caches hold the parameter names and return fields that are not mapped through
        /// InKeys/OutKeys, so they pass between sessions under their own names. Each is built from
        /// the operation seen on the first run and is never rebuilt afterwards.
        /// </summary>
        private string[] directParams;
        private List<FieldInfo> directReturns;


        /// <summary>
        /// Throws if no operation has the name in OperationName. DocumentFinish copies returns and
        /// ends with an empty direction. LocalFinish, Finish and Normal copy returns and continue
        /// to NextDirection. Abort, BackFinish and ReleaseDocument copy only errormessage and go to
        /// AbortDirection, or to NextDirection when it is empty. Any other state copies
        /// errormessage and is passed up unchanged with NextDirection.
        /// </summary>
        public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {

            // Получаем документ и складскую операцию для загрузки и выполнения
            Document doc = session.Document;
            Operation operation = Environment.Instance.Operations.FindByName(operationName);
            if (operation == null)
            { throw new Exception(String.Format(LR.Get("Операция с именем '{0}' не найдена."), operationName)); }

            // Создаём сессию для исполнения и копируем в неё параметры из внешней сессии
            ActionSession childSession = new ActionSession(doc, doc?.DocumentType);

            // Inputs are copied into the child session before it runs; the operation gets its own
            // session, not the outer one.
            InitChildSession(operation, session, childSession);
            ActionResult childAR = Execute(operation, childSession, parentApp);
            ActionResult result = null;

            switch (childAR.State)
            {
                // Passes DocumentFinish upward with an empty direction instead of continuing to
                // NextDirection.
                case ApplicationState.DocumentFinish:
                    ProcessReturnParams(operation, session, childSession);
                    return new ActionResult("", ApplicationState.DocumentFinish);

                case ApplicationState.LocalFinish:
                case ApplicationState.Finish:
                case ApplicationState.Normal:
                    ProcessReturnParams(operation, session, childSession);
                    result = new ActionResult(this.NextDirection, ApplicationState.Normal);
                    break;
                case ApplicationState.Abort:
                case ApplicationState.BackFinish:
                case ApplicationState.ReleaseDocument:
                    {
                        // On these states return values are not copied back; only the error
                        // message crosses to the outer session.
                        session["errormessage"] = childSession["errormessage"];
                        // значение выхода по Abort согласно заданному направлению

                        if (string.IsNullOrEmpty(abortDirection))
                            return new ActionResult(this.NextDirection, ApplicationState.Normal);

                        return new ActionResult(AbortDirection, ApplicationState.Normal);
                    }
                default:
                    session["errormessage"] = childSession["errormessage"];
                    result = new ActionResult(this.NextDirection, childAR.State);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Перенос входных параметров операции во внутреннюю сессию
        /// </summary>
        private void InitChildSession(Operation operation, ActionSession session, ActionSession childSession)
        {
            // Double-checked locking: the first null test skips the lock once the cache exists,
            // and the second test inside the lock stops a thread that was waiting from rebuilding
            // the cache.
            if (directParams == null)
            {
                lock (directParamsLocker)
                {
                    if (directParams == null)
                    {
                        // Example: with parameters A, B and C and InKeys = [B], directParams
                        // becomes [A, C]. A and C are then copied by name, and B only through its
                        // mapped template.
                        List<string> dp = new List<string>();
                        foreach (FieldInfo param in operation.Parameters)
                        {
                            if (inkeys.Contains(param.FieldName) == false)
                            {
                                dp.Add(param.FieldName);
                            }
                        }
                        directParams = dp.ToArray();
                    }
                }
            }
            // A direct parameter is copied only when the outer session contains it with a non-null
            // value; otherwise the child variable is left unset.
            foreach (string param in directParams)
            {
                if (session.Contains(param))
                {
                    object val = session[param];
                    if (val != null)
                        childSession.SetVariableValue(param, val);
                }
            }

            for (int index = 0; index < inkeys.Count; index++)
            {
                // Each mapped input is resolved from its template in the outer session, and null
                // results are skipped. If the operation declares that parameter with a type other
                // than Object, the value is converted to its native type first. A name the
                // operation does not declare is copied without conversion.
                object val = session.FindTemplateValue(invalues[index]);
                if (val != null)
                {
                    FieldInfo param = operation.Parameters.FindByFieldName(inkeys[index]);
                    if (param != null && param.FieldTypeCode != TypeCode.Object) val = Convertion.Convert(val, param.FieldNativeType);
                    childSession.SetVariableValue(inkeys[index], val);
                }
            }
        }

        /// <summary>
        /// Подготовка значений возвращаемых параметров и переноса на внешнюю сессию
        /// </summary>
        /// <param name="operation">Операция</param>
        /// <param name="session">Внешняя сессия</param>
        /// <param name="childSession">Внутрение сессия</param>
        private void ProcessReturnParams(Operation operation, ActionSession session, ActionSession childSession)
        {
            // Copied on every path that processes returns, overwriting the outer message even when
            // the child's message is null.
            session["message"] = childSession["message"];
            // Uses the same one-time cache pattern as directParams, built over operation.Returns
            // minus the fields named in OutKeys.
            if (this.directReturns == null)
            {
                lock (this.directReturnsLocker)
                {
                    if (this.directReturns == null)
                    {
                        List<FieldInfo> dr = new List<FieldInfo>();
                        foreach (FieldInfo field in operation.Returns)
                        {
                            // ищем, не исп в другом месте
                            if (outkeys.Contains(field.FieldName) == false)
                            {
                                dr.Add(field);
                            }
                        }
                        this.directReturns = dr;
                    }
                }
            }

            foreach (FieldInfo param in directReturns)
            {
                // A direct return is written back when it is non-null. It is also written when
                // null if it is a ReturnFieldInfo with ReturnNull set; a plain FieldInfo skips
                // null values.
                bool returnNull = false;
                if (param is ReturnFieldInfo) returnNull = (param as ReturnFieldInfo).ReturnNull;
                object val = childSession[param.FieldName];

                // приведём значение к нужному типу
                if (returnNull || val != null)
                {
                    Type t = param.FieldNativeType;
                    // Conversion is skipped when the native type is unknown or the field is typed
                    // Object.
                    if (t != null && param.FieldTypeCode != TypeCode.Object) val = Convertion.Convert(val, t);
                    session.SetVariableValue(param.FieldName, val);
                }

            }

            // загоняем в переменные
            for (int i = 0; i < this.outkeys.Count; i++)
            {
                // The default is the opposite of the loop above: a mapped return that is not a
                // ReturnFieldInfo is written even when null. It is stored under OutValues[i], not
                // under its own name. Names in OutKeys that the operation does not return are
                // ignored.
                bool returnNull = true;
                FieldInfo param = operation.Returns.FindByFieldName(outkeys[i]);
                if (param != null)
                {
                    if (param is ReturnFieldInfo) returnNull = (param as ReturnFieldInfo).ReturnNull;
                    object val = childSession[param.FieldName];

                    // приведём значение к нужному типу
                    if (returnNull || val != null)
                    {
                        Type t = param.FieldNativeType;
                        if (t != null && param.FieldTypeCode != TypeCode.Object) val = Convertion.Convert(val, t);
                        session.SetVariableValue(outvalues[i], val);
                    }
                }
            }
        }



        /// <summary>
        /// Runs the operation's actions as a SimpleApplication on the given session, under the
        /// operation's lock policy and a per-thread SQLite transaction. The finally block releases
        /// exactly what this call acquired. Because the method is static and public, an operation
        /// can be run without an OperationAction.
        /// </summary>
        public static ActionResult Execute(Operation operation, ActionSession session, SimpleApplication parentApplication = null)
        {
            // Each flag records a lock actually taken by this call, so the finally block releases
            // only those. A lock this thread already holds from an enclosing run is left to that
            // run.
            ReaderWriterLockSlim operationLocker = null;
            bool isOperationLockerWriteLockTaken = false;

            ReaderWriterLockSlim applicationLocker = null;
            bool isApplicationLockerWriteLockTaken = false;
            bool isApplicationLockerReadLockTaken = false;
            bool isExitedFromApplicationLockerReadLock = false;

            bool isAppRegisteredAsCurrentForDebuggerServer = false;
            bool isOperationRegisteredAsCurrentForDebuggerServer = false;

            try
            {
                SimpleApplication app = new SimpleApplication(operation.Name, operation.Actions, session, parentApplication);

                // If the parent already has a debugger, the child counts as registered, and on
                // exit the debugger's current application is set back to the parent. Otherwise the
                // debug server may take this operation, and in that case EndDebugServerOperation
                // is called on exit.
                if (parentApplication != null && parentApplication.CurrentDebuger != null)
                    isAppRegisteredAsCurrentForDebuggerServer = true;
                else
                {
                    isAppRegisteredAsCurrentForDebuggerServer = MainForDebugger.CheckDebugServerOperation(operation.Name, app);
                    if (isAppRegisteredAsCurrentForDebuggerServer)
                        isOperationRegisteredAsCurrentForDebuggerServer = true;
                }

                // The empty-key entry is the application-wide lock shared by every operation. It
                // is created on first use under the dictionary's own monitor.
                lock (_shOperationLocks)
                {
                    if(_shOperationLocks.ContainsKey(""))
                    {
                        applicationLocker = _shOperationLocks[""];
                    }
                    else
                    {
                        applicationLocker = new ReaderWriterLockSlim();
                        _shOperationLocks.Add("", applicationLocker);
                    }
                }

                // Operation takes a shared application lock plus an exclusive per-name lock, so
                // different operations run together but each name runs once at a time.
                // AllOperations takes the application lock exclusively, waiting for every other
                // run. No takes only the shared lock, so it waits only for an AllOperations run.
                switch (operation.Lock)
                {
                    case LockType.Operation: 
                        lock (_shOperationLocks)
                        {
                            if (_shOperationLocks.ContainsKey(operation.Name))
                            {
                                operationLocker = _shOperationLocks[operation.Name];
                            }
                            else
                            {
                                operationLocker = new ReaderWriterLockSlim();
                                _shOperationLocks.Add(operation.Name, operationLocker);
                            }
                        }

                        // Skipped when this thread already holds the application lock in either
                        // mode, as in a nested run. The default no-recursion policy of
                        // ReaderWriterLockSlim would throw on re-entry.
                        if (applicationLocker != null 
                            && applicationLocker.IsWriteLockHeld == false
                            && applicationLocker.IsReadLockHeld == false)
                        {
                            applicationLocker.EnterReadLock();
                            isApplicationLockerReadLockTaken = true;
                        }

                        if (operationLocker != null && operationLocker.IsWriteLockHeld == false)
                        {
                            // While the operation lock is busy, the shared read lock taken here is
                            // not held during the wait, so its owner can still get the shared lock.
                            while (isApplicationLockerReadLockTaken && !operationLocker.TryEnterWriteLock(0))
                            {
                                applicationLocker.ExitReadLock();
                                isApplicationLockerReadLockTaken = false;
                                // Entering and at once leaving the write lock blocks until the
                                // current holder releases it. The loop then retakes the read lock
                                // and tries again, since another thread may have taken the
                                // operation lock first.
                                operationLocker.EnterWriteLock();
                                operationLocker.ExitWriteLock();
                                applicationLocker.EnterReadLock();
                                isApplicationLockerReadLockTaken = true;
                            }
                            // This branch is reached only when the read lock was not taken because
                            // this thread already held the application lock; it then waits on the
                            // operation lock directly.
                            if (!isApplicationLockerReadLockTaken)
                                operationLocker.EnterWriteLock();
                            isOperationLockerWriteLockTaken = true;
                        }

                        break;

                    case LockType.AllOperations:
                        // A read lock cannot be upgraded, so a read lock already held from an
                        // enclosing run is dropped before taking the write lock. It is re-entered
                        // in the finally block so that the caller gets back the lock it had.
                        if (applicationLocker.IsWriteLockHeld == false)
                        {
                            if (applicationLocker.IsReadLockHeld)
                            {
                                applicationLocker.ExitReadLock();
                                isExitedFromApplicationLockerReadLock = true;
                            }
                            applicationLocker.EnterWriteLock();
                            isApplicationLockerWriteLockTaken = true;
                        }
                        break;

                    case LockType.No:
                        if (applicationLocker != null && applicationLocker.IsWriteLockHeld == false 
                            && applicationLocker.IsReadLockHeld == false)
                        {
                            applicationLocker.EnterReadLock();
                            isApplicationLockerReadLockTaken = true;
                        }
                        break;
                }

                var tranId = Guid.NewGuid().ToString();

                var threadId = Thread.CurrentThread.ManagedThreadId;

                // The transaction context is registered for the current managed thread id. It is
                // unregistered in the finally below, with rollback when the run threw or did not
                // succeed.
                SQLiteTransactionManager.Instance.RegisterTransactionContext(threadId, true);
                SQLiteTransactionManager.Instance.BeginActionsApplicationTransaction(tranId);

                ActionResult ar = null;
                try
                {
                    ar = app.ExecuteApplication();
                }
                finally
                {
                    // ar is still null when ExecuteApplication threw, which also triggers
                    // rollback.
                    var needRollback = (ar == null || !ar.IsSuccess);
                    SQLiteTransactionManager.Instance.UnregisterTransactionContext(threadId, true, needRollback);
                }

                //При ошибке без сообщения - берем сообщения из переменной
                if (!ar.IsSuccess && string.IsNullOrEmpty(ar.Error))
                {
                    // Fills a missing error text from the session variable Error, falling back to
                    // ErrorMessage. ar.Error stays null or empty if neither holds a non-empty
                    // string.
                    var errorMessage = session.GetVariableValue("Error") as string;
                    if (string.IsNullOrEmpty(errorMessage))
                        errorMessage = session.GetVariableValue("ErrorMessage") as string;
                    ar.Error = errorMessage;
                }

                return ar;
            }
            finally
            {
                // Releases in reverse order of acquisition: the operation lock first, then the
                // application lock.
                if (isOperationLockerWriteLockTaken && operationLocker!=null)
                {
                    operationLocker.ExitWriteLock();
                }

                if (isApplicationLockerWriteLockTaken && applicationLocker != null)
                {
                    applicationLocker.ExitWriteLock();

                    // Restores the read lock dropped before taking the write lock, so the
                    // enclosing run still holds it.
                    if (isExitedFromApplicationLockerReadLock)
                    {
                        applicationLocker.EnterReadLock();
                    }
                }

                if (isApplicationLockerReadLockTaken && applicationLocker != null)
                {
                    applicationLocker.ExitReadLock();
                }

                if (isAppRegisteredAsCurrentForDebuggerServer)
                {
                    if (isOperationRegisteredAsCurrentForDebuggerServer)
                        MainForDebugger.EndDebugServerOperation();
                    else
                        MainForDebugger.Debugger?.SetCurrentApplication(parentApplication);
                }
            }
        }
    }
}
