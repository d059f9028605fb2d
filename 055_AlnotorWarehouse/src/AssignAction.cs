/*
 * Runs a script expression against the action session and saves each tracked assignment for the
 * session's document. Begin installs a fresh error list, calls EvaluateCode and passes each
 * returned AssignChange to ChangesTrackingManager. A finally block then logs the collected errors,
 * sends them to an attached debugger, closes any debugger assign action and removes the error
 * list. This cleanup runs even when evaluation throws, and the exception still reaches the caller.
 */
#pragma warning disable 618
using System;
using System.Collections;
using System.Text;
using Alnotor.Execution;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Action that performs assigment 
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("01E175AD-9307-4d67-ACA1-1C131134AB78")]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.AssignAction")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class AssignAction : Action, ISynchronousAction
    {
        private string source;
        private string target;
        /// <summary>
        /// Starts empty, so Begin evaluates nothing until an expression is set.
        /// </summary>
        private string expression = "";

        public AssignAction() { }

        /// <summary>
        /// Source to place info from
        /// </summary>
        public string Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }

        /// <summary>
        /// Target to place info into
        /// </summary>
        public string Target
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
            }
        }

        /// <summary>
        /// Expression to evaluate. 
        /// </summary>
        public string Expression
        {
            get
            {
                return expression;
            }
            set
            {
                expression = value;
            }
        }

        private void DebugError(string error, Debugger debugger)
        {
            string errMessage = "Error in Debug!!! In Sever!!!" + error;
            debugger.WriteToLog(errMessage);
            debugger.WaitErrorEvent();
        }

        /// <summary>
        /// Each entry is cast to Exception by the foreach and written to the log. When a debugger
        /// is attached, all entries are also joined one per line and sent in a single DebugError
        /// call.
        /// </summary>
        void WriteErrors(ActionSession session)
        {
            ArrayList errorList = session.ErrorList;
            if (errorList != null && errorList.Count > 0)
            {
                StringBuilder errorSetBuilder = null;
                Debugger debug = session.CurrentDebuger;
                if (debug != null)
                    errorSetBuilder = new StringBuilder();
                foreach (Exception exp in errorList)
                {
                    Log.Write(exp);
                    if (errorSetBuilder != null)
                        errorSetBuilder.AppendLine(exp.ToString());
                }

                if (errorSetBuilder != null)
                    DebugError(errorSetBuilder.ToString(), debug);
            }
        }

        public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {
            ActionResult result = new ActionResult(NextDirection, ApplicationState.Normal, "");
            try
            {
                if (!string.IsNullOrEmpty(expression))
                {
                    // A fresh list ensures that only errors from this evaluation are reported; the
                    // finally block removes it again.
                    session.ErrorList = new ArrayList();

                    AssignChange[] list = session.EvaluateCode(expression);
                    if (list != null)
                    {
                        foreach (AssignChange change in list)
                        {
                            // Each change is saved against session.Document as it stands when
                            // saving, which may be a document stored in the session.
                            ChangesTrackingManager.SaveForDocument(session.Document, change);
                        }
                    }
                }
            }
            finally
            {
                WriteErrors(session);
                // Closed and cleared so that a later assignment starts without this debugger
                // action.
                if (session.DebuggerAssignAction != null)
                {
                    session.DebuggerAssignAction.Close();
                    session.DebuggerAssignAction = null;
                }
                session.ErrorList = null;
            }
            return result;
        }
    }
}
