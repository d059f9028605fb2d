/*
 * Keeps one process-wide Compact.Debugger instance behind static members. StartDebugger creates it
 * under a lock, but only when none exists and Compact.Debugger.Enabled is true; StopDebugger
 * disposes and clears it under the same lock. IsDebug, CheckDebugServerOperation and
 * EndDebugServerOperation act on the instance only while it exists and reports Connected. The last
 * two swallow any exception, so debugger failures never reach the caller.
 */
using System;
using Alnotor.Execution;

namespace Alnotor.Warehouse.Debugging
{
    public static class MainForDebugger
    {
        /// <summary>
        /// Null until StartDebugger succeeds, and null again after StopDebugger or after a failed
        /// start.
        /// </summary>
        static Compact.Debugger debuger = null;
        /// <summary>
        /// Serialises creation and disposal, so two concurrent StartDebugger calls cannot each
        /// build a debugger on the same port.
        /// </summary>
        static object lockDebuger = new object();
        static DebuggerParams debuggerParams = null;

        public static Compact.Debugger Debugger
        {
            get
            {
                return debuger;
            }
        }

        public static bool IsDebug
        {
            get
            {
                // Both checks are needed, because an existing debugger may not yet have a
                // connected client.
                return debuger != null && debuger.Connected;
            }
        }

        public static bool OpenClient()
        {
            return debuger != null && debuger.IsClientOpened();
        }

        public static DebuggerParams DebuggerParameters
        {
            get
            {
                return debuggerParams;
            }
        }

        public static void StartDebugger(int portNumber, Func<string, string> getDocumentByIdDelegate)
        {
            try
            {
                lock (lockDebuger)
                {
                    // A second call while a debugger exists does nothing, so the port and delegate
                    // of the first call stay in effect.
                    if (debuger == null && Compact.Debugger.Enabled)
                    {
                        debuger = new Compact.Debugger(portNumber);
                        debuger.getDocumentByIdDelegate = getDocumentByIdDelegate;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
                // Resets the field so that a half-built debugger is not treated as running and a
                // later StartDebugger can try again.
                debuger = null;
            }
        }



        public static void StopDebugger()
        {
            try
            {
                lock (lockDebuger)
                {
                    if (debuger != null)
                    {
                        debuger.Dispose();
                        // Cleared after Dispose so that IsDebug turns false and a new
                        // StartDebugger can create a fresh instance.
                        debuger = null;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        public static bool CheckDebugServerOperation(string operationName, SimpleApplication currentApp)
        {
            try
            {
                // Returns false both when not debugging and when the debugger throws, so callers
                // see the same "no debug operation" answer in either case.
                if (IsDebug)
                    return debuger.CheckDebugServerOperation(operationName, currentApp);
            }
            catch
            {
            }
            return false;
        }

        public static void EndDebugServerOperation()
        {
            try
            {
                if (IsDebug)
                    debuger.EndDebugServerOperation(false);
            }
            catch
            {
            }
        }

        public static bool CanDebug()
        {
            return true;
        }

        public class DebuggerParams
        {
            private string debugServiceUrl;
            private string terminalIp;
            private bool connectionTest;
            private bool invokeClient = true;

            public DebuggerParams(string debugServiceUrl, string invokeServiceUrl, string terminalIp, bool invokeClient, bool connectionTest)
            {
                this.debugServiceUrl = debugServiceUrl;
                this.terminalIp = terminalIp;
                this.invokeClient = invokeClient;
                this.connectionTest = connectionTest;
            }

            public string DebugServiceUrl
            {
                get { return debugServiceUrl; }
            }

            public string TerminalIp
            {
                get { return terminalIp; }
            }

            public bool InvokeClient
            {
                get { return invokeClient; }
            }

            public bool ConnectionTest
            {
                get { return connectionTest; }
            }
        }
    }
}
