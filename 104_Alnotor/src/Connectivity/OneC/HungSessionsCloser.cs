/*
 * Closes 1C server sessions and connections that belong to a given user by calling the 1C COM
 * administration objects through late-bound reflection. HungSessionsCloser holds static helpers
 * that invoke members by name, release COM objects and parse connection strings, plus a one-shot
 * HungSessions pass that terminates the user's matching sessions. HungSessionsCloserForTime reuses
 * those helpers on a background thread that wakes every minute. Each pass closes admin-console
 * sessions idle past a timeout and trims the user's oldest stale sessions down to a kept count.
 * Both walk the same chain (connector, agent, clusters, working processes, infobase, then sessions
 * and connections) and release the COM objects they obtain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC
{
    public class HungSessionsCloser
    {
        /// <summary>
        /// Runs a late-bound call either directly or under a time limit. The return value tells the
        /// caller whether Result holds a real answer; CloseConnections treats false as a timeout.
        /// </summary>
        public static bool CallMethodForTimeOut(Func<object, string, object[], object> funcInvokeMethod, object Target, string methodName, object[] args, int timeOut, out object Result)
        {
            Result = null;
            // A zero or negative timeOut means no limit: the call runs on this thread, any
            // exception propagates, and the method reports success.
            if (timeOut <= 0)
            {
                Result = funcInvokeMethod(Target, methodName, args);
                return true;
            }
            return InvokerMethodForTimeOut.CallMethodForTimeOutWithTarget(funcInvokeMethod,Target, methodName,args,timeOut, out Result);
        }
        /// <summary>
        /// Releases the runtime callable wrapper of a COM object. ReleaseComObject lowers the
        /// wrapper's reference count by one, and FinalReleaseComObject then forces it to zero.
        /// Errors from either step are logged and swallowed, so cleanup never throws. Null is
        /// ignored.
        /// </summary>
        public static void DisposeComObject(ref object obj)
        {
            if (obj != null)
            {
                try
                {
                    Marshal.ReleaseComObject(obj);
                    try
                    {
                        Marshal.FinalReleaseComObject(obj);
                    }
                    catch (Exception ex)
                    {
                        Log.Write("DisposeComObject: error FinalRelease", ex);
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("DisposeComObject: error ReleaseCammObject", ex);
                }
            }
        }
        /// <summary>
        /// By-value overload with the same release sequence. It is used for items taken from COM
        /// arrays, such as clusters, processes and sessions.
        /// </summary>
        public static void DisposeComObject(object obj)
        {
            if (obj != null)
            {
                try
                {
                    Marshal.ReleaseComObject(obj);
                    try
                    {
                        Marshal.FinalReleaseComObject(obj);
                    }
                    catch (Exception ex)
                    {
                        Log.Write("DisposeComObject: error FinalRelease", ex);
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("DisposeComObject: error ReleaseCammObject", ex);
                }
            }
        }
        /// <summary>
        /// Invokes a method by name on obj, with the member looked up on the supplied type rather
        /// than on obj's runtime type. IgnoreCase lets the name's casing differ from the target's
        /// declaration.
        /// </summary>
        public static object CallMethod(System.Type comType, object obj, string MethodName, params object[] args)
        {
            var retVal = comType.InvokeMember(
                MethodName,
                BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.FlattenHierarchy,
                null,
                obj,
                args
            );

            return retVal;
        }
        /// <summary>
        /// Calls a method by name on the object's runtime type. For COM objects the runtime type is
        /// the generic COM wrapper, so InvokeMember dispatches through IDispatch. This is how every
        /// call in this file reaches the 1C agent, cluster and process objects.
        /// </summary>
        public static object CallMethod(object obj, string MethodName, params object[] args)
        {
            
            var retVal = obj.GetType().InvokeMember(
                MethodName,
                BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.FlattenHierarchy,
                null,
                obj,
                args
            );

            return retVal;
        }

        /// <summary>
        /// Reads a member by name. Because both GetProperty and GetField are set, the name may
        /// match either a property or a field, in any casing. The result is returned as object, so
        /// callers cast it to the expected type (string, int, DateTime).
        /// </summary>
        public static object GetProperty(object obj, string PropertyName)
        {
            var retVal = obj.GetType().InvokeMember(
                PropertyName,
                BindingFlags.Public |
                BindingFlags.IgnoreCase |
                BindingFlags.GetProperty |
                BindingFlags.GetField |
                BindingFlags.Instance |
                BindingFlags.FlattenHierarchy,
                null,
                obj,
                null
            );

            return retVal;
        }

        /// <summary>
        /// Writes a property or field by name, wrapping the single value in the argument array that
        /// InvokeMember expects for setters.
        /// </summary>
        public static void SetProperty(object obj, string PropertyName, object value)
        {
            obj.GetType().InvokeMember(PropertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.SetProperty | BindingFlags.SetField | BindingFlags.FlattenHierarchy, null, obj, new object[] { value });
        }

        /// <summary>
        /// Extracts server, port and infobase from a 1C connection string. Example: for
        /// Srvr="host:1541";Ref="db"; it returns "host", BaseName "db" and port 1541. Without
        /// "Srvr" it returns an empty string with BaseName null and port 0.
        /// </summary>
        public static string FindServerName(string stringConnection, out string BaseName, out int port)
        {
            BaseName = null;
            port = 0;
            var index = stringConnection.IndexOf("Srvr", StringComparison.CurrentCultureIgnoreCase);
            if (index > -1)
            {
                
                // The offset of 6 skips the four letters of "Srvr" and the two characters that
                // follow them, such as =" in the example, so the value starts at the server name.
                // The value ends at the next double quote.
                var str = stringConnection.Substring(index + 6);
                var ServerName = str.Substring(0, str.IndexOf("\""));
                index = stringConnection.IndexOf("Ref=", StringComparison.CurrentCultureIgnoreCase);
                // The offset of 5 skips "Ref=" plus the opening quote, in the same way as the
                // server value.
                str = stringConnection.Substring(index + 5);
                BaseName = str.Substring(0, str.IndexOf("\""));
                // A colon splits an explicit port off the server name. Without one, port stays 0.
                index = ServerName.IndexOf(":");
                if (index >= 0)
                {
                    port = int.Parse(ServerName.Substring(index + 1));
                    ServerName = ServerName.Substring(0, index);
                }
                return ServerName;
            }
            return "";
        }
        /// <summary>
        /// Asks the agent for the cluster's infobases and returns the first one whose Name equals
        /// BaseName, compared case-sensitively. It returns null when none match.
        /// </summary>
        public static object FindBase(object agent, object claster, string BaseName)
        {
            var bases = CallMethod(agent, "GetInfoBases", claster) as object[];
            foreach (var bas in bases)
            {
                if (BaseName.Equals(GetProperty(bas, "Name")))
                {
                    return bas;
                }
            }
            return null;
        }

        /// <summary>
        /// Terminates, through the agent, every session of the infobase opened by the given user
        /// (compared case-insensitively) whose lower-cased AppID is "comconnection" or "1cv8".
        /// Sessions from any other application are left alone.
        /// </summary>
        public static void CloseSession(object agent, object cluster, object bas, string UserName)
        {
            var sessions = CallMethod(agent, "GetInfoBaseSessions", cluster, bas) as object[];
            foreach (object session in sessions)
            {
                var AppId = ((string)GetProperty(session, "AppID")).ToLower();
                if (AppId == "comconnection" || AppId == "1cv8")
                {
                    var UserNameReal = (string)GetProperty(session, "UserName");
                    if (UserNameReal.Equals(UserName,StringComparison.CurrentCultureIgnoreCase))
                    {
                        CallMethod(agent, "TerminateSession", cluster, session);
                    }
                }

            }
        }
        /// <summary>
        /// Closes, through a working process, the connections of the given user for the same two
        /// application IDs. The connection list is requested for an infobase descriptor that
        /// carries only the base's name.
        /// </summary>
        public static void CloseConnections(object WorkingProcess, object agent, object cluster, object bas, string UserName, int port)
        {
            // The working process needs its own infobase descriptor, so one is created on it and
            // given the name read from the agent-side base object.
            var workBase = CallMethod(WorkingProcess, "CreateInfoBaseInfo");
            SetProperty(workBase, "Name", GetProperty(bas, "Name"));
            object Result;
            // The connection listing is the only call here run under a time limit. If the limit of
            // 3000 passes, the timeout and port are logged and this process is skipped.
            if (!CallMethodForTimeOut(CallMethod, WorkingProcess, "GetInfoBaseConnections", new[] { workBase },3000, out Result))
            {
                string msg = "Тайм-аут в методе GetInfoBaseConnections порт:" + port.ToString();
                Log.Write(msg);
                return;
            }
            var connectoins = Result as object[];
            foreach (object connectoin in connectoins)
            {
                var AppId = ((string)GetProperty(connectoin, "AppID")).ToLower();
                if (AppId == "comconnection" || AppId == "1cv8")
                {
                    string UserNameReal = (string)GetProperty(connectoin, "userName");
                    if (UserNameReal.Equals(UserName,StringComparison.CurrentCultureIgnoreCase))
                    {
                        CallMethod(WorkingProcess, "Disconnect", connectoin);
                    }
                }
            }
        }
        /// <summary>
        /// One-shot pass that connects to the server agent and visits each cluster and each working
        /// process in it. For each process it terminates the user's sessions and connections on the
        /// named infobase. All errors are logged rather than thrown, and a forced garbage
        /// collection always runs at the end.
        /// </summary>
        public static void HungSessions(string OneCVerStr,string ServerName,string BaseName, string AdminName, string Password, string UserName, string UserPassword)
        {
            try
            {
                var port = 0;
                if (string.IsNullOrEmpty(ServerName)) return;
                var ObjName = OneCVerStr + ".COMConnector";
                // The ProgID is the given version prefix plus ".COMConnector". An unregistered
                // ProgID yields null, which is logged and ends the pass.
                var type = Type.GetTypeFromProgID(ObjName);
                if (type == null)
                {
                    var msg = "Ошибка в методе  HungSessions. Не найден тип " + ObjName;
                    Log.Write(msg);
                    return;
                }
                // Called with the resolved type before the connector instance is created.
                OneC_8_Connector.CheckAndCreateDllSurrogate(type);
                var COM = Activator.CreateInstance(type);
                var index = ServerName.IndexOf(":");
                if (index >= 0)
                {
                    port = int.Parse(ServerName.Substring(index + 1));
                    ServerName = ServerName.Substring(0, index);
                }
                var s = ServerName;
                // The agent is reached one port below the given one. For example, "srv:1541"
                // connects the agent at "srv:1540". With no port, the bare server name is used.
                if (port > 0) s = s + ":" + (port - 1).ToString();
                var agent = CallMethod(COM,"ConnectAgent",s);
                var clusters = CallMethod(agent, "GetClusters") as object[];
                foreach (object cluster in clusters)
                {
                    // Administrator credentials are applied per cluster before its working
                    // processes are listed.
                    CallMethod(agent, "Authenticate", cluster, AdminName, Password);
                    var procs = CallMethod(agent, "GetWorkingProcesses", cluster) as object[];
                    foreach (object proc in procs)
                    {
                        // Each working process is opened on its own MainPort, and the user's
                        // credentials are added to it.
                        int _port = (int)GetProperty(proc, "MainPort");
                        var WorkingProcess = CallMethod(COM,"ConnectWorkingProcess", ServerName + ":" + _port.ToString());
                        CallMethod(WorkingProcess, "AddAuthentication", UserName, UserPassword);
                        var bas = FindBase(agent, cluster, BaseName);
                        // If the infobase is not found in this cluster, the loop over the
                        // remaining processes of the cluster ends, but other clusters are still
                        // visited.
                        if (bas == null) break;
                        CloseSession(agent,cluster,bas,UserName);
                        CloseConnections(WorkingProcess, agent, cluster, bas, UserName,_port);
                        DisposeComObject(ref WorkingProcess);
                        DisposeComObject(proc);
                    }
                    DisposeComObject(cluster);
                }
                DisposeComObject(ref agent);
                DisposeComObject(ref COM);
                
            }
            catch (Exception ex)
            {
                Log.Write("HungSessions", ex);
            }
            finally
            {
                // Collecting and then waiting for finalizers gives the released COM wrappers a
                // chance to be finalized before the method returns.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }

    /// <summary>
    /// Periodic version of the closer. It holds connection settings, a timeout in minutes and the
    /// number of the user's sessions to keep, and writes a report of what it closed to a log file
    /// after each pass.
    /// </summary>
    public class HungSessionsCloserForTime
    {
        /// <summary>
        /// Pairs a COM session or connection object with its last-activity time, so that entries
        /// can be sorted by age.
        /// </summary>
        public class Item
        {
            public DateTime dateTime;
            public object Obj;
            public Item(DateTime dateTime, object Obj)
            {
                this.dateTime = dateTime;
                this.Obj = Obj;
            }
        }
        /// <summary>
        /// The port parsed off ServerName in the constructor. It stays 0 when the name has no
        /// colon.
        /// </summary>
        private int port;
        private string ServerName;
        string BaseName;
        string OneCVerStr;
        string AdminName;
        string Password;
        string UserName;
        string UserPassword;
        /// <summary>
        /// Idle limit in minutes; the checks compare elapsed seconds against TimeOut*60.
        /// </summary>
        int TimeOut;
        /// <summary>
        /// How many of the user's most recently active sessions or connections are always left
        /// open.
        /// </summary>
        int PersistConnectionCount;
        /// <summary>
        /// Report text built up during one Run. It is replaced at the start of each Run and written
        /// to the log when not empty.
        /// </summary>
        StringBuilder sb=new StringBuilder();
        /// <summary>
        /// Signalled by Close to stop the background loop, which otherwise waits on it for a minute
        /// between passes.
        /// </summary>
        AutoResetEvent waitHandler = new AutoResetEvent(false);

        public HungSessionsCloserForTime(string OneCVerStr, string ServerName, string BaseName, string AdminName, string Password, string UserName, string UserPassword, int TimeOut,int persistConnectionCount)
        {
            this.TimeOut = TimeOut;
            this.OneCVerStr = OneCVerStr;
            this.BaseName = BaseName;
            this.AdminName = AdminName;
            this.Password = Password;
            this.UserName = UserName;
            this.UserPassword = UserPassword;
            var index = ServerName.IndexOf(":");
            if (index >= 0)
            {
                port = int.Parse(ServerName.Substring(index + 1));
                ServerName = ServerName.Substring(0, index);
            }
            this.ServerName = ServerName;
            PersistConnectionCount = persistConnectionCount;
        }
        /// <summary>
        /// Drops array references to COM objects so that their wrappers become unreachable before
        /// the forced collection.
        /// </summary>
        private void ClearObjectArray(object[] objs)
        {
            for (int i=0;i < objs.Length;i++)
            {
                objs[i] = null;
            }
        }
        private void ClearObjectArray(List<object> objs)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                objs[i]=null;
            }
        }
        /// <summary>
        /// Closes two kinds of session. Admin-console ("comconsole") sessions from any user are
        /// terminated once idle past TimeOut. Sessions with AppID "comconnection" are collected
        /// when they belong to the configured user (the field this.UserName), and then the oldest
        /// stale ones are trimmed.
        /// </summary>
        private void CloseSession(object agent, object cluster, object bas, string UserName)
        {
            var sessions = HungSessionsCloser.CallMethod(agent, "GetInfoBaseSessions", cluster, bas) as object[];
            var result = new List<Item>();
            foreach (object session in sessions)
            {
                var AppId = ((string)HungSessionsCloser.GetProperty(session, "AppID")).ToLower();
                if (AppId == "comconnection" || AppId == "comconsole")
                {
                    var UserNameReal = (string)HungSessionsCloser.GetProperty(session, "UserName");
                    var UserNameRealLower = UserNameReal.ToLower();
                    DateTime LastActiveAt = (DateTime)HungSessionsCloser.GetProperty(session,"LastActiveAt");
                    if (AppId == "comconsole")
                    {
                        // Idle time is measured from LastActiveAt to the local clock. For example,
                        // with TimeOut 10, a console session idle for 601 seconds is terminated.
                        TimeSpan elapsed = DateTime.Now - LastActiveAt;
                        if (elapsed.TotalSeconds > TimeOut*60)
                        {
                            string Host = (string)HungSessionsCloser.GetProperty(session, "Host");
                            sb.AppendFormat("Сеанс com-администратор {0} от {1} c {2} ",UserNameReal,LastActiveAt,Host);
                            sb.AppendLine();
                            HungSessionsCloser.CallMethod(agent, "TerminateSession", cluster, session);
                            HungSessionsCloser.DisposeComObject(session);
                        }
                    }
                    else
                    if (this.UserName.Equals(UserNameRealLower, StringComparison.CurrentCultureIgnoreCase))
                    {
                        result.Add(new Item(LastActiveAt,session));
                    }
                }

            }
            ClearObjectArray(sessions);
            // Sorting newest first puts the oldest entries at the end of the list, where the
            // trimming loop starts.
            result = result.OrderByDescending(l => l.dateTime).ToList();
            // The loop walks from the oldest entry toward the newest and stops once the count
            // reaches PersistConnectionCount. Because it stops before index 0, the newest entry is
            // always kept. Example: keep 2, TimeOut 10, idle times 1, 5, 20 and 30 minutes. The 30
            // and 20 minute sessions are closed, and the loop then ends with 2 entries left.
            for (int i=result.Count-1;(result.Count>PersistConnectionCount) && i > 0;i--)
            {
                var item = result[i];
                TimeSpan elapsed = DateTime.Now - item.dateTime;
                // Entries are in age order, so the first entry still within TimeOut means all
                // newer ones are too, and trimming ends.
                if (elapsed.TotalSeconds < TimeOut * 60) break;
                var session = item.Obj;
                string UserNameReal = (string)HungSessionsCloser.GetProperty(session, "UserName");
                DateTime LastActiveAt = (DateTime)HungSessionsCloser.GetProperty(session, "LastActiveAt");
                string Host = (string)HungSessionsCloser.GetProperty(session, "Host");
                sb.AppendFormat("Сеанс {0} от {1} c {2}", UserNameReal, LastActiveAt, Host);
                sb.AppendLine();
                HungSessionsCloser.CallMethod(agent, "TerminateSession", cluster, session);
                HungSessionsCloser.DisposeComObject(session);
                item.Obj = null;
                // Removing at i while counting down leaves the indices of the entries still to
                // visit unchanged.
                result.RemoveAt(i);
            }
            // Surviving entries drop their COM references, so only the released ones were
            // explicitly freed.
            result.ForEach(cc=>cc.Obj=null);
        }
        /// <summary>
        /// Same scheme as CloseSession, applied to working-process connections. The connection's
        /// "dbProcTookAt" time serves as its age, and "Disconnect" on the working process closes
        /// it.
        /// </summary>
        private void CloseConnections(object WorkingProcess, object agent, object cluster, object bas, string UserName, int port)
        {
            var workBase = HungSessionsCloser.CallMethod(WorkingProcess, "CreateInfoBaseInfo");
            HungSessionsCloser.SetProperty(workBase, "Name", HungSessionsCloser.GetProperty(bas, "Name"));
            object Result;
            // As in the static version, the listing runs under the limit of 3000. A timeout is
            // noted in the report and skips this process.
            if (!HungSessionsCloser.CallMethodForTimeOut(HungSessionsCloser.CallMethod, WorkingProcess, "GetInfoBaseConnections", new[] { workBase }, 3000, out Result))
            {
                string msg = "Тайм-аут в методе GetInfoBaseConnections порт:" + port.ToString();
                sb.AppendLine(msg);
                return;
            }
            var connectoins = Result as object[];
            var result = new List<Item>();
            foreach (var connectoin in connectoins)
            {
                var AppId = ((string)HungSessionsCloser.GetProperty(connectoin, "AppID")).ToLower();
                if (AppId == "comconnection" || AppId == "comconsole")
                {
                    string UserNameReal = (string)HungSessionsCloser.GetProperty(connectoin, "userName");
                    DateTime connectedAT = (DateTime)HungSessionsCloser.GetProperty(connectoin,"dbProcTookAt");
                    if (AppId == "comconsole")
                    {
                        TimeSpan elapsed = DateTime.Now - connectedAT;
                        if (elapsed.TotalSeconds > TimeOut*60)
                        {
                            string ComputerName = (string)HungSessionsCloser.GetProperty(connectoin, "HostName");
                            sb.AppendFormat("Соединение com-администратор {0} от {1} с {2}",UserNameReal,connectedAT,ComputerName);
                            sb.AppendLine();
                            HungSessionsCloser.CallMethod(WorkingProcess, "Disconnect", connectoin);
                            HungSessionsCloser.DisposeComObject(connectoin);
                        }
                    }
                    else
                    {
                        var UserNamereal = UserNameReal.ToLower();
                        if (this.UserName.Equals(UserNamereal, StringComparison.CurrentCultureIgnoreCase))
                        {
                            result.Add(new Item(connectedAT, connectoin));
                        }
                    }
                }
            }
            ClearObjectArray(connectoins);
            result = result.OrderByDescending(l => l.dateTime).ToList();
            // Trims the user's connections from the oldest end, keeping PersistConnectionCount and
            // never index 0. It stops at the first connection still within TimeOut.
            for (int i = result.Count-1; (result.Count>PersistConnectionCount) && i > 0; i--)
            {
                var item = result[i];
                TimeSpan elapsed = DateTime.Now - item.dateTime;
                if (elapsed.TotalSeconds < TimeOut * 60) break;
                var connectoin = item.Obj;
                DateTime connectedAT = (DateTime)HungSessionsCloser.GetProperty(connectoin, "dbProcTookAt");
                string UserNameReal = (string)HungSessionsCloser.GetProperty(connectoin, "userName");
                string ComputerName = (string)HungSessionsCloser.GetProperty(connectoin, "HostName");
                sb.AppendFormat("Соединение {0} от {1} c {2}", UserNameReal, connectedAT, ComputerName);
                sb.AppendLine();
                HungSessionsCloser.CallMethod(WorkingProcess, "Disconnect", connectoin);
                HungSessionsCloser.DisposeComObject(connectoin);
                item.Obj = null;
                result.RemoveAt(i);
            }
            result.ForEach(cc => cc.Obj = null);
        }
        /// <summary>
        /// Performs one full pass over the agent, its clusters and their working processes.
        /// isRunning is set for the duration so that Close can tell whether a pass is in progress.
        /// Any exception is appended to the report, which is then logged instead of thrown.
        /// </summary>
        public void Run()
        {
            isRunning = true;
            try
            {
                sb = new StringBuilder();
                if (string.IsNullOrEmpty(ServerName)) return;
                var ObjName = OneCVerStr + ".COMConnector";
                var type = Type.GetTypeFromProgID(ObjName);
                var COM = Activator.CreateInstance(type);
                var s = ServerName;
                // As in HungSessions, the agent is reached at the given port minus one.
                if (port > 0) s = s + ":" + (port - 1).ToString();
                var agent = HungSessionsCloser.CallMethod(COM, "ConnectAgent", s);
                var clusters = HungSessionsCloser.CallMethod(agent, "GetClusters") as object[];
                foreach (object cluster in clusters)
                {
                    HungSessionsCloser.CallMethod(agent, "Authenticate", cluster, AdminName, Password);
                    var procs = HungSessionsCloser.CallMethod(agent, "GetWorkingProcesses", cluster) as object[];
                    foreach (object proc in procs)
                    {
                        int _port = (int)HungSessionsCloser.GetProperty(proc, "MainPort");
                        var Running = (int)HungSessionsCloser.GetProperty(proc, "Running");
                        // A process whose Running property is 0 is reported with its port and PID,
                        // but it is still connected to and processed below. A failure to read the
                        // PID is recorded in the report instead.
                        if (Running == 0)
                        {
                            try
                            {
                                string PID = (string)HungSessionsCloser.GetProperty(proc, "PID");
                                sb.AppendLine(string.Format("Progress c портом {0} и PID {1} не доступен", _port, PID));
                            }
                            catch (Exception ex)
                            {
                                sb.AppendLine(ex.ToString());
                            }
                        }
                        var WorkingProcess = HungSessionsCloser.CallMethod(COM, "ConnectWorkingProcess", ServerName + ":" + _port.ToString());
                        HungSessionsCloser.CallMethod(WorkingProcess, "AddAuthentication", UserName, UserPassword);
                        var bas = HungSessionsCloser.FindBase(agent, cluster, BaseName);
                        // A missing infobase ends the loop over this cluster's processes. The
                        // other clusters are still processed.
                        if (bas == null) break;
                        CloseSession(agent, cluster, bas, UserName);
                        CloseConnections(WorkingProcess, agent, cluster, bas, UserName, _port);
                        HungSessionsCloser.DisposeComObject(ref WorkingProcess);
                        HungSessionsCloser.DisposeComObject(proc);
                    }
                    ClearObjectArray(procs);
                    procs = null;
                    HungSessionsCloser.DisposeComObject(cluster);
                }
                ClearObjectArray(clusters);
                clusters = null;
                HungSessionsCloser.DisposeComObject(ref agent);
                HungSessionsCloser.DisposeComObject(ref COM);
                // The log entry is written only when something was closed or reported during this
                // pass.
                if (sb.Length > 0)
                {
                    var msg = "Сброс сессий " + sb.ToString();
                    Log.Write(msg, Log.LogType.CreateFile);
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                sb.AppendLine(ex.ToString());
                var msg = "Ошибка сброса сессий " + sb.ToString();
                Log.Write(msg, Log.LogType.CreateFile);
            }
            isRunning = false;
        }
        Thread thread = null;
        /// <summary>
        /// Loop body of the background thread. It waits up to one minute for the stop signal,
        /// returns when the signal is set, and otherwise runs a pass, so the first pass starts a
        /// minute after RunThread. An exception escaping Run is logged and ends the loop.
        /// </summary>
        private void RunFromThread()
        {
            try
            {
                while (true)
                {
                    bool ok = waitHandler.WaitOne(TimeSpan.FromMinutes(1));
                    if (ok) return;
                    Run();
                }
            }
            catch (ThreadAbortException)
            {
                // Cancels the abort raised by Close so that the thread ends normally instead of
                // rethrowing the abort.
                Thread.ResetAbort();
            }
            catch (Exception exc)
            {
                Log.Write("Сброс зависших соединений", exc);
            }
        }

        /// <summary>
        /// Starts the background loop on a new named thread. Close stops it.
        /// </summary>
        public void RunThread()
        {
            thread = new Thread(new ThreadStart(RunFromThread));
            thread.Name = "Поток Сброса соединений";
            thread.Start();
        }
        bool isRunning;
        /// <summary>
        /// Signals the loop to stop. If a pass is in progress, it gives the thread 500 ms to finish
        /// and then aborts it if it is still running. When no pass is running, the isRunning check
        /// comes first, so thread is not read.
        /// </summary>
        public void Close()
        {
            waitHandler.Set();
            if (isRunning && thread.ThreadState == ThreadState.Running)
            {
                Thread.Sleep(500);
                if (thread.ThreadState == ThreadState.Running)
                {
                    thread.Abort();
                }
            }
        }
    }
}
