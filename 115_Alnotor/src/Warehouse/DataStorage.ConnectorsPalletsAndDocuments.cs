/*
 * Forwards operations to a SOAP web service through the SoapHttpClientProtocol base class, each
 * named after the remote method it reaches, with arguments passed positionally in an object array.
 * Operations come in up to three styles: a blocking call through Invoke, a Begin/End pair over
 * BeginInvoke and EndInvoke, and an event-based XxxAsync call through InvokeAsync. Each
 * event-based operation has a SendOrPostCallback field that is built on first use and routes the
 * finished call to a private completion handler. That handler raises a delegate field with the
 * result, error, cancel flag and user state, or drops the outcome when nothing is attached.
 */
namespace Alnotor {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    // The class attributes stand once, in DataStorage.Connection.cs.
    public partial class DataStorage : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void DeinitializeConnectorAsync(string connectorId, object userState) {
            // The callback is built once, on the first async call, and kept in the field, so every
            // later DeinitializeConnectorAsync call reuses the same delegate instead of allocating
            // a new one.
            if ((this.DeinitializeConnectorOperationCompleted == null)) {
                this.DeinitializeConnectorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeinitializeConnectorOperationCompleted);
            }
            // The string must name a proxy method of this class that carries the SOAP method
            // attribute, because the base class reads the action and namespaces from that method's
            // metadata; the one-element array is mapped onto its single parameter by position. A
            // non-null userState that a pending call is still using is rejected by the base class.
            this.InvokeAsync("DeinitializeConnector", new object[] {
                        connectorId}, this.DeinitializeConnectorOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs through the SendOrPostCallback posted by InvokeAsync, so it executes on the
        /// synchronization context that was current when the call started, such as a UI thread, and
        /// receives an InvokeCompletedEventArgs boxed as object.
        /// </summary>
        private void OnDeinitializeConnectorOperationCompleted(object arg) {
            // When no handler is attached, the outcome, including any error from the call, is
            // dropped without being raised anywhere.
            if ((this.at != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The remote method returns nothing, so only the plain AsyncCompletedEventArgs is
                // built; a failure sets Error instead of being thrown, and subscribers must check
                // Error and Cancelled before assuming success.
                this.at(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SetServerEventsBook", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetServerEventsBook(string xml) {
            // Blocks the calling thread until the response arrives or the proxy's Timeout expires.
            // The XML text travels as one string element inside a wrapper element named after the
            // method, so its markup is escaped as text. A SOAP fault from the server is thrown
            // here as a SoapException.
            this.Invoke("SetServerEventsBook", new object[] {
                        xml});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SetServerEvent", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetServerEvent(string eventName, string eventCall) {
            // The array order must follow the parameter order, eventName then eventCall, because
            // the base class pairs values with parameters by position, not by name.
            this.Invoke("SetServerEvent", new object[] {
                        eventName,
                        eventCall});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetServerEventsBook(string xml, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking and returns the IAsyncResult that must be handed to
            // EndSetServerEventsBook; the callback is a plain AsyncCallback, unlike the Async
            // variant, which goes through the posted completion handler.
            return this.BeginInvoke("SetServerEventsBook", new object[] {
                        xml}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetServerEventsBook(System.IAsyncResult asyncResult) {
            // EndInvoke waits for completion if needed and rethrows any failure of the call here;
            // the results array is discarded because the operation returns nothing.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SetServerEventsBookAsync(string xml) {
            // Passing null as userState means the caller cannot single out this call later, for
            // example to cancel it by state.
            this.SetServerEventsBookAsync(xml, null);
        }
        
        /// <remarks/>
        public void SetServerEventsBookAsync(string xml, object userState) {
            if ((this.SetServerEventsBookOperationCompleted == null)) {
                this.SetServerEventsBookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetServerEventsBookOperationCompleted);
            }
            // Completion is reported through OnSetServerEventsBookOperationCompleted, which raises
            // its delegate field with no results.
            this.InvokeAsync("SetServerEventsBook", new object[] {
                        xml}, this.SetServerEventsBookOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handler for the void SetServerEventsBook operation. It mirrors the DeinitializeConnector
        /// handler but raises a separate delegate field, so subscribers of one operation never see
        /// the other's completions.
        /// </summary>
        private void OnSetServerEventsBookOperationCompleted(object arg) {
            if ((this.au != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.au(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetServerSession", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetServerSession(string sessionId) {
            // For a wrapped document call, the base class returns an object array whose first slot
            // holds the deserialized return value; any out parameters would follow it.
            object[] results = this.Invoke("GetServerSession", new object[] {
                        sessionId});
            // The cast only checks the type; a return value deserialized as null passes through as
            // a null string.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetServerSession(string sessionId, System.AsyncCallback callback, object asyncState) {
            // Returns at once; the response is read only when EndGetServerSession is called with
            // the returned IAsyncResult, and the callback, if one is given, fires when the reply
            // is ready.
            return this.BeginInvoke("GetServerSession", new object[] {
                        sessionId}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetServerSession(System.IAsyncResult asyncResult) {
            // Reads the same first slot as the blocking GetServerSession, but only after EndInvoke
            // has rethrown any error, so a failed call never reaches the cast.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetServerSessionAsync(string sessionId) {
            // Delegates to the two-argument overload with a null userState, so the event
            // subscriber then sees UserState as null.
            this.GetServerSessionAsync(sessionId, null);
        }
        
        /// <remarks/>
        public void GetServerSessionAsync(string sessionId, object userState) {
            // Built lazily like the other operations' callbacks; after the first call, the field
            // holds one delegate that is reused.
            if ((this.GetServerSessionOperationCompleted == null)) {
                this.GetServerSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerSessionOperationCompleted);
            }
            // The session id is the only argument; the result arrives later in
            // GetServerSessionCompletedEventArgs rather than as a return value.
            this.InvokeAsync("GetServerSession", new object[] {
                        sessionId}, this.GetServerSessionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Entered from the posted callback with the InvokeCompletedEventArgs of one
        /// GetServerSession call.
        /// </summary>
        private void OnGetServerSessionOperationCompleted(object arg) {
            if ((this.av != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Unlike the void operations, this handler wraps the Results array in a typed
                // event-args class so subscribers can read the returned string; Error, Cancelled
                // and UserState pass through unchanged.
                this.av(this, new GetServerSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/InvokeRemoteMethod", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InvokeRemoteMethod(string methodPath, string invokeArgs, string deviceInfoXml) {
            // Three strings are sent in signature order: the method path, the arguments string and
            // the device description XML. The server's reply comes back as a single string.
            object[] results = this.Invoke("InvokeRemoteMethod", new object[] {
                        methodPath,
                        invokeArgs,
                        deviceInfoXml});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginInvokeRemoteMethod(string methodPath, string invokeArgs, string deviceInfoXml, System.AsyncCallback callback, object asyncState) {
            // Sends the same three arguments in the same order as the blocking call, with the
            // AsyncCallback and state appended for the IAsyncResult.
            return this.BeginInvoke("InvokeRemoteMethod", new object[] {
                        methodPath,
                        invokeArgs,
                        deviceInfoXml}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndInvokeRemoteMethod(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void InvokeRemoteMethodAsync(string methodPath, string invokeArgs, string deviceInfoXml) {
            this.InvokeRemoteMethodAsync(methodPath, invokeArgs, deviceInfoXml, null);
        }
        
        /// <remarks/>
        public void InvokeRemoteMethodAsync(string methodPath, string invokeArgs, string deviceInfoXml, object userState) {
            // Same lazy creation as the other Async methods: the delegate is created while the
            // field is still null and reused afterwards.
            if ((this.InvokeRemoteMethodOperationCompleted == null)) {
                this.InvokeRemoteMethodOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInvokeRemoteMethodOperationCompleted);
            }
            // Every async call shares the InvokeRemoteMethodOperationCompleted callback, so
            // concurrent calls are told apart only by their userState values.
            this.InvokeAsync("InvokeRemoteMethod", new object[] {
                        methodPath,
                        invokeArgs,
                        deviceInfoXml}, this.InvokeRemoteMethodOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base-class completion data into the typed arguments for the remote-method
        /// delegate field, but only when that field has a subscriber.
        /// </summary>
        private void OnInvokeRemoteMethodOperationCompleted(object arg) {
            if ((this.aw != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // InvokeRemoteMethodCompletedEventArgs receives the whole Results array; the
                // returned string sits at index zero, as in the blocking call.
                this.aw(this, new InvokeRemoteMethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/ConnectInvokeDebug", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConnectInvokeDebug(string id) {
            // Sends the id and returns results[0] as a string; a SOAP fault surfaces as
            // SoapException on the calling thread.
            object[] results = this.Invoke("ConnectInvokeDebug", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/DisconnectInvokeDebug", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DisconnectInvokeDebug(string sessionId) {
            // Void operation: the results array from Invoke is ignored, so only the absence of an
            // exception signals success.
            this.Invoke("DisconnectInvokeDebug", new object[] {
                        sessionId});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetInvokeDebugCall", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetInvokeDebugCall(string sessionId) {
            // Sends the session id and returns the first result slot as a string; like the other
            // blocking calls, it waits for the reply on the calling thread.
            object[] results = this.Invoke("GetInvokeDebugCall", new object[] {
                        sessionId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SetInvokeDebugResult", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetInvokeDebugResult(string sessionId, string callId, object result) {
            // result is typed object, so the serializer writes it with an xsi:type attribute and
            // can only send runtime types it can map, such as primitives and strings; other types
            // make serialization throw.
            this.Invoke("SetInvokeDebugResult", new object[] {
                        sessionId,
                        callId,
                        result});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/InvokeServerMethod", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object InvokeServerMethod(string name) {
            // The return type is object, so the runtime type of results[0] depends on what the
            // serializer made of the response element; the cast below leaves it unchanged.
            object[] results = this.Invoke("InvokeServerMethod", new object[] {
                        name});
            return ((object)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginInvokeServerMethod(string name, System.AsyncCallback callback, object asyncState) {
            // Begin form for InvokeServerMethod; EndInvokeServerMethod later fetches the object
            // result from the first slot of the results array.
            return this.BeginInvoke("InvokeServerMethod", new object[] {
                        name}, callback, asyncState);
        }
        
        /// <remarks/>
        public object EndInvokeServerMethod(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((object)(results[0]));
        }
        
        /// <remarks/>
        public void InvokeServerMethodAsync(string name) {
            // Null userState overload; the name is forwarded unchanged.
            this.InvokeServerMethodAsync(name, null);
        }
        
        /// <remarks/>
        public void InvokeServerMethodAsync(string name, object userState) {
            if ((this.InvokeServerMethodOperationCompleted == null)) {
                this.InvokeServerMethodOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInvokeServerMethodOperationCompleted);
            }
            // The name is the only value sent; completion goes to
            // OnInvokeServerMethodOperationCompleted through the shared callback.
            this.InvokeAsync("InvokeServerMethod", new object[] {
                        name}, this.InvokeServerMethodOperationCompleted, userState);
        }
        
        private void OnInvokeServerMethodOperationCompleted(object arg) {
            if ((this.ax != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Completion for the object-returning call uses
                // InvokeServerMethodCompletedEventArgs, built from the same Results array that the
                // blocking form reads.
                this.ax(this, new InvokeServerMethodCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetPalletsBook", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPalletsBook(string deviceInfoXml) {
            // The device description XML is the single argument, and the reply comes back as one
            // string at results[0].
            object[] results = this.Invoke("GetPalletsBook", new object[] {
                        deviceInfoXml});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPalletsBook(string deviceInfoXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPalletsBook", new object[] {
                        deviceInfoXml}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetPalletsBook(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetPalletsBookAsync(string deviceInfoXml) {
            // Forwards with a null userState to the overload that builds the callback and starts
            // the call.
            this.GetPalletsBookAsync(deviceInfoXml, null);
        }
        
        /// <remarks/>
        public void GetPalletsBookAsync(string deviceInfoXml, object userState) {
            if ((this.GetPalletsBookOperationCompleted == null)) {
                this.GetPalletsBookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPalletsBookOperationCompleted);
            }
            // Starts the non-blocking request; exceptions from the call do not escape here but
            // appear later as the Error property of the raised event args.
            this.InvokeAsync("GetPalletsBook", new object[] {
                        deviceInfoXml}, this.GetPalletsBookOperationCompleted, userState);
        }
        
        private void OnGetPalletsBookOperationCompleted(object arg) {
            if ((this.ay != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raised with GetPalletsBookCompletedEventArgs, which holds the Results array so
                // subscribers can read the returned string.
                this.ay(this, new GetPalletsBookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SetPalletsBook", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetPalletsBook(string xml) {
            // Sends one XML string; because the result is void, only an exception reports failure.
            this.Invoke("SetPalletsBook", new object[] {
                        xml});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetPalletsBook(string xml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetPalletsBook", new object[] {
                        xml}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetPalletsBook(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult from BeginSetPalletsBook; any failure of the call is
            // rethrown here rather than in the callback.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SetPalletsBookAsync(string xml) {
            // Short form that passes a null userState to the overload below.
            this.SetPalletsBookAsync(xml, null);
        }
        
        /// <remarks/>
        public void SetPalletsBookAsync(string xml, object userState) {
            if ((this.SetPalletsBookOperationCompleted == null)) {
                this.SetPalletsBookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPalletsBookOperationCompleted);
            }
            this.InvokeAsync("SetPalletsBook", new object[] {
                        xml}, this.SetPalletsBookOperationCompleted, userState);
        }
        
        private void OnSetPalletsBookOperationCompleted(object arg) {
            if ((this.az != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Another void completion: AsyncCompletedEventArgs carries no Results, only Error,
                // Cancelled and UserState.
                this.az(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetCurrentDateTime", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCurrentDateTime() {
            // The method takes no parameters, so an empty array is passed; its length must match
            // the parameter count of the named method.
            object[] results = this.Invoke("GetCurrentDateTime", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCurrentDateTime(System.AsyncCallback callback, object asyncState) {
            // Also passes an empty argument array; the state object travels only inside the
            // IAsyncResult.
            return this.BeginInvoke("GetCurrentDateTime", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetCurrentDateTime(System.IAsyncResult asyncResult) {
            // Returns the server's date and time as a string exactly as sent; no parsing into
            // DateTime happens here.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCurrentDateTimeAsync() {
            this.GetCurrentDateTimeAsync(null);
        }
        
        /// <remarks/>
        public void GetCurrentDateTimeAsync(object userState) {
            if ((this.GetCurrentDateTimeOperationCompleted == null)) {
                this.GetCurrentDateTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCurrentDateTimeOperationCompleted);
            }
            // Uses the same empty array as the blocking call, with the shared
            // GetCurrentDateTimeOperationCompleted callback.
            this.InvokeAsync("GetCurrentDateTime", new object[0], this.GetCurrentDateTimeOperationCompleted, userState);
        }
        
        private void OnGetCurrentDateTimeOperationCompleted(object arg) {
            if ((this.ba != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ba(this, new GetCurrentDateTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/CheckConnection", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckConnection(string deviceInfoXml) {
            // Returns the server's answer for the device description as a bool; a SOAP fault or
            // network failure is thrown rather than turned into false.
            object[] results = this.Invoke("CheckConnection", new object[] {
                        deviceInfoXml});
            // The cast unboxes results[0], so it requires a boxed bool there; a null value would
            // throw NullReferenceException.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCheckConnection(string deviceInfoXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckConnection", new object[] {
                        deviceInfoXml}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndCheckConnection(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Unboxes the same way as the blocking CheckConnection, after EndInvoke has rethrown
            // any error.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void CheckConnectionAsync(string deviceInfoXml) {
            // Passes a null userState, so the CheckConnectionCompletedEventArgs seen by
            // subscribers has UserState null.
            this.CheckConnectionAsync(deviceInfoXml, null);
        }
        
        /// <remarks/>
        public void CheckConnectionAsync(string deviceInfoXml, object userState) {
            if ((this.CheckConnectionOperationCompleted == null)) {
                this.CheckConnectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckConnectionOperationCompleted);
            }
            // The device XML is the only argument; the bool answer comes back inside
            // CheckConnectionCompletedEventArgs.
            this.InvokeAsync("CheckConnection", new object[] {
                        deviceInfoXml}, this.CheckConnectionOperationCompleted, userState);
        }
        
        private void OnCheckConnectionOperationCompleted(object arg) {
            if ((this.bb != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bb(this, new CheckConnectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/NeedExchangeTerminal", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Alnotor.Warehouse.NeedExchangeState NeedExchangeTerminal(string deviceInfoXml, bool onlyPersonal) {
            // The bool travels as a second wrapped element after the device XML, in signature
            // order.
            object[] results = this.Invoke("NeedExchangeTerminal", new object[] {
                        deviceInfoXml,
                        onlyPersonal});
            // The serializer has already turned the response text into the NeedExchangeState enum;
            // text that matches none of its members fails during deserialization, before this
            // cast.
            return ((Alnotor.Warehouse.NeedExchangeState)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginNeedExchangeTerminal(string deviceInfoXml, bool onlyPersonal, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("NeedExchangeTerminal", new object[] {
                        deviceInfoXml,
                        onlyPersonal}, callback, asyncState);
        }
        
        /// <remarks/>
        public Alnotor.Warehouse.NeedExchangeState EndNeedExchangeTerminal(System.IAsyncResult asyncResult) {
            // Same enum unboxing as the blocking call, done after EndInvoke rethrows any error.
            object[] results = this.EndInvoke(asyncResult);
            return ((Alnotor.Warehouse.NeedExchangeState)(results[0]));
        }
        
        /// <remarks/>
        public void NeedExchangeTerminalAsync(string deviceInfoXml, bool onlyPersonal) {
            // Null userState overload; the flag is forwarded unchanged.
            this.NeedExchangeTerminalAsync(deviceInfoXml, onlyPersonal, null);
        }
        
        /// <remarks/>
        public void NeedExchangeTerminalAsync(string deviceInfoXml, bool onlyPersonal, object userState) {
            if ((this.NeedExchangeTerminalOperationCompleted == null)) {
                this.NeedExchangeTerminalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNeedExchangeTerminalOperationCompleted);
            }
            this.InvokeAsync("NeedExchangeTerminal", new object[] {
                        deviceInfoXml,
                        onlyPersonal}, this.NeedExchangeTerminalOperationCompleted, userState);
        }
        
        private void OnNeedExchangeTerminalOperationCompleted(object arg) {
            if ((this.bc != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers get NeedExchangeTerminalCompletedEventArgs over Results, where slot
                // zero holds the boxed enum value.
                this.bc(this, new NeedExchangeTerminalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetDocumentsForProcessing", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDocumentsForProcessing(string deviceInfoString, bool onlyPersonal) {
            // Same argument shape as NeedExchangeTerminal, device string then the onlyPersonal
            // flag, but the reply is a string rather than an enum.
            object[] results = this.Invoke("GetDocumentsForProcessing", new object[] {
                        deviceInfoString,
                        onlyPersonal});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDocumentsForProcessing(string deviceInfoString, bool onlyPersonal, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDocumentsForProcessing", new object[] {
                        deviceInfoString,
                        onlyPersonal}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDocumentsForProcessing(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDocumentsForProcessingAsync(string deviceInfoString, bool onlyPersonal) {
            this.GetDocumentsForProcessingAsync(deviceInfoString, onlyPersonal, null);
        }
        
        /// <remarks/>
        public void GetDocumentsForProcessingAsync(string deviceInfoString, bool onlyPersonal, object userState) {
            if ((this.GetDocumentsForProcessingOperationCompleted == null)) {
                this.GetDocumentsForProcessingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDocumentsForProcessingOperationCompleted);
            }
            // The flag is boxed into the object array and written as an XML boolean element after
            // the device string.
            this.InvokeAsync("GetDocumentsForProcessing", new object[] {
                        deviceInfoString,
                        onlyPersonal}, this.GetDocumentsForProcessingOperationCompleted, userState);
        }
        
        private void OnGetDocumentsForProcessingOperationCompleted(object arg) {
            if ((this.bd != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bd(this, new GetDocumentsForProcessingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetDocumentForProcessingById", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDocumentForProcessingById(string deviceInfoString, string documentId) {
            // Sends the device string before the document id; swapping them in the array would
            // send each value under the other parameter's element.
            object[] results = this.Invoke("GetDocumentForProcessingById", new object[] {
                        deviceInfoString,
                        documentId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDocumentForProcessingById(string deviceInfoString, string documentId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDocumentForProcessingById", new object[] {
                        deviceInfoString,
                        documentId}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDocumentForProcessingById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDocumentForProcessingByIdAsync(string deviceInfoString, string documentId) {
            // Forwards both strings, in the same order, with a null userState.
            this.GetDocumentForProcessingByIdAsync(deviceInfoString, documentId, null);
        }
        
        /// <remarks/>
        public void GetDocumentForProcessingByIdAsync(string deviceInfoString, string documentId, object userState) {
            if ((this.GetDocumentForProcessingByIdOperationCompleted == null)) {
                this.GetDocumentForProcessingByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDocumentForProcessingByIdOperationCompleted);
            }
            this.InvokeAsync("GetDocumentForProcessingById", new object[] {
                        deviceInfoString,
                        documentId}, this.GetDocumentForProcessingByIdOperationCompleted, userState);
        }
        
        private void OnGetDocumentForProcessingByIdOperationCompleted(object arg) {
            if ((this.be != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Typed args for the by-id fetch carry the Results array, whose slot zero is the
                // document string.
                this.be(this, new GetDocumentForProcessingByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetDocumentByBarcode", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDocumentByBarcode(string barcode, string docTypeName, string deviceInfoString) {
            // Three arguments in signature order: barcode, document type name, device string.
            object[] results = this.Invoke("GetDocumentByBarcode", new object[] {
                        barcode,
                        docTypeName,
                        deviceInfoString});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDocumentByBarcode(string barcode, string docTypeName, string deviceInfoString, System.AsyncCallback callback, object asyncState) {
            // Begin form sending barcode, type name and device string in the same order as the
            // blocking call.
            return this.BeginInvoke("GetDocumentByBarcode", new object[] {
                        barcode,
                        docTypeName,
                        deviceInfoString}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDocumentByBarcode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDocumentByBarcodeAsync(string barcode, string docTypeName, string deviceInfoString) {
            this.GetDocumentByBarcodeAsync(barcode, docTypeName, deviceInfoString, null);
        }
        
        /// <remarks/>
        public void GetDocumentByBarcodeAsync(string barcode, string docTypeName, string deviceInfoString, object userState) {
            if ((this.GetDocumentByBarcodeOperationCompleted == null)) {
                this.GetDocumentByBarcodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDocumentByBarcodeOperationCompleted);
            }
            this.InvokeAsync("GetDocumentByBarcode", new object[] {
                        barcode,
                        docTypeName,
                        deviceInfoString}, this.GetDocumentByBarcodeOperationCompleted, userState);
        }
        
        private void OnGetDocumentByBarcodeOperationCompleted(object arg) {
            if ((this.bf != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // As with the other string-returning operations, subscribers read the returned
                // text from the typed args built over Results.
                this.bf(this, new GetDocumentByBarcodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SubmitDocuments", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] SubmitDocuments(string[] ids, string deviceInfoXml) {
            // ids is sent as a string array, and the reply is also a string array; an empty ids
            // array is still sent as it is, since nothing here checks it.
            object[] results = this.Invoke("SubmitDocuments", new object[] {
                        ids,
                        deviceInfoXml});
            // The cast requires results[0] to be a string array or null; a null reply passes
            // through as null, not as an empty array.
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubmitDocuments(string[] ids, string deviceInfoXml, System.AsyncCallback callback, object asyncState) {
            // The ids array is placed as one element of the argument array, not spread out, so the
            // server receives it as a single array parameter.
            return this.BeginInvoke("SubmitDocuments", new object[] {
                        ids,
                        deviceInfoXml}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndSubmitDocuments(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void SubmitDocumentsAsync(string[] ids, string deviceInfoXml) {
            // Forwards the same ids array reference with a null userState.
            this.SubmitDocumentsAsync(ids, deviceInfoXml, null);
        }
        
        /// <remarks/>
        public void SubmitDocumentsAsync(string[] ids, string deviceInfoXml, object userState) {
            if ((this.SubmitDocumentsOperationCompleted == null)) {
                this.SubmitDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubmitDocumentsOperationCompleted);
            }
            // Places ids in a single slot, as the other forms do; the string array result is
            // delivered through SubmitDocumentsCompletedEventArgs.
            this.InvokeAsync("SubmitDocuments", new object[] {
                        ids,
                        deviceInfoXml}, this.SubmitDocumentsOperationCompleted, userState);
        }
        
        private void OnSubmitDocumentsOperationCompleted(object arg) {
            if ((this.bg != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bg(this, new SubmitDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetDocumentById", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDocumentById(string id) {
            // Takes only the document id, unlike GetDocumentForProcessingById, which also sends
            // the device string.
            object[] results = this.Invoke("GetDocumentById", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetDocumentById(string id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDocumentById", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetDocumentById(System.IAsyncResult asyncResult) {
            // Reads the returned document string after EndInvoke, which rethrows a SOAP fault as
            // SoapException.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDocumentByIdAsync(string id) {
            // Null userState overload for the single-id document fetch.
            this.GetDocumentByIdAsync(id, null);
        }
        
        /// <remarks/>
        public void GetDocumentByIdAsync(string id, object userState) {
            if ((this.GetDocumentByIdOperationCompleted == null)) {
                this.GetDocumentByIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDocumentByIdOperationCompleted);
            }
            // Each GetDocumentByIdAsync call reuses the callback created on first use; its result
            // arrives in GetDocumentByIdCompletedEventArgs.
            this.InvokeAsync("GetDocumentById", new object[] {
                        id}, this.GetDocumentByIdOperationCompleted, userState);
        }
        
        private void OnGetDocumentByIdOperationCompleted(object arg) {
            // Follows the same pattern as the other completion handlers: it raises only if a
            // subscriber exists and passes Results for a typed reply.
            if ((this.bh != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.bh(this, new GetDocumentByIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
