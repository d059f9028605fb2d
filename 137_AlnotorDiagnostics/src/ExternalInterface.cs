using System;

using Alnotor.Diagnostics.Script;

namespace Alnotor.Diagnostics
{
    /// <summary>
    /// Entry points for the host app; profiling calls swallow every exception so diagnostics
    /// failures never reach the caller.
    /// </summary>
    public static class ExternalInterface
    {
        /// <summary>
        /// Runs the test-script handlers for the action.
        /// </summary>
        public static void OnActionEndWait(string id, string name, string className)
        {
            try
            {
                TestScript.Instance.OnActionBegin(id, name);
            }
            catch(Exception)
            {
            }
        }


        public static void OnActionBegin(string id, string name, string className)
        {
            try
            {
                ActionPerformanceProfiler.Begin(id, name, className);
            }
            catch (Exception)
            {

            }
        }

        public static void OnActionBegin(string id, bool isGroupAction)
        {
            try
            {
                ActionPerformanceProfiler.Begin(id, isGroupAction);
            }
            catch (Exception)
            {

            }
        }

        public static void OnActionEnd(string id)
        {
            try
            {
                ActionPerformanceProfiler.End(id);
            }
            catch (Exception)
            {

            }
        }

        public static void OnActionEnd(string id, ActionPerformanceInfo parentActionPerformanceInfo)
        {
            try
            {
                ActionPerformanceProfiler.End(id, parentActionPerformanceInfo);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Must be set by the host before scanning, script memory printing or building file paths;
        /// those paths use it.
        /// </summary>
        static ICoreUtils _coreUtils;
        public static ICoreUtils CoreUtils
        {
            get { return _coreUtils; }
            set { _coreUtils = value; }
        }

        public static ActionPerformanceInfo GetActionPerformanceInfo(string actionId)
        {
            return ActionPerformanceProfiler.GetActionPerformanceInfo(actionId);
        }

        public static void BeginDiagnostics()
        {
            ActionPerformanceProfiler.BeginDiagnostics();
        }

        public static string EndDiagnostics()
        {
            return ActionPerformanceProfiler.EndDiagnostics();
        }

        public static void WriteToLog()
        {
            ActionPerformanceProfiler.WriteToLog();
        }

        public static void SetNewLog()
        {
            ActionPerformanceProfiler.SetNewLog();
        }

        public static object GetObjectForLockFile()
        {
            return ActionPerformanceProfiler.GetObjectForLockFile();
        }
    }
}
