/*
 * Serves debugger requests by forwarding each one to MainForDebugger.Debugger;
 * SocketRPC.CreateHost wraps an instance in DebuggerServiceInvoker as the target of a TCP host.
 * Most members first check MainForDebugger.IsDebug, and because && short-circuits, Debugger is not
 * touched when that check is false; the call then answers false, an empty string or null. Connect
 * and the performance and debug-document members forward without the check. GetDocument,
 * SetEnvironment and GetScope answer fixed values.
 */
using System;
using Alnotor.Warehouse.Debugging;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Compact
{
    public class DebuggerService : IDebuggerService
    {
        /// <summary>
        /// Same test as the direct IsDebug reads in ActionAdd, ActionRemove and Disconnect. It is
        /// read on every call, so a change of debug mode applies to the next request.
        /// </summary>
        private bool canDebug(){
            bool canDebug = MainForDebugger.IsDebug;
            return canDebug;            
        }

        public bool ActionAdd(Int32 nIndex, String strActivityName, String strActionId, String strActionType)
        {
            // Answers false both when not debugging and when Debugger.ActionAdd reports false, so
            // callers cannot tell the two apart.
            return MainForDebugger.IsDebug && MainForDebugger.Debugger.ActionAdd(nIndex, strActivityName, strActionId, strActionType);
        }
  
        public bool ActionMove(Int32 nIndex, String strActionId)
        {
            return canDebug() && MainForDebugger.Debugger.ActionMove(nIndex, strActionId);
        }
  
        public bool ActionRemove(String strActionId)
        {
            return MainForDebugger.IsDebug && MainForDebugger.Debugger.ActionRemove(strActionId);
        }
  
        public bool ActionSet(String strAction)
        {
            return canDebug() && MainForDebugger.Debugger.ActionSet(strAction);
        }
  
        public bool Break()
        {
            return canDebug() && MainForDebugger.Debugger.Break();
        }
  
        public bool BreakpointRemove(params string[] arrBreakpoints)
        {
            // Breakpoint lists pass through as given; because of params, a call with no arguments
            // forwards an empty array.
            return canDebug() && MainForDebugger.Debugger.BreakpointRemove(arrBreakpoints);
        }
  
        public bool BreakpointSet(params string[] arrBreakpoints)
        {
            return canDebug() && MainForDebugger.Debugger.BreakpointSet(arrBreakpoints);
        }
  
        public string GetCurrentSessionTypes()
        {
            // Answers an empty string when not debugging, while Evaluate and GetEnvironment answer
            // null, so callers see different empty values.
            if (canDebug())
            {
                return MainForDebugger.Debugger.GetCurrentSessionTypes();
            }
             return "";
        }
  
        public bool Connect(out String strDocument, out bool fFolderBasedExchange, out string strAppInstanceId,
            out string strEnvironmentLastUpdate, out string strClientType)
        {
            // Reaches Debugger whatever IsDebug is, and every out value comes from
            // Debugger.Connect.
            return MainForDebugger.Debugger.Connect(out strDocument, out fFolderBasedExchange, out strAppInstanceId, out strEnvironmentLastUpdate, out strClientType);
        }
  
        public bool Disconnect()
        {
            // Answers false instead of forwarding when not debugging, so the debugger is left
            // untouched.
            if (!MainForDebugger.IsDebug)
            {
                return false;
            }
            return MainForDebugger.Debugger.Disconnect();
        }
  
        public bool DocumentTypeAdd(Int32 nIndex, String strDocumentTypeAlias,
                                               String strDocumentTypeName)
        {
            return canDebug() && MainForDebugger.Debugger.DocumentTypeAdd(nIndex, strDocumentTypeAlias, strDocumentTypeName);
        }
  
        public bool DocumentTypeMove(Int32 nIndex, String strDocumentTypeName)
        {
            return canDebug() && MainForDebugger.Debugger.DocumentTypeMove(nIndex, strDocumentTypeName);
        }
  
        public bool DocumentTypeRemove(String strDocumentTypeName)
        {
            return canDebug() && MainForDebugger.Debugger.DocumentTypeRemove(strDocumentTypeName);
        }
  
        public bool DocumentTypeSet(String strDocumentType)
        {
            return canDebug() && MainForDebugger.Debugger.DocumentTypeSet(strDocumentType);
        }

        public string Evaluate(String strExpression, int nEvaluateType)
        {
            if (!canDebug())
            {
                return null;
            }
            return MainForDebugger.Debugger.Evaluate(strExpression, nEvaluateType);
        }
  
        public string GetDocument(String strDocumentId)
        {            
                // Always null, and the id is ignored.
                return null;
            
        }

        public string GetEnvironment()
        {
            if (canDebug())
            {
                return MainForDebugger.Debugger.GetEnvironment();
            }
            return null;
        }
  
        public bool OperationAdd(Int32 nIndex, String strOperationName)
        {
            return canDebug() && MainForDebugger.Debugger.OperationAdd(nIndex, strOperationName);
        }
  
        public bool OperationRemove(String strOperationName)
        {
            return canDebug() && MainForDebugger.Debugger.OperationRemove(strOperationName);
        }
  
        public bool OperationSet(String strOperation)
        {
            return canDebug() && MainForDebugger.Debugger.OperationSet(strOperation);
        }
  
        public bool Run(params string[] arrBreakpoints)
        {
            return canDebug() && MainForDebugger.Debugger.Run(arrBreakpoints);
        }
  
        public bool SetActionSessionValue(String strKey, String strValue)
        {
            return canDebug() && MainForDebugger.Debugger.SetActionSessionValue(strKey, strValue);
        }
  
        public bool SetEnvironment(String strEnvironment)
        {
            // Always answers false and ignores the environment string.
            return false;
        }

        public bool StepInto()
        {
            return canDebug() && MainForDebugger.Debugger.StepInto();
        }
  
        public bool StepOut()
        {
            return canDebug() && MainForDebugger.Debugger.StepOut();
        }
  
        public bool StepOver()
        {
            return canDebug() && MainForDebugger.Debugger.StepOver();
        }
  
        public bool Stop()
        {
            return canDebug() && MainForDebugger.Debugger.Stop();
        }

        public bool BeginPerformanceMeasurement(string strEnvironmentLastUpdate)
        {
            // This member and the two below forward without the IsDebug check, like Connect.
            return MainForDebugger.Debugger.BeginPerformanceMeasurement(strEnvironmentLastUpdate);
        }

        public string EndPerformanceMeasurement()
        {
            return MainForDebugger.Debugger.EndPerformanceMeasurement();
        }

        public bool UpdateDebugDocument(string strDocument)
        {
            return MainForDebugger.Debugger.UpdateDebugDocument(strDocument);
        }

        /// <summary>
        /// This debugger keeps no scopes to page through (the client's later debugger does); the panel gets none,
        /// as for GetDocument.
        /// </summary>
        public string GetScope(string scopeId, string[] keyPath, int from, int pageSize)
        {
            return null;
        }
    }
}
