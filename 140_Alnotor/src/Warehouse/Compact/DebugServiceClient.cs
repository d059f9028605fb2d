/*
 * SOAP client for the remote debug service. Each public method sends one named operation to the
 * service at this proxy's Url, and queries return the first element of the result array.
 * Notifications come in three forms: a blocking call, a Begin method that starts the same
 * operation asynchronously, and an End method that completes it. The End method must be called
 * with the IAsyncResult that Begin returned. End methods go through SafeEndInvoke, which logs
 * failures instead of throwing, so a failed notification never interrupts the caller's workflow.
 * Payloads are plain strings, usually objects the caller has already serialized.
 */
using System;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Provides methods to debug workflow.
    /// </summary>
    /// <remarks>
    /// Please, do not change methods count and names without 
    /// thorough consideration! Later added methods will not
    /// be update on CE.
    /// </remarks>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]
    [System.Web.Services.WebServiceBindingAttribute(Name = "DataStorageSoap", Namespace = "http://alnotor.ru/DebugService")]
    public class DebugServiceClient : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// Initialize DebugServiceClient with default URI.
        /// </summary>
        public DebugServiceClient()
        {
        }

        /// <summary>
        /// Performs <paramref name="asyncResult" /> EndInvoke
        /// in safe way, logging possible exceptions to the Log.
        /// </summary>
        /// <param name="asyncResult">Async operation result from BeginInvoke</param>
        /// <param name="faultMessage">Message to add to log entry.</param>
        private void SafeEndInvoke(System.IAsyncResult asyncResult, string faultMessage)
        {
            // EndInvoke waits for the call started by BeginInvoke and rethrows any transport or
            // SOAP fault it hit. Catching it here turns that fault into a log entry.
            try
            {
                this.EndInvoke(asyncResult);
            }
            catch (Exception exp)
            {
                // sendToDebugger is false, so the failure goes only to the log files and is not
                // forwarded to MainApp.Debugger.
                Log.Write("DebugServiceClient:" + faultMessage, exp, false);
            }
        }

        /// <summary>
        /// Connect to the debugger.
        /// Used to receive debugger (DebugServiceClient) web service URI
        /// by terminal debugger wrapper (Alnotor.Warehouse.Compact.Debugger).
        /// </summary>
        /// <param name="terminalDebugServiceUrl">
        /// URI of terminal debugger wrapper (Alnotor.Warehouse.Compact.Debugger) web service.
        /// </param>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/Connect", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Connect(string terminalDebugServiceUrl)
        {
            // Blocking call, so any communication failure reaches the caller, unlike the End
            // methods.
            this.Invoke("Connect", new object[] { terminalDebugServiceUrl });
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/WriteToLog", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WriteToLog(string actionId, string message)
        {
            // Both values are sent as strings, and no serialization happens here.
            this.Invoke("WriteToLog", new object[] { actionId, message });
        }

        /// <summary>
        /// This method has no SOAP attribute of its own. BeginInvoke looks up the metadata of the
        /// method named in the string, so that string must stay equal to the synchronous method's
        /// name.
        /// </summary>
        public System.IAsyncResult BeginWriteToLog(string actionId, string message, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("WriteToLog", new object[] { actionId, message }, callback, asyncState);
        }

        /// <summary>
        /// Write to the debugger log.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
        public void EndWriteToLog(System.IAsyncResult asyncResult)
        {
            // Completes BeginWriteToLog, and errors are logged rather than thrown.
            this.SafeEndInvoke(asyncResult, "EndWriteToLog");
        }

        /// <summary>
        /// Get workflow environment.
        /// </summary>
        /// <returns>
        /// Serialized DevicseEnvironment object.
        /// </returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/GetEnvironment", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetEnvironment()
        {
            // An empty argument array sends a request with no parameters.
            object[] results = this.Invoke("GetEnvironment", new object[0]);
            // The 'as' cast gives null when the first result is not a string, so callers must
            // handle null.
            return results[0] as string;
        }

        /// <summary>
        /// Get workflow document.
        /// </summary>
        /// <returns>
        /// Serialized Document object.
        /// </returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/GetDocument", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDocument()
        {
            // Same pattern as GetEnvironment: the serialized document, or null.
            object[] results = this.Invoke("GetDocument", new object[0]);
            return results[0] as string;
        }

        /// <summary>
        /// Event fired when new workflow started.
        /// </summary>
        /// <param name="document">Serialized Document object.</param>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/OnWorkflowStarted", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void OnWorkflowStarted(string document)
        {
            // The whole document goes as a single serialized string, so large documents mean large
            // requests.
            this.Invoke("OnWorkflowStarted", new object[] { document });
        }

        /// <summary>
        /// The string names OnWorkflowStarted, not this method, because BeginInvoke needs the
        /// method that carries the SOAP attribute.
        /// </summary>
        public System.IAsyncResult BeginWorkflowStarted(string document, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("OnWorkflowStarted", new object[] { document }, callback, asyncState);
        }

        /// <summary>
        /// Processing new workflow started event notification.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
        public void EndWorkflowStarted(System.IAsyncResult asyncResult)
        {
            // Must receive the IAsyncResult from BeginWorkflowStarted. Errors are logged, not
            // thrown.
            this.SafeEndInvoke(asyncResult, "EndWorkflowStarted");
        }

        /// <summary>
        /// Event fired at action start.
        /// </summary>
        /// <param name="actionId">Action global identifier.</param>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/OnBeginAction", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void OnBeginAction(string actionId)
        {
            // Sends only the action id string.
            this.Invoke("OnBeginAction", new object[] { actionId });
        }

        /// <summary>
        /// Asynchronous form of OnBeginAction, sharing its metadata through the name string.
        /// </summary>
        public System.IAsyncResult BeginOnBeginAction(string actionId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("OnBeginAction", new object[] { actionId }, callback, asyncState);
        }

        /// <summary>
        /// Processing action start event notification.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
        public void EndOnBeginAction(System.IAsyncResult asyncResult)
        {
            // Completes BeginOnBeginAction, and failures end up only in the log.
            this.SafeEndInvoke(asyncResult, "EndOnBeginAction");
        }

        /// <summary>
        /// Event fired at action finish.
        /// </summary>
        /// <param name="nextDirection">
        /// Index of action direction, transition to next action
        /// will be executed.
        /// </param>
        /// <param name="currentActionId">
        /// Global id of the action, which in progress. Using
        /// this id, routed event (BeginAction/FinishAction) can be
        /// handled more appropriately.
        /// </param>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/OnFinishAction", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void OnFinishAction(string nextDirection, string currentActionId)
        {
            // Invoke maps the array onto the method's parameters by position, so the element order
            // must match the parameter order: direction first, then action id.
            this.Invoke("OnFinishAction", new object[] { nextDirection, currentActionId });
        }

        /// <summary>
        /// nextDirection is sent as a string even though it holds a direction index, so callers
        /// convert it first.
        /// </summary>
        public System.IAsyncResult BeginOnFinishAction(string nextDirection, string currentActionId, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("OnFinishAction", new object[] { nextDirection, currentActionId }, callback, asyncState);
        }

        /// <summary>
        /// Processing action finish event notification.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
        public void EndOnFinishAction(System.IAsyncResult asyncResult)
        {
            // Completes BeginOnFinishAction, and errors are logged rather than thrown.
            this.SafeEndInvoke(asyncResult, "EndOnFinishAction");
        }

        /// <summary>
        /// Store action session.
        /// This same as sequence of calls of SetActionSessionValue
        /// for each single pair.
        /// </summary>
        /// <param name="sessionState">
        /// Serialized SessionPairCollection object.
        /// </param>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SetActionSession", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetActionSessionState(string sessionState)
        {
            // The name passed to Invoke must equal this method's name. The SOAP action header that
            // is actually sent comes from the attribute above.
            this.Invoke("SetActionSessionState", new object[] { sessionState });
        }

        /// <summary>
        /// Reuses the metadata of SetActionSessionState by name.
        /// </summary>
        public System.IAsyncResult BeginSetActionSessionState(string sessionState, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SetActionSessionState", new object[] { sessionState }, callback, asyncState);
        }

        /// <summary>
        /// Processing session state settings.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
        public void EndSetActionSessionState(System.IAsyncResult asyncResult)
        {
            // Completes BeginSetActionSessionState and logs any fault.
            this.SafeEndInvoke(asyncResult, "EndSetActionSessionState");
        }

        /// <summary>
        /// Store object in action session.
        /// </summary>
        /// <param name="key">Object key.</param>
        /// <param name="objStr">
        /// Serialized object (<see cref="DataExchanging.SaveObjectToString" /> methods).
        /// </param>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SetActionSessionValue", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetActionSessionValue(string key, string objStr)
        {
            // key and objStr travel as two separate string parameters in this order.
            this.Invoke("SetActionSessionValue", new object[] { key, objStr });
        }

        /// <summary>
        /// Asynchronous form of SetActionSessionValue with the same argument order.
        /// </summary>
        public System.IAsyncResult BeginSetActionSessionValue(string key, string objStr, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("SetActionSessionValue", new object[] { key, objStr }, callback, asyncState);
        }

        /// <summary>
        /// Processing session value settings.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
        public void EndSetActionSessionValue(System.IAsyncResult asyncResult)
        {
            // Completes BeginSetActionSessionValue and logs any fault.
            this.SafeEndInvoke(asyncResult, "EndSetActionSessionValue");
        }

        /// <summary>
        /// Event notification fired when document changed
        /// on terminal.
        /// </summary>
        /// <param name="document">Serialized Document object.</param>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/OnDocumentChanged", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void OnDocumentChanged(string document)
        {
            // Sends the full serialized document, not a list of changes.
            this.Invoke("OnDocumentChanged", new object[] { document });
        }

        /// <summary>
        /// Reuses the metadata of OnDocumentChanged through the name string.
        /// </summary>
        public System.IAsyncResult BeginOnDocumentChanged(string document, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("OnDocumentChanged", new object[] { document }, callback, asyncState);
        }

        /// <summary>
        /// Processing document changed event notification.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
        public void EndOnDocumentChanged(System.IAsyncResult asyncResult)
        {
            // Completes BeginOnDocumentChanged and logs any fault.
            this.SafeEndInvoke(asyncResult, "EndOnDocumentChanged");
        }

        /// <summary>
        /// Event notification fired when terminal handled [F10]
        /// and [Return to debugger].
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/OnDebuggingStoped", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void OnDebuggingStoped()
        {
            // No parameters, because the notification carries no payload.
            this.Invoke("OnDebuggingStoped", new object[0]);
        }

        /// <summary>
        /// Asynchronous form of OnDebuggingStoped.
        /// </summary>
        public System.IAsyncResult BeginOnDebuggingStoped(System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("OnDebuggingStoped", new object[0], callback, asyncState);
        }

        /// <summary>
        /// Processing terminal return to debugger event notification.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
        public void EndOnDebuggingStoped(System.IAsyncResult asyncResult)
        {
            // Failures are logged under the label OnDebuggingStoped.
            this.SafeEndInvoke(asyncResult, "OnDebuggingStoped");
        }

        /// <summary>
        /// Check if the terminal paused before key and barcode
        /// reseiving.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if key received.
        /// </returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/IsPause", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsPause()
        {
            // Blocking query with no arguments.
            object[] results = this.Invoke("IsPause", new object[0]);
            // The first result is unboxed to bool, so a null or non-bool result throws instead of
            // returning false.
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SendKey", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendKey(int key, bool alt, bool shift, bool cntrl)
        {
            // The key code and the three modifier flags are sent as separate values in this fixed
            // order.
            this.Invoke("SendKey", new object[] { key, alt, shift, cntrl});
        }

        public System.IAsyncResult BeginSendKey(int keyData, bool alt, bool shift, bool cntrl, System.AsyncCallback callback, object asyncState)
        {
            // Sends the same four values in the same order as SendKey, using SendKey's metadata.
            return this.BeginInvoke("SendKey", new object[] { keyData, alt, shift, cntrl }, callback, asyncState);
        }

        /// <summary>
        /// Processing key receiving event notification.
        /// </summary>
        /// <param name="asyncResult">Async operation result.</param>
		public void EndSendKey(System.IAsyncResult asyncResult)
		{
			// Completes BeginSendKey and logs any fault.
			this.SafeEndInvoke(asyncResult, "EndSendKey");
		}
    
        /// <summary>
        /// Check if some invokation in queue waiting direct
        /// invokation on the terminal.
        /// </summary>
        /// <returns>
        /// Serialized DevicesInvokations object if invokation waiting,
        /// otherwise - null.
        /// </returns>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/ReceiveInvokation", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveInvokation()
        {
            // Polling call. A null result means nothing is waiting, and the 'as' cast also turns a
            // non-string result into null.
            object[] results = this.Invoke("ReceiveInvokation", new object[0]);
            string returnString = results[0] as string;
            return returnString;
        }

        /// <summary>
        /// Send results of devices query on the workflow terminal.
        /// </summary>
        /// <param name="invokeResultXml">Serialized InvokationResult object.</param>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/DebugService/SendInvokationResult", RequestNamespace = "http://alnotor.ru/DebugService", ResponseNamespace = "http://alnotor.ru/DebugService", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendInvokationResult(string invokeResultXml)
        {
            // Sends the serialized result as one string. The call blocks, so failures reach the
            // caller.
            this.Invoke("SendInvokationResult", new object[] { invokeResultXml });
        }
    }
}
