/*
 * Bridges the warehouse action runtime and an external debugging panel reached through an RPC
 * client. It pauses action execution at breakpoints and on step commands, mirrors action-session
 * values to the panel, evaluates expressions for it, and applies panel edits to the in-memory
 * environment of document types, operations and actions. Panel commands (Run, StepInto, StepOver,
 * StepOut) signal one of four manual-reset events. OnFlow, invoked with each current/next action
 * pair, reports the move and then blocks, polling those events, whenever step mode is on or the
 * next action id is in the breakpoint set. Breakpoint changes also recompute which server-hosted
 * operations contain breakpoints, and CheckDebugServerOperation attaches the debugger to one such
 * operation at a time under lockServerDebug until EndDebugServerOperation. Most session and flow
 * methods return early when Connected is false, and Disconnect releases a flow paused in step
 * mode.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alnotor;
using Alnotor.Execution;
using Alnotor.Warehouse.Debugging;

// ReSharper disable once CheckNamespace
namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    ///  Класс дебаггера
    /// </summary>
    public class Debugger : IDisposable
    {
        #region Создание

        /// <summary>
        /// Creates the RPC client and asks it to host. Any failure is logged and swallowed, so the
        /// instance can exist with _client still null (Connected then reports false) or with a
        /// client whose host was not created.
        /// </summary>
        public Debugger()
        {
            try
            {
                _client = CreatorPlatformRPC.Create();
                _client.CreateHost();
            }
            catch (Exception ex)
            {
                Log.Write("Debugger::constructor failed", ex);
            }
        }

        /// <summary>
        /// Unlike the parameterless constructor, a failure here reaches the caller, because the
        /// catch only rethrows.
        /// </summary>
        public Debugger(int portNumber)
        {
            try
            {
                _client = CreatorPlatformRPC.Create();
                _client.CreateHost(portNumber);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Статика

        /// <summary>
        /// Registers fixed wire names with the debugger serializer for these enum and helper types,
        /// so their values can be written and read by DataExchangingForDebugger. The nested
        /// EvaluateType is registered under a designer-side name. Runs once, before the first use
        /// of the class.
        /// </summary>
        static Debugger()
        {
            DataExchangingForDebugger.Serializer.TypeProvider.Add(typeof(DocumentLines), "Alnotor.Warehouse.DocumentLines");
            DataExchangingForDebugger.Serializer.TypeProvider.Add(typeof(CombineType), "Alnotor.Warehouse.CombineType");
            DataExchangingForDebugger.Serializer.TypeProvider.Add(typeof(StorageType), "Alnotor.Warehouse.StorageType");
            DataExchangingForDebugger.Serializer.TypeProvider.Add(typeof(UseOnlyDocumentProducts), "Alnotor.Warehouse.UseOnlyDocumentProducts");
            DataExchangingForDebugger.Serializer.TypeProvider.Add(typeof(FieldEditType), "Alnotor.Warehouse.FieldEditType");
            DataExchangingForDebugger.Serializer.TypeProvider.Add(typeof(SymbolSizeType), "Alnotor.Warehouse.SymbolSizeType");
            DataExchangingForDebugger.Serializer.TypeProvider.Add(typeof(EvaluateType), "Alnotor.Warehouse.Designer.Debugger.EvaluateType");

        }

        /// <summary>
        /// The getter has no condition; the debugger is always reported as enabled.
        /// </summary>
        public static bool Enabled => true;

        #endregion

        #region Поля

        /// <summary>
        /// Guards currentApp, currentActionSession, isServerDebuging and the swap of the
        /// operationNames reference between panel commands and threads running server-hosted
        /// operations.
        /// </summary>
        private object lockServerDebug = new object();
        private ActionSession currentActionSession = null;
        private SimpleApplication currentApp = null;
        private int serverPort = 0;
        private bool isServerDebuging = false;
        /// <summary>
        /// Names of server-hosted operations that hold at least one breakpoint.
        /// CheckDebugingOperation replaces the whole set instead of mutating it.
        /// </summary>
        private HashSet<string> operationNames = new HashSet<string>();

        /// <summary>
        /// Returns true only when no server operation is being debugged yet and the name is in
        /// operationNames. On success it attaches this debugger to the app, records its session,
        /// marks debugging active and pushes the session values to the panel. Example: with
        /// operationNames = {"Ship"} and nothing attached, "Ship" returns true; a second call
        /// returns false until EndDebugServerOperation clears the flag.
        /// </summary>
        public bool CheckDebugServerOperation(string operationName, SimpleApplication currentApp)
        {
            lock (lockServerDebug)
            {
                if (!isServerDebuging)
                {
                    if (!operationNames.Contains(operationName))
                        return false;

                    this.currentApp = currentApp;
                    currentActionSession = currentApp.Session;
                    currentApp.SetDebbuger(this);
                    isServerDebuging = true;
                    // The snapshot is sent while the lock is still held, so a concurrent
                    // EndDebugServerOperation cannot clear the session halfway through.
                    ActionSessionChanged(currentActionSession);
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A normal end detaches the debugger from the app and tells the panel the workflow
        /// finished. A disconnect instead asks the app to end debugging. In both cases the three
        /// state fields are cleared, so the next CheckDebugServerOperation can attach again.
        /// </summary>
        public void EndDebugServerOperation(bool isDisconnect = false)
        {
            lock (lockServerDebug)
            {
                if (!isDisconnect)
                {
                    if (currentApp != null)
                        currentApp.SetDebbuger(null);
                    OnWorkflowFinished();
                }
                else
                {
                    if (currentApp != null)
                        currentApp.EndDebug();
                }

                currentApp = null;
                currentActionSession = null;
                isServerDebuging = false;
            }
        }

        /// <summary>
        /// When the panel is not connected, the given app is told to end debugging instead of being
        /// tracked. Passing the app already tracked does nothing, which avoids resending the whole
        /// session. A null app clears currentActionSession, and ActionSessionChanged(null) then
        /// clears the panel view.
        /// </summary>
        public void SetCurrentApplication(SimpleApplication currentApp)
        {
            lock (lockServerDebug)
            {
                if (!Connected)
                {
                    if (currentApp == null)
                        return;

                    currentApp.EndDebug();
                    return;
                }

                if (this.currentApp == currentApp)
                    return;

                this.currentApp = currentApp;
                currentActionSession = currentApp?.Session;
                ActionSessionChanged(currentActionSession);
            }
        }

        /// <summary>
        /// Keeps the name of each server-hosted operation in which FindActionInBreakpoints finds a
        /// breakpoint, including actions nested in groups. The set is built outside the lock and
        /// only the reference swap is locked, so readers never see a half-filled set.
        /// </summary>
        private void CheckDebugingOperation()
        {
            var operations = Environment.Instance.Operations.OfType<Operation>().Where(o => o.ServerHosted);
            var hostedOperationNames = new HashSet<string>();
            foreach (Operation operation in operations)
            {
                var actionBreakpoint = FindActionInBreakpoints(operation);
                if (actionBreakpoint != null)
                {
                    hostedOperationNames.Add(operation.Name);
                }
            }

            lock (lockServerDebug)
            {
                operationNames = hostedOperationNames;
            }
        }

        /// <summary>
        /// Tells the panel through the open client that the workflow finished, passing 0.
        /// </summary>
        public void OnWorkflowFinished()
        {
            var conn = ClientOpen();
            conn.WorkflowFinished(0);
        }

        #endregion

        #region Связь с панелью

        /// <summary>
        /// True when the RPC client reports a connection. Otherwise, if Connect had marked the
        /// panel connected, it accepts a still-open client channel. If the channel is gone it calls
        /// Disconnect, which clears IsPanelConnected, so later reads return false straight away.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (_client == null) return false;
                if (!_client.Connected)
                {
                    if (IsPanelConnected)
                    {
                        if (_client.IsClientOpened())
                        {
                            return true;
                        }

                        Disconnect();
                    }

                    return false;
                }
                return true;
            }
        }

        #region Выполнение программ

        /// <summary>
        /// Serialises client creation and channel opening in ClientCreate and ClientOpen.
        /// </summary>
        private readonly object _objLock = new object();
        /// <summary>
        /// Breakpoint action ids; the value equals the key. Panel commands change it while OnFlow
        /// reads it on the executing thread.
        /// </summary>
        private ConcurrentDictionary<string, string> _dictBreakpoints = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// One event per panel command, at the index named by the constants below.
        /// WaitHandle.WaitAny returns the index of the signalled event, so the array order must
        /// match those constants.
        /// </summary>
        internal readonly ManualResetEvent[] _arrStepEvents = new ManualResetEvent[]
        {
            new ManualResetEvent(false),
            new ManualResetEvent(false),
            new ManualResetEvent(false),
            new ManualResetEvent(false)
        };

        /// <summary>
        /// Event indexes, also passed as command codes to CheckStepMode and CheckWaitingErrorEvent.
        /// </summary>
        internal const int EventIndexRun = 0;
        internal const int EventIndexStepInto = 1;
        internal const int EventIndexStepOver = 2;
        internal const int EventIndexStepOut = 3;

        /// <summary>
        /// Set to the id of an OperationAction or GroupAction stepped over, at the moment step mode
        /// is cleared for it.
        /// </summary>
        string _strStepOverActionId = null;

        /// <summary>
        /// Set when the panel issues a step out.
        /// </summary>
        bool _fStepOut = false;

        /// <summary>
        /// While true, Session_ValueChanged and RemoveActionSessionValue forward nothing.
        /// SetActionSessionValue raises it so that values written by the panel are not echoed back.
        /// </summary>
        internal bool _fSupressSessionChanges = false;

        internal DebuggerAssignAction currentDebuggerAssignAction = null;

        /// <summary>
        /// While true, OnFlow pauses before every non-visual action, not only at breakpoints.
        /// Break, StepInto and StepOver set it; Run and step out clear it.
        /// </summary>
        internal bool _fStepMode = false;

        /// <summary>
        /// True while WaitErrorEvent blocks. Step commands then only release that wait and do not
        /// signal _arrStepEvents.
        /// </summary>
        private bool waitingErrorEvent = false;

        AutoResetEvent errorEvent = new AutoResetEvent(false);

        /// <summary>
        /// GetDocument falls back to this when the requested id is not the current session's
        /// document.
        /// </summary>
        internal Func<string, string> getDocumentByIdDelegate;
        internal Document oldUpdateDocument = null;
        internal Document newUpdateDocument = null;

        /// <summary>
        /// Signalled by EvaluateThread after it stores a result.
        /// </summary>
        private AutoResetEvent _eventEvaluate = new AutoResetEvent(false);

        /// <summary>
        /// Named-pipe endpoint addresses for the client and panel sides.
        /// </summary>
        const string PipeClient = "net.pipe://alnotor/client";
        const string PipePanel = "net.pipe://alnotor/panel";

        /// <summary>
        /// Format of the environment timestamp that Connect returns after converting it to UTC:
        /// day.month.year, then hours, minutes and seconds joined by hyphens.
        /// </summary>
        const string PatternDateTime = "dd.MM.yyyy HH-mm-ss";

        #endregion

        /// <summary>
        /// May still be null if the default constructor failed; ClientCreate creates it in that
        /// case.
        /// </summary>
        private IPlatformRPC _client;

        /// <summary>
        /// Only an exception while reading LastUpdate leads to another attempt, after two seconds.
        /// A successful read breaks out, whether or not it first slept one second for an unset
        /// LastUpdate. At most five attempts are made.
        /// </summary>
        private void WiteLoadEnvironment()
        {
            for (int nRetry = 0; nRetry < 5; nRetry++)
            {
                try
                {
                    if (Environment.Instance.LastUpdate == DateTime.MinValue)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch
                {
                    // ignored
                    Thread.Sleep(TimeSpan.FromMilliseconds(2000));
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Connect sets it true on success and false on failure, and Disconnect clears it.
        /// Connected uses it to decide whether a dropped client link should trigger Disconnect.
        /// </summary>
        public bool IsPanelConnected
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates the client if needed and fills the outputs: an empty document string, no
        /// folder-based exchange, this app instance id, the environment's last update as a UTC
        /// string, and a fixed client type. It then opens the channel and marks the panel
        /// connected. On any exception it logs, nulls the string outputs and returns false.
        /// </summary>
        public bool Connect(out string strDocument, out bool fFolderBasedExchange, out string strAppInstanceId, out string strEnvironmentLastUpdate, out string strClientType)
        {
            try
            {
                ClientCreate();

                strDocument = string.Empty;
                fFolderBasedExchange = false;
                strAppInstanceId = Main.AppInstance.Id;
                strEnvironmentLastUpdate = Environment.Instance.LastUpdate.ToUniversalTime().ToString(PatternDateTime);

                strClientType = "Windows";

                ClientOpen();

                IsPanelConnected = true;
                return true;
            }
            catch (Exception ex)
            {
                Log.Write("Connect", ex);
                strDocument = null;
                fFolderBasedExchange = false;
                strAppInstanceId = null;
                strEnvironmentLastUpdate = null;
                strClientType = null;

                IsPanelConnected = false;
                return false;
            }
        }

        /// <summary>
        /// Returns false whatever the argument; EndPerformanceMeasurement likewise returns an empty
        /// string.
        /// </summary>
        public bool BeginPerformanceMeasurement(string strEnvironmentLastUpdate)
        {
            return false;
        }

        public string EndPerformanceMeasurement()
        {
            return "";
        }

        /// <summary>
        /// Creates the RPC client lazily under _objLock, then returns the service client that
        /// _client.ClientCreate gives.
        /// </summary>
        private IDebuggerServiceClient ClientCreate()
        {
            lock (_objLock)
            {
                if (_client == null)
                {
                    _client = CreatorPlatformRPC.Create();
                }

                return _client.ClientCreate();
            }
        }

        /// <summary>
        /// Returns the open service client under the same lock. _client must already be set by a
        /// constructor or by ClientCreate.
        /// </summary>
        private IDebuggerServiceClient ClientOpen()
        {
            lock (_objLock)
            {
                return _client.ClientOpen();
            }
        }

        /// <summary>
        /// Opens the channel first, then reports Connected, which can itself call Disconnect if the
        /// link is gone.
        /// </summary>
        public bool IsClientOpened()
        {
            ClientOpen();
            return Connected;
        }

        /// <summary>
        /// IsPanelConnected is cleared first, so Connected stops treating the link as live. Run
        /// then releases a flow paused in step mode, the client disconnects, and any server
        /// operation ends as a disconnect. Any exception gives false.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                IsPanelConnected = false;

                Run();
                _client?.Disconnect();
                EndDebugServerOperation(true);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds every action of each operation and document type, plus the children of top-level
        /// group actions (one level deep), to a CheckerID. Returns false as soon as an Add throws
        /// ArgumentException, and true otherwise.
        /// </summary>
        private bool CheckActions()
        {
            var checkerId = new CheckerID();
            try
            {
                foreach (Operation oper in Environment.Instance.Operations)
                {
                    foreach (Action action in oper.Actions)
                    {
                        checkerId.Add(action);

                        if (action is GroupAction action1)
                        {
                            GroupAction ga = action1;
                            foreach (Action a in ga.Actions)
                            {
                                checkerId.Add(a);
                            }
                        }
                    }
                }

                foreach (DocumentType docType in Environment.Instance.DocumentTypes)
                {
                    foreach (Action action in docType.Actions)
                    {
                        checkerId.Add(action);

                        if (action is GroupAction action1)
                        {
                            var ga = action1;
                            foreach (Action a in ga.Actions)
                            {
                                checkerId.Add(a);
                            }
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forwards one session value change to the panel as a serialized string. Skipped when
        /// disconnected, while suppression is on, for the Items, CurrentForm and ListIndex names,
        /// for null values, and for server-hosted item collections. Serialization and send failures
        /// are swallowed, so a session update never fails because of the debugger.
        /// </summary>
        public void Session_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (!Connected || _fSupressSessionChanges || e.Name == "Items" || e.Name == "CurrentForm" ||
                e.Name == "ListIndex")
            {
                return;
            }

            if (e.Value is ServerHostedDocumentItemCollection || e.Value == null)
            {
                return;
            }

            try
            {
                string strValue = DataExchangingForDebugger.SaveObjectToString(e.Value);
                var client = ClientOpen();
                client?.ActionSessionSet(e.Name, strValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the same connection and suppression checks as Session_ValueChanged; send errors
        /// are swallowed.
        /// </summary>
        public void RemoveActionSessionValue(string strKey)
        {
            if (!Connected)
                return;

            if (_fSupressSessionChanges)
                return;

            try
            {
                var client = ClientOpen();
                client?.ActionSessionRemove(strKey);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the panel's session view when connected; send errors are swallowed.
        /// </summary>
        public void ActionSessionClear()
        {
            if (!Connected)
                return;

            try
            {
                var client = ClientOpen();
                client?.ActionSessionClear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unlike the session methods, a send failure here reaches the caller.
        /// </summary>
        public void WriteToLog(string message)
        {
            if (!Connected)
                return;

            var client = ClientOpen();
            client.Log(message);
        }

        /// <summary>
        /// A null session makes the panel clear its view. Otherwise each session object except
        /// server-hosted item collections is serialized into a key/value map. Objects that fail to
        /// serialize, and keys that repeat (Add throws), are dropped by the catch. The map is sent
        /// if it is non-empty; an empty map sends a clear instead. Example: key A holding an int
        /// and key B holding a server-hosted collection send only A.
        /// </summary>
        public void ActionSessionChanged(ActionSession session)
        {
            if (session == null)
            {
                var client = ClientOpen();
                client.ActionSessionClear();
            }
            else
            {
                if (Connected)
                {
                    Dictionary<string, string> dictKeyValue = new Dictionary<string, string>();

                    SessionPairCollection colSPair = session.GetCurrentSessionObjects();

                    foreach (SessionPair item in colSPair)
                    {
                        try
                        {

                            if (item.Object is ServerHostedDocumentItemCollection)
                            {
                                continue;
                            }

                            try
                            {
                                string strValue = DataExchangingForDebugger.SaveObjectToString(item.Object);
                                dictKeyValue.Add(item.Key, strValue);
                            }
                            catch
                            {

                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (dictKeyValue.Count > 0)
                    {
                        var client = ClientOpen();
                        client.ActionSessionChanged(dictKeyValue);
                        return;
                    }

                    var client1 = ClientOpen();
                    client1.ActionSessionClear();
                    return;
                }
            }
        }

        internal bool InStepMode()
        {
            return _fStepMode;
        }

        /// <summary>
        /// Passes the assignment action id, position and length to the panel and returns the
        /// panel's answer.
        /// </summary>
        public bool DebuggingAssignAction(string assignActionId, int position, int length)
        {
            var client = ClientOpen();
            return client.DebuggingAssignAction(assignActionId, position, length);
        }

        /// <summary>
        /// Reports the move from current to next action to the panel, then decides whether to
        /// pause. It never pauses before a visual action, and otherwise pauses only when step mode
        /// is on or the next id is a breakpoint. While paused it polls the four command events
        /// every 40 ms as long as the panel stays connected, returns on the first signal, and
        /// adjusts step state by the command. A lost connection ends the wait.
        /// </summary>
        public void OnFlow(ActionSession session, Action actionCurrent, Action actionNext)
        {

            try
            {
                // A missing action becomes an empty id, so the breakpoint lookup below simply
                // misses instead of throwing, as ContainsKey does on null.
                string id1 = actionCurrent == null ? string.Empty : actionCurrent.Id;
                string id2 = actionNext == null ? string.Empty : actionNext.Id;
                // When disconnected, the session's CurrentDebuger is cleared and nothing is
                // reported.
                if (!Connected)
                {
                    if (session != null)
                        session.CurrentDebuger = null;
                    return;
                }

                if (Connected)
                {
                    string docId = null;
                    if (session != null && session.Document != null)
                        docId = session.Document.Id;

                    var client = ClientOpen();
                    client.Flow(id1, id2, docId);
                }

                if (!Connected)
                    return;

                // Visual actions are never paused on, even in step mode or at a breakpoint.
                if (actionNext is VisualAction)
                {
                    return;
                }

                bool fHaveAnything = false;
                fHaveAnything |= _fStepMode;
                fHaveAnything |= _dictBreakpoints.ContainsKey(id2);
                if (!fHaveAnything)
                {
                    return;
                }

                // Hitting a breakpoint turns step mode on, so each following action also pauses
                // until a command clears step mode.
                _fStepMode = true;
                // A Run signalled while nothing was paused is discarded before waiting.
                _arrStepEvents[EventIndexRun].Reset();
                // The 40 ms timeout lets the loop re-check Connected, so a disconnect frees the
                // paused thread within about one poll. Each taken event is reset because a
                // manual-reset event would otherwise stay set and release the next pause at once.
                while (Connected)
                {
                    const int nTimeoutInMS = 40;
                    WaitHandle[] arrWaitHandles = _arrStepEvents;
                    int nWait = WaitHandle.WaitAny(arrWaitHandles, nTimeoutInMS);
                    switch (nWait)
                    {
                        // Run() has already cleared step mode before setting this event, so
                        // execution continues until the next breakpoint.
                        case EventIndexRun:
                            _arrStepEvents[nWait].Reset();
                            return;
                        // Execution stays in step mode. When the next action is an assignment, a
                        // DebuggerAssignAction is created so the assignment itself can be stepped.
                        case EventIndexStepInto:
                            _fStepMode = true;
                            _arrStepEvents[nWait].Reset();

                            if (actionNext is AssignAction)
                                this.currentDebuggerAssignAction = new DebuggerAssignAction(this, session, (AssignAction)actionNext);
                            return;
                        // Step mode stays on, except for an operation or group action: there it is
                        // cleared and the action's id is remembered, so the nested actions run
                        // without pausing.
                        case EventIndexStepOver:
                            _fStepMode = true;
                            if (actionNext is OperationAction || actionNext is GroupAction)
                            {
                                _fStepMode = false;
                                _strStepOverActionId = actionNext.Id;
                            }
                            _arrStepEvents[nWait].Reset();
                            return;
                        // Clears step mode and flags the step out.
                        case EventIndexStepOut:
                            _fStepMode = false;
                            _fStepOut = true;
                            _arrStepEvents[nWait].Reset();
                            return;
                        // The timeout leads to another loop pass and connection check.
                        case WaitHandle.WaitTimeout:
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Blocks the caller until a panel command arrives or the connection drops, polling every
        /// 40 ms. While waitingErrorEvent is set, the command methods go through
        /// CheckWaitingErrorEvent, which updates step mode and sets errorEvent. The reset first
        /// drops any earlier signal.
        /// </summary>
        internal void WaitErrorEvent()
        {
            waitingErrorEvent = true;
            errorEvent.Reset();
            try
            {
                while (Connected)
                {
                    const int nTimeoutInMS = 40;
                    const bool fWaitAll = false;
                    bool errorSignalled = errorEvent.WaitOne(nTimeoutInMS, fWaitAll);
                    if (errorSignalled)
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
            waitingErrorEvent = false;
        }

        /// <summary>
        /// Returns the collection that directly holds the action with the given id, or null.
        /// </summary>
        private ActionCollection FindActionCollectionById(string strActionId)
        {
            ActionCollection actionCollection;
            FindActionById(strActionId, out actionCollection);

            return actionCollection;
        }

        private Action FindActionById(string strActionId)
        {
            ActionCollection actionCollection;
            return FindActionById(strActionId, out actionCollection);
        }

        /// <summary>
        /// Searches document types first, then operations. Returns the first action with a matching
        /// id and, through the out parameter, the collection that directly holds it; both are null
        /// when nothing matches.
        /// </summary>
        private Action FindActionById(string strActionId, out ActionCollection actions)
        {

            foreach (DocumentType docType in Environment.Instance.DocumentTypes)
            {
                var action = FindActionById(docType, strActionId, out actions);
                if (action != null)
                    return action;
            }

            foreach (Operation oper in Environment.Instance.Operations)
            {
                var action = FindActionById(oper, strActionId, out actions);
                if (action != null)
                    return action;
            }

            actions = null;
            return null;
        }

        /// <summary>
        /// Depth-first search that descends into group actions recursively. On a hit, collection is
        /// this activity's list for a top-level match, or the group's list set by the recursive
        /// call. After a group without a match, collection is restored to this activity's list, and
        /// it is set to null when the whole activity misses.
        /// </summary>
        private Action FindActionById(IActivity activity, string strActionId, out ActionCollection collection)
        {
            collection = activity.Actions;
            foreach (Action action in activity.Actions)
            {
                if (action.Id == strActionId)
                    return action;

                if (action is GroupAction groupAction)
                {
                    GroupAction ga = groupAction;
                    var actionInGroup = FindActionById(ga, strActionId, out collection);
                    if (actionInGroup != null)
                        return actionInGroup;
                    collection = activity.Actions;
                }
            }

            collection = null;
            return null;
        }

        /// <summary>
        /// Same traversal as FindActionById, but it returns the first action whose id is in
        /// _dictBreakpoints, or null.
        /// </summary>
        private Action FindActionInBreakpoints(IActivity activity)
        {
            var collection = activity.Actions;
            foreach (Action action in activity.Actions)
            {
                if (_dictBreakpoints.ContainsKey(action.Id))
                    return action;

                if (action is GroupAction groupAction)
                {
                    GroupAction ga = groupAction;
                    var actionInGroup = FindActionInBreakpoints(ga);
                    if (actionInGroup != null)
                        return actionInGroup;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the whole breakpoint set with the given ids (repeats collapse), recomputes the
        /// debuggable server operations, then releases a flow paused in step mode. Any exception
        /// gives false.
        /// </summary>
        public bool Run(params string[] arrBreakpoints)
        {
            try
            {
                _dictBreakpoints.Clear();
                foreach (string bkp in arrBreakpoints)
                    _dictBreakpoints.TryAdd(bkp, bkp);
                CheckDebugingOperation();
                Run();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Mirrors OnFlow's branches while an error wait is active. Run and StepOut clear step
        /// mode, and StepOut also sets the step-out flag; StepInto and StepOver keep step mode on.
        /// </summary>
        private void CheckStepMode(int nWait)
        {
            switch (nWait)
            {
                case EventIndexRun:
                    _fStepMode = false;
                    break;
                case EventIndexStepInto:
                    _fStepMode = true;
                    break;
                case EventIndexStepOver:
                    _fStepMode = true;
                    break;
                case EventIndexStepOut:
                    _fStepMode = false;
                    _fStepOut = true;
                    break;
            }
        }

        /// <summary>
        /// Variant used while an assignment is being stepped. Run clears step mode and closes the
        /// DebuggerAssignAction; StepOut keeps step mode on but also closes it; the two step
        /// commands keep step mode on.
        /// </summary>
        private void CheckStepModeInDebuggerAssignAction(int nWait)
        {
            switch (nWait)
            {

                case EventIndexRun:
                    _fStepMode = false;
                    currentDebuggerAssignAction.Close();
                    break;
                case EventIndexStepInto:
                    _fStepMode = true;
                    break;
                case EventIndexStepOver:
                    _fStepMode = true;
                    break;
                case EventIndexStepOut:
                    _fStepMode = true;
                    currentDebuggerAssignAction.Close();
                    break;
            }

        }

        /// <summary>
        /// If an error wait is active, applies the command to step state (the assignment variant
        /// when one exists), releases WaitErrorEvent and returns true, so the caller does not also
        /// signal a step event. Otherwise it returns false.
        /// </summary>
        private bool CheckWaitingErrorEvent(int nWait)
        {
            if (waitingErrorEvent)
            {
                if (this.currentDebuggerAssignAction == null)
                    CheckStepMode(nWait);
                else
                    CheckStepModeInDebuggerAssignAction(nWait);
                errorEvent.Set();
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Does nothing unless a pause can be in progress. The Run event is set only while step
        /// mode is on; OnFlow drops a leftover signal before it waits.
        /// </summary>
        private void Run()
        {
            // An active error wait takes the Run command first.
            if (CheckWaitingErrorEvent(EventIndexRun))
                return;
            if (!_fStepMode)
                return;
            // The event is set before step mode is cleared; OnFlow's Run branch then returns
            // without changing step mode.
            _arrStepEvents[EventIndexRun].Set();
            _fStepMode = false;
        }

        /// <summary>
        /// Only sets step mode; the pause happens when the next non-visual action reaches OnFlow,
        /// not at once.
        /// </summary>
        public bool Break()
        {
            try
            {
                _fStepMode = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Behaves exactly as Run: it releases a flow paused in step mode and leaves the
        /// breakpoints in place.
        /// </summary>
        public bool Stop()
        {
            try
            {
                Run();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// An active error wait takes the command first. Otherwise the event stays set until an
        /// OnFlow pause takes and resets it, so a step issued while nothing is paused is consumed
        /// by the next pause.
        /// </summary>
        public bool StepInto()
        {
            if (CheckWaitingErrorEvent(EventIndexStepInto))
                return true;

            try
            {
                _arrStepEvents[EventIndexStepInto].Set();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same as StepInto with the step-over event; OnFlow decides the operation and group
        /// special case.
        /// </summary>
        public bool StepOver()
        {
            if (CheckWaitingErrorEvent(EventIndexStepOver))
                return true;

            try
            {
                _arrStepEvents[EventIndexStepOver].Set();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern as StepInto, but the error-wait check sits inside the try, so its
        /// exceptions also give false.
        /// </summary>
        public bool StepOut()
        {
            try
            {
                if (CheckWaitingErrorEvent(EventIndexStepOut))
                    return true;
                _arrStepEvents[EventIndexStepOut].Set();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Выполнение команд от панели

        /// <summary>
        /// Serializes the current session's document when its id matches. Otherwise it defers to
        /// getDocumentByIdDelegate and returns null when that is unset.
        /// </summary>
        public string GetDocument(string strDocumentId)
        {
            var doc = currentActionSession?.Document;
            if (doc != null && doc.Id == strDocumentId)
            {
                return DataExchangingForDebugger.SaveObjectToString(doc);
            }
            return getDocumentByIdDelegate?.Invoke(strDocumentId);
        }

        /// <summary>
        /// Searches the declared items first, then the current items; null when neither has the
        /// uid.
        /// </summary>
        private DocumentItem FindItemByUid(Document doc, string uid)
        {
            DocumentItem item = doc.DeclaredItems.FindByUid(uid);
            if (item != null)
                return item;

            return doc.CurrentItems.FindByUid(uid);
        }

        /// <summary>
        /// Replaces each item with the document's item of the same uid, keeping positions; items
        /// with no match stay. Walking from the end keeps the index valid across the remove and
        /// insert.
        /// </summary>
        private void RelinkOldDocItems(DocumentItemCollection dic, Document doc)
        {
            for (int i = dic.Count - 1; i >= 0; i--)
            {
                DocumentItem oldItem = dic[i];
                DocumentItem newItem = FindItemByUid(doc, oldItem.Uid);
                if (newItem != null)
                {
                    dic.RemoveAt(i);
                    dic.Insert(i, newItem);
                }
            }
        }

        /// <summary>
        /// The incoming text is not read; the method only clears both update-document references
        /// and reports success.
        /// </summary>
        public bool UpdateDebugDocument(string strDocument)
        {
            oldUpdateDocument = null;
            newUpdateDocument = null;
            return true;
        }

        /// <summary>
        /// Deserializes the panel's value and writes it into the session without raising its change
        /// event. Suppression stays on during the write so nothing is echoed, and finally always
        /// turns it off. Returns true even when there is no current session.
        /// </summary>
        public bool SetActionSessionValue(string strKey, string strValue)
        {
            try
            {
                object objValue = DataExchangingForDebugger.LoadObjectFromString(strValue);
                _fSupressSessionChanges = true;
                currentActionSession?.SetWithoutEvent(strKey, objValue);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                _fSupressSessionChanges = false;
            }
        }

        /// <summary>
        /// Creates a document type by reflection and sets its alias and name. It is inserted at
        /// nIndex (appended when nIndex is past the end), and its name goes in at the same index in
        /// every user group's list. Returns false when the type cannot be found or created, or the
        /// insert fails.
        /// </summary>
        public bool DocumentTypeAdd(int nIndex, string strDocumentTypeAlias, string strDocumentTypeName)
        {
            try
            {
                Type typDocumentType = Type.GetType("Alnotor.Warehouse.DocumentType");
                if (typDocumentType == null)
                    return false;

                object objDocumentType = Activator.CreateInstance(typDocumentType);
                if (objDocumentType == null)
                    return false;

                DocumentType docType = (DocumentType)objDocumentType;
                docType.Alias = strDocumentTypeAlias;
                docType.Name = strDocumentTypeName;
                if (!Insert(Environment.Instance.DocumentTypes, nIndex, docType))
                    return false;

                foreach (UserGroup group in Environment.Instance.Groups)
                    Insert(group.DocumentTypeNames, nIndex, docType.Name);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Serializes the environment through the full environment serializer.
        /// </summary>
        public string GetEnvironment()
        {
            return WarehouseModel.FullEnvSerializer.Serialize(typeof(Environment));
        }

        /// <summary>
        /// Creates an action of the named type from this namespace, assigns its id, and inserts it
        /// into the first container named strActivityName: a document type, then an operation, then
        /// a group action whose id equals that name. Example: a name matching no document type or
        /// operation but a group's id adds the action to that group.
        /// </summary>
        public bool ActionAdd(int nIndex, string strActivityName, string strActionId, string strActionType)
        {
            try
            {
                Type typActionType = Type.GetType("Alnotor.Warehouse.Compact." + strActionType);
                if (typActionType == null)
                    return false;

                object objActionType = Activator.CreateInstance(typActionType);
                if (objActionType == null)
                    return false;

                Action action = (Action)objActionType;
                action.Id = strActionId;

                IActivity activity = Environment.Instance.DocumentTypes.FindByName(strActivityName);
                if (activity == null)
                    activity = Environment.Instance.Operations.FindByName(strActivityName);
                if (activity == null)
                    activity = FindActionById(strActivityName) as GroupAction;
                if (activity == null)
                    return false;

                if (!Insert(activity.Actions, nIndex, action))
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a new operation with the given name at nIndex, appended when nIndex is past the
        /// end.
        /// </summary>
        public bool OperationAdd(int nIndex, string strOperationName)
        {
            try
            {
                object objOperationName = Activator.CreateInstance(typeof(Operation));
                if (objOperationName == null)
                    return false;

                Operation oper = (Operation)objOperationName;
                oper.Name = strOperationName;
                if (!Insert(Environment.Instance.Operations, nIndex, oper))
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the named operation and increments the environment version; false when the name
        /// is unknown.
        /// </summary>
        public bool OperationRemove(string strOperationName)
        {
            try
            {
                Operation oper = Environment.Instance.Operations.FindByName(strOperationName);
                if (oper == null)
                    return false;

                Environment.Instance.Operations.Remove(oper);

                Environment.Instance.Version++;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies each non-indexed property that has a public setter from source to target.
        /// Actions, Name and ParentActivity are skipped, so the target keeps its identity, its
        /// actions and its parent link. Properties come from the source's runtime type, so the
        /// target must have the same ones.
        /// </summary>
        private void FillObjectReflection(object target, object source)
        {
            foreach (System.Reflection.PropertyInfo pi in source.GetType().GetProperties())
            {
                System.Reflection.ParameterInfo[] arrParameterInfo = pi.GetIndexParameters();
                if (arrParameterInfo == null || arrParameterInfo.Length == 0)
                {
                    if (pi.Name == "Actions" ||
                        pi.Name == "Name" ||
                        pi.Name == "ParentActivity" ||
                        pi.GetSetMethod() == null)
                    {
                        continue;
                    }

                    object objValue = pi.GetValue(source, null);
                    pi.SetValue(target, objValue, null);
                }
            }

        }

        /// <summary>
        /// Copies a serialized operation onto the existing one with the same name, keeping the
        /// target's actions. False when deserialization gives null or no operation matches.
        /// </summary>
        public bool OperationSet(string strOperation)
        {
            try
            {
                Operation opSource = (Operation)DataExchangingForDebugger.LoadObjectFromString(strOperation);
                if (opSource == null)
                    return false;

                Operation opTarget = Environment.Instance.Operations.FindByName(opSource.Name);
                if (opTarget == null)
                    return false;

                FillObjectReflection(opTarget, opSource);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the type and its name from every group, then reinserts both at nIndex. The index
        /// applies after removal: moving A in [A,B,C] to 2 gives [B,C] and then [B,C,A].
        /// </summary>
        public bool DocumentTypeMove(int nIndex, string strDocumentTypeName)
        {
            try
            {
                DocumentType docType = Environment.Instance.DocumentTypes.FindByName(strDocumentTypeName);
                if (docType == null)
                    return false;

                // removing
                foreach (UserGroup group in Environment.Instance.Groups)
                    group.DocumentTypeNames.Remove(docType.Name);
                Environment.Instance.DocumentTypes.Remove(docType);

                if (!Insert(Environment.Instance.DocumentTypes, nIndex, docType))
                    return false;

                // adding
                foreach (UserGroup group in Environment.Instance.Groups)
                    Insert(group.DocumentTypeNames, nIndex, docType.Name);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Moves an action inside the collection that directly holds it; as in DocumentTypeMove,
        /// the index applies after removal.
        /// </summary>
        public bool ActionMove(int nIndex, string strActionId)
        {
            try
            {
                ActionCollection actions;
                Action action = FindActionById(strActionId, out actions);
                if (action == null)
                    return false;
                if (actions == null)
                    return false;

                actions.Remove(action);
                if (!Insert(actions, nIndex, action))
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the document type and its name from every group; false for a null or empty name
        /// or an unknown type.
        /// </summary>
        public bool DocumentTypeRemove(string strDocumentTypeName)
        {
            try
            {
                if (string.IsNullOrEmpty(strDocumentTypeName))
                    return false;

                DocumentType docType = Environment.Instance.DocumentTypes.FindByName(strDocumentTypeName);
                if (docType == null)
                    return false;

                foreach (UserGroup group in Environment.Instance.Groups)
                    group.DocumentTypeNames.Remove(docType.Name);

                Environment.Instance.DocumentTypes.Remove(docType);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works like OperationSet, matched by document type name. A null deserialization result
        /// throws on the lookup and gives false.
        /// </summary>
        public bool DocumentTypeSet(string strDocumentType)
        {
            try
            {
                DocumentType docTypeSrc = (DocumentType)DataExchangingForDebugger.LoadObjectFromString(strDocumentType);
                DocumentType docTypeTrg = Environment.Instance.DocumentTypes.FindByName(docTypeSrc.Name);
                if (docTypeTrg == null)
                    return false;

                FillObjectReflection(docTypeTrg, docTypeSrc);

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// True only while ActionSet runs; exposed through IsActionSet.
        /// </summary>
        private bool isActionSet = false;
        public bool IsActionSet => isActionSet;

        /// <summary>
        /// Replaces the action whose id matches the deserialized action with the new object, at the
        /// same position in its collection, then increments the environment version. When no action
        /// has that id, the collection lookup returns null and the exception that follows gives
        /// false.
        /// </summary>
        public bool ActionSet(string strAction)
        {
            try
            {
                isActionSet = true;
                Action actionNew = (Action)DataExchangingForDebugger.LoadObjectFromString(strAction);
                if (actionNew == null)
                    return false;

                Action action = FindActionById(actionNew.Id);
                var x = FindActionCollectionById(actionNew.Id);
                var xx = x.IndexOf(action);
                x[xx] = actionNew;

                Environment.Instance.Version++;

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                isActionSet = false;
            }
        }

        /// <summary>
        /// Removes the action from whichever collection directly holds it; false when the id is
        /// unknown.
        /// </summary>
        public bool ActionRemove(string strActionId)
        {
            try
            {
                ActionCollection actions;
                var action = FindActionById(strActionId, out actions);
                if (action == null)
                    return false;
                if (actions == null)
                    return false;

                actions.Remove(action);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds to the existing set, unlike Run, which replaces it, then refreshes the debuggable
        /// server operations. Re-adding an id changes nothing.
        /// </summary>
        public bool BreakpointSet(params string[] arrBreakpoints)
        {
            try
            {
                foreach (string bkp in arrBreakpoints)
                    _dictBreakpoints.TryAdd(bkp, bkp);
                CheckDebugingOperation();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unknown ids are ignored; the debuggable server operations are then recomputed.
        /// </summary>
        public bool BreakpointRemove(params string[] arrBreakpoints)
        {
            try
            {
                foreach (string bkp in arrBreakpoints)
                    _dictBreakpoints.TryRemove(bkp, out _);
                CheckDebugingOperation();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The panel sends these as integers: 0 evaluates an expression; 1 and 2 both process a
        /// template into text.
        /// </summary>
        public enum EvaluateType
        {
            Expression,
            Template,
            TemplateToFormattedString
        }

        /// <summary>
        /// Maps each session key to the full type name of its value, using object's name for nulls;
        /// empty when there is no session.
        /// </summary>
        private FieldValueCollection GetSessionTypes()
        {
            var objReturnValue = new FieldValueCollection();
            if (currentActionSession == null)
                return objReturnValue;
            var colSPair = currentActionSession.GetCurrentSessionObjects();
            string strObjectType = typeof(object).FullName;

            foreach (SessionPair obj in colSPair)
            {
                string strType = obj.Object == null ? strObjectType : obj.Object.GetType().FullName;
                objReturnValue.Add(obj.Key, strType);
            }
            return objReturnValue;
        }

        /// <summary>
        /// Same mapping for the fields of the global variables.
        /// </summary>
        private FieldValueCollection GetGlobalVarsTypes()
        {
            IExpandable expVar = GlobalVars.GetOne();
            var objReturnValue = new FieldValueCollection();
            string strObjectType = typeof(object).FullName;

            foreach (var obj in expVar.Fields)
            {
                string strType = obj.Value == null ? strObjectType : obj.Value.GetType().FullName;
                objReturnValue.Add(obj.FieldName, strType);
            }
            return objReturnValue;
        }

        /// <summary>
        /// Serializes both maps under the keys Session and GlobalVars.
        /// </summary>
        public string GetCurrentSessionTypes()
        {
            var objReturnValue = new FieldValueCollection();

            objReturnValue.Add("Session", GetSessionTypes());
            objReturnValue.Add("GlobalVars", GetGlobalVarsTypes());

            return DataExchangingForDebugger.SaveObjectToString(objReturnValue);
        }

        /// <summary>
        /// Runs the evaluation on the thread pool and waits up to ten seconds. An exception thrown
        /// during evaluation comes back as the result object. A timeout returns null, while the
        /// task keeps running.
        /// </summary>
        private async Task<object> EvaluateAsync(string strExpression, EvaluateType evaluateType)
        {
            Task<object> evaluateTask = Task.Run(() =>
            {
                try
                {
                    return EvaluteExpression(strExpression, evaluateType);
                }
                catch (Exception ex)
                {
                    return ex;
                }
            });

            try
            {
                var completedTask = await Task.WhenAny(evaluateTask, Task.Delay(10000)).ConfigureAwait(false);
                if (completedTask == evaluateTask)
                {
                    return evaluateTask.Result;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                return e;
            }
        }

        /// <summary>
        /// Casts the integer to EvaluateType, blocks on EvaluateAsync and serializes the result.
        /// Null results, timeouts and outer failures return null, while an evaluation exception is
        /// returned serialized.
        /// </summary>
        public string Evaluate(string strExpression, int nEvaluateType)
        {
            try
            {
                _objEvaluateResult = null;
                EvaluateType evaluateType = (EvaluateType)nEvaluateType;
                object[] arr = new object[] { strExpression, evaluateType };
                object objResult = null;
                objResult = EvaluateAsync(strExpression, evaluateType).Result;
                if (objResult == null)
                {
                    return null;
                }
                else
                {
                    return DataExchangingForDebugger.SaveObjectToString(objResult);
                }
            }
            catch
            {
                return null;
            }

        }


        /// <summary>
        /// Trims str and wraps it in parentheses when it starts with "select" and contains "where"
        /// after the first character. Example: " select x where y " becomes "(select x where y)".
        /// The match is case-sensitive, so "SELECT ... WHERE" stays unwrapped.
        /// </summary>
        public static void CheckExpressionQuery(ref string str)
        {
            if (string.IsNullOrEmpty(str))
                return;

            str = str.Trim();
            if (str.StartsWith("select") && str.IndexOf("where") > 0)
                str = "(" + str + ")";
        }

        /// <summary>
        /// Replaces a RowSQLCollection with a RowCollection holding the same rows in the same
        /// order; any other value stays as it is.
        /// </summary>
        public static void CheckRowSQLCollection(ref object obj)
        {
            if (!(obj is RowSQLCollection))
                return;

            RowSQLCollection rscCollection = obj as RowSQLCollection;

            RowCollection rcCollection = new RowCollection();

            foreach (Row item in rscCollection)
            {
                rcCollection.Add(item);
            }

            obj = rcCollection;

        }

        /// <summary>
        /// Returns null when there is no session. Expression mode first applies
        /// CheckExpressionQuery; both template modes return the processed template text.
        /// </summary>
        private object EvaluteExpression(string strExpression, EvaluateType evaluate)
        {
            if (currentActionSession == null)
                return null;
            object objResult = null;
            switch (evaluate)
            {
                case EvaluateType.Expression:
                    CheckExpressionQuery(ref strExpression);
                    objResult = currentActionSession.EvaluateExpression(strExpression);
                    break;
                case EvaluateType.Template:
                    string objResultString = currentActionSession.ProcessTemplate(strExpression);
                    objResult = objResultString.ToString();
                    break;
                case EvaluateType.TemplateToFormattedString:
                    string objResultString2 = currentActionSession.ProcessTemplate(strExpression);
                    objResult = objResultString2.ToString();
                    break;
            }

            return objResult;
        }

        /// <summary>
        /// Thread-start form: unpacks the expression and mode from an object array, stores the
        /// result or the exception in _objEvaluateResult, and always signals _eventEvaluate.
        /// </summary>
        private void EvaluateThread(object objParam)
        {
            try
            {
                object[] arr = (object[])objParam;
                string strExpression = (string)arr[0];
                EvaluateType evaluateType = (EvaluateType)arr[1];
                _objEvaluateResult = EvaluteExpression(strExpression, evaluateType);
            }
            catch (Exception ex)
            {
                _objEvaluateResult = ex;
            }
            finally
            {
                _eventEvaluate.Set();
            }
        }

        private object _objEvaluateResult = null;

        /// <summary>
        /// Inserts into any IList at nIndex and appends when nIndex is past the end; false for a
        /// null or non-list target. Example: with count 3 and index 5 the value lands at position
        /// 3. A negative index is passed to Insert as it is.
        /// </summary>
        private bool Insert(object objObject, int nIndex, object objValue)
        {
            if (objObject == null)
                return false;

            if (!(objObject is IList))
                return false;

            IList lstObject = (IList)objObject;

            if (nIndex > lstObject.Count)
                lstObject.Add(objValue);
            else
                lstObject.Insert(nIndex, objValue);

            return true;
        }

        #endregion

        /// <summary>
        /// Serializes the document and sends it to the panel through the open client.
        /// </summary>
        public void OnDocumentChanged(Document document)
        {
            string objResultString = DataExchangingForDebugger.SaveObjectToString(document);
            var client = ClientOpen();
            client.DocumentChanged(objResultString);
        }

        /// <summary>
        /// Reads the whole file as UTF-8 without byte-order-mark detection; logs and returns null
        /// on failure.
        /// </summary>
        private static string ReadFile(string strPath)
        {
            try
            {
                using (var sr = new System.IO.StreamReader(strPath, System.Text.Encoding.UTF8, false))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                Log.Write("ReadFile " + strPath, ex);
                return null;
            }
        }

        /// <summary>
        /// Overwrites the file with UTF-8 text only for non-empty content; null or empty content
        /// leaves the file untouched and returns false.
        /// </summary>
        private static bool WriteFile(string path, string content)
        {
            if (content != null && content != "")
            {
                using (var fs = new System.IO.StreamWriter(path, false, System.Text.Encoding.UTF8))
                {
                    fs.Write(content);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Closes the RPC client when one exists.
        /// </summary>
        public void Dispose()
        {
            _client?.Close();
        }
    }
}
