using System.Linq;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Implementation of debugger service
    /// </summary>
    public class DebuggerService : IDebuggerService
    {
        /// <summary>
        /// Check debugging on server
        /// </summary>
        /// <returns></returns>
        private bool canDebug()
        {
            // If debugging is not already on, tries to open the client connection.
            bool debug = MainApp.IsDebug;
            if (!debug)
                debug = MainApp.OpenClient();
            return debug;
        }

        /// <summary>
        /// Reports that an action is being added to current session
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="strActionId"></param>
        /// <param name="strActionType"></param>
        /// <param name="strActivityName"></param>
        /// <returns></returns>
        public bool ActionAdd(int nIndex, string strActivityName, string strActionId, string strActionType)
        {
            // ActionAdd, ActionRemove and Disconnect only check IsDebug and never open the client.
            return MainApp.IsDebug && MainApp.Debugger.ActionAdd(nIndex, strActivityName, strActionId, strActionType);
        }

        /// <summary>
        /// Reports that an action is being stepped to current session
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="strActionId"></param>
        /// <returns></returns>
        public bool ActionMove(int nIndex, string strActionId)
        {
            // Each call opens the client first if needed. If that fails, MainApp.Debugger is not
            // called and false is returned.
            return canDebug() && MainApp.Debugger.ActionMove(nIndex, strActionId);
        }

        /// <summary>
        /// Reports that an action is being removed from current session
        /// </summary>
        /// <param name="strActionId"></param>
        /// <returns></returns>
        public bool ActionRemove(string strActionId)
        {
            return MainApp.IsDebug && MainApp.Debugger.ActionRemove(strActionId);
        }

        /// <summary>
        /// Changes value current session
        /// </summary>
        /// <param name="strAction"></param>
        /// <returns></returns>
        public bool ActionSet(string strAction)
        {
            return canDebug() && MainApp.Debugger.ActionSet(strAction);
        }

        /// <summary>
        /// Interrupts a process of action execution with the subsequent transition to debugger.
        /// </summary>
        /// <returns></returns>
        public bool Break()
        {
            return canDebug() && MainApp.Debugger.Break();
        }

        /// <summary>
        /// Removes breakpoints before actions, when actions are in the list of breakpoints. Otherwise, nothing happens
        /// </summary>
        /// <param name="arrBreakpoints"></param>
        /// <returns></returns>
        public bool BreakpointRemove(params string[] arrBreakpoints)
        {
            return canDebug() && MainApp.Debugger.BreakpointRemove(arrBreakpoints);
        }

        /// <summary>
        /// Sets breakpoints before actions, when the next action to start execution is in the list of 
        /// breakpoints or before specified actions, when those actions are in the list of breakpoints
        /// </summary>
        /// <param name="arrBreakpoints"></param>
        /// <returns></returns>
        public bool BreakpointSet(params string[] arrBreakpoints)
        {
            return canDebug() && MainApp.Debugger.BreakpointSet(arrBreakpoints);
        }

        /// <summary>
        /// Returns types of current sessions
        /// </summary>
        /// <returns></returns>
        public string GetCurrentSessionTypes()
        {
            if (canDebug())
                return MainApp.Debugger.GetCurrentSessionTypes();

            // An empty string, rather than null, means no debugging.
            return "";
        }

        /// <summary>
        /// Connects the debugger to mobile application
        /// </summary>
        /// <returns></returns>
        public bool Connect(
            out string strDocument,
            out bool fFolderBasedExchange,
            out string strAppInstanceId,
            out string strEnvironmentLastUpdate,
            out string strClientType)
        {
            // Connect, the performance calls, UpdateDebugDocument and GetScope call
            // MainApp.Debugger with no IsDebug or client check.
            return MainApp.Debugger.Connect(
                out strDocument,
                out fFolderBasedExchange,
                out strAppInstanceId,
                out strEnvironmentLastUpdate,
                out strClientType);
        }

        /// <summary>
        /// Disconnects the debugger to mobile application
        /// </summary>
        /// <returns></returns>
        public bool Disconnect()
        {
            if (!MainApp.IsDebug)
                return false;

            return MainApp.Debugger.Disconnect();
        }

        /// <summary>
        /// Adds a document type to the list of current document types
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="strDocumentTypeAlias"></param>
        /// <param name="strDocumentTypeName"></param>
        /// <returns></returns>
        public bool DocumentTypeAdd(int nIndex, string strDocumentTypeAlias, string strDocumentTypeName)
        {
            return canDebug() && MainApp.Debugger.DocumentTypeAdd(nIndex, strDocumentTypeAlias, strDocumentTypeName);
        }

        /// <summary>
        /// Moves a document type in the list of current document types
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="strDocumentTypeName"></param>
        /// <returns></returns>
        public bool DocumentTypeMove(int nIndex, string strDocumentTypeName)
        {
            return canDebug() && MainApp.Debugger.DocumentTypeMove(nIndex, strDocumentTypeName);
        }

        /// <summary>
        /// Removes a document type from the list of current document types
        /// </summary>
        /// <param name="strDocumentTypeName"></param>
        /// <returns></returns>
        public bool DocumentTypeRemove(string strDocumentTypeName)
        {
            return canDebug() && MainApp.Debugger.DocumentTypeRemove(strDocumentTypeName);
        }

        /// <summary>
        /// Changes the document type in the current document
        /// </summary>
        /// <param name="strDocumentType"></param>
        /// <returns></returns>
        public bool DocumentTypeSet(string strDocumentType)
        {
            return canDebug() && MainApp.Debugger.DocumentTypeSet(strDocumentType);
        }

        /// <summary>
        /// Evaluates an expression at the debugger side
        /// </summary>
        /// <param name="strExpression"></param>
        /// <param name="nEvaluateType"></param>
        /// <returns></returns>
        public string Evaluate(string strExpression, int nEvaluateType)
        {
            if (!canDebug())
                return null;

            return MainApp.Debugger.Evaluate(strExpression, nEvaluateType);
        }

        /// <summary>
        /// Retrieves the document from the debugged application
        /// </summary>
        /// <param name="strDocumentId"></param>
        /// <returns></returns>
        public string GetDocument(string strDocumentId)
        {
            if (canDebug())
                return MainApp.Debugger.GetDocument(strDocumentId);

            return null;
        }

        /// <summary>
        /// Retrieves the environment
        /// </summary>
        /// <returns></returns>
        public string GetEnvironment()
        {
            if (canDebug())
                return MainApp.Debugger.GetEnvironment();

            return null;
        }

        /// <summary>
        /// Adds an operation to the list of current operations
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="strOperationName"></param>
        /// <returns></returns>
        public bool OperationAdd(int nIndex, string strOperationName)
        {
            return canDebug() && MainApp.Debugger.OperationAdd(nIndex, strOperationName);
        }

        /// <summary>
        /// Removes an operation from the list of current operations
        /// </summary>
        /// <param name="strOperationName"></param>
        /// <returns></returns>
        public bool OperationRemove(string strOperationName)
        {
            return canDebug() && MainApp.Debugger.OperationRemove(strOperationName);
        }

        /// <summary>
        /// Changes a value of the current operation
        /// </summary>
        /// <param name="strOperation"></param>
        /// <returns></returns>
        public bool OperationSet(string strOperation)
        {
            return canDebug() && MainApp.Debugger.OperationSet(strOperation);
        }

        /// <summary>
        /// Runs the debugger
        /// </summary>
        /// <param name="arrBreakpoints"></param>
        /// <returns></returns>
        public bool Run(params string[] arrBreakpoints)
        {
            return canDebug() && MainApp.Debugger.Run(arrBreakpoints);
        }

        /// <summary>
        /// Changes the key-value pair in the debuggeds' ActionSession
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public bool SetActionSessionValue(string strKey, string strValue)
        {
            return canDebug() && MainApp.Debugger.SetActionSessionValue(strKey, strValue);
        }

        /// <summary>
        /// Changes the environment
        /// </summary>
        /// <param name="strEnvironment"></param>
        /// <returns></returns>
        public bool SetEnvironment(string strEnvironment)
        {
            return canDebug() && MainApp.Debugger.SetEnvironment(strEnvironment);
        }

        /// <summary>
        /// Runs the debugger with stops before the next action
        /// </summary>
        /// <returns></returns>
        public bool StepInto()
        {
            return canDebug() && MainApp.Debugger.StepInto();
        }

        /// <summary>
        /// Runs the debugger with stops on action, which calls a current action 
        /// </summary>
        /// <returns></returns>
        public bool StepOut()
        {
            return canDebug() && MainApp.Debugger.StepOut();
        }

        public bool StepOver()
        {
            return canDebug() && MainApp.Debugger.StepOver();
        }

        /// <summary>
        /// Terminates debuggee application
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            return canDebug() && MainApp.Debugger.Stop();
        }

        public bool BeginPerformanceMeasurement(string strEnvironmentLastUpdate)
        {
            return MainApp.Debugger.BeginPerformanceMeasurement(strEnvironmentLastUpdate);
        }

        public string EndPerformanceMeasurement()
        {
            return MainApp.Debugger.EndPerformanceMeasurement();
        }

        /// <summary>
        /// Sends a newly edited document to the Mobile
        /// </summary>
        /// <param name="strDocument"></param>
        /// <returns></returns>
        public bool UpdateDebugDocument(string strDocument)
        {
            return MainApp.Debugger.UpdateDebugDocument(strDocument);
        }

        public string GetScope(string scopeId, string[] keyPath, int from, int pageSize)
        {
            var response = MainApp.Debugger.GetScope(scopeId, keyPath, from, pageSize);
            // The scope result is serialized to a string before it is returned to the caller.
            return DataExchanging.SaveObjectToString(response, true);
        }
    }
}
