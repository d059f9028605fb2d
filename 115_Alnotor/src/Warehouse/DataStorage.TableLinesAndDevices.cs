/*
 * Client proxy that calls remote SOAP web service operations for sending a message, reading,
 * adding and removing rows of named tables, renaming a table, and working with devices. Each
 * operation comes in up to four forms: a blocking call through Invoke, a Begin/End pair using the
 * IAsyncResult pattern, and an event-based Async call. The Async call finishes through a lazily
 * created SendOrPostCallback and a private completion handler that raises an event. Arguments go
 * out as an object array that must follow the parameter order, and the return value comes back as
 * element 0 of the results array.
 */
namespace Alnotor {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class DataStorage : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The SOAPAction and namespaces must match the service contract. Literal use with the
        /// Wrapped style means the arguments are written as child elements of one element named
        /// after the operation, and those child elements take their names from the C# parameter
        /// names. Renaming a parameter here therefore changes the request XML the server sees.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SendMessage", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendMessage(string text, string sender, string appointment, bool isError, System.DateTime ttl) {
            // Invoke looks up this method's SOAP metadata by the name string, so the string must
            // equal the C# method name exactly. The array elements are matched to the parameters
            // by position. The call blocks until the response arrives or the proxy's Timeout
            // elapses, and a server fault is thrown here as an exception.
            object[] results = this.Invoke("SendMessage", new object[] {
                        text,
                        sender,
                        appointment,
                        isError,
                        ttl});
            // The return value is always element 0 of the results array. A string result can be
            // null, so callers should not assume a non-null text.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The server receives the query (a serialized DocumentQuery) and device strings as plain text,
        /// exactly as given. This proxy does not check or escape them, and the result comes back as a
        /// single string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SelectTableLine", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SelectTableLine(string tableName, string queryXml, string deviceInfoXml) {
            // This has the same three-string shape as SelectTableLines, and only the operation
            // name differs. Putting the wrong name here would still compile but would route the
            // request to the other server operation.
            object[] results = this.Invoke("SelectTableLine", new object[] {
                        tableName,
                        queryXml,
                        deviceInfoXml});
            // The cast only changes the static type. Whatever string the server returned,
            // including null, is handed back unparsed.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Returns at once with a handle that must later be passed to EndSelectTableLine. The
        /// callback may run on a different thread from the caller's, and asyncState comes back as
        /// the handle's AsyncState.
        /// </summary>
        public System.IAsyncResult BeginSelectTableLine(string tableName, string queryXml, string deviceInfoXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SelectTableLine", new object[] {
                        tableName,
                        queryXml,
                        deviceInfoXml}, callback, asyncState);
        }
        
        /// <summary>
        /// Pairs with BeginSelectTableLine. It must receive the IAsyncResult from that call, not
        /// from another Begin method.
        /// </summary>
        public string EndSelectTableLine(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request has not finished yet. A fault raised during the
            // request is thrown here rather than from the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        /// <summary>
        /// Passes a null userState, so completion arguments for this call carry no caller token to
        /// tell it apart from others.
        /// </summary>
        public void SelectTableLineAsync(string tableName, string queryXml, string deviceInfoXml) {
            this.SelectTableLineAsync(tableName, queryXml, deviceInfoXml, null);
        }
        
        /// <summary>
        /// Event-based form: it returns at once, and the result arrives through the
        /// SelectTableLineCompleted event.
        /// </summary>
        public void SelectTableLineAsync(string tableName, string queryXml, string deviceInfoXml, object userState) {
            // The callback delegate is created on the first Async call and reused for every later
            // call on this proxy instance.
            if ((this.SelectTableLineOperationCompleted == null)) {
                this.SelectTableLineOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelectTableLineOperationCompleted);
            }
            // InvokeAsync captures the synchronization context of the calling thread, such as a UI
            // thread, and later posts the callback there. Handlers therefore run on that context
            // rather than on a worker thread. A non-null userState is also the key CancelAsync
            // uses to cancel this call.
            this.InvokeAsync("SelectTableLine", new object[] {
                        tableName,
                        queryXml,
                        deviceInfoXml}, this.SelectTableLineOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the captured context when the request finishes, fails or is cancelled, and turns
        /// the library's generic arguments into the operation-specific event.
        /// </summary>
        private void OnSelectTableLineOperationCompleted(object arg) {
            // The event is checked at completion time, not at start, so a handler attached while
            // the request is in flight still receives the result. If no handler is attached, the
            // result and any Error are dropped without notice.
            if ((this.SelectTableLineCompleted != null)) {
                // The arg value is the InvokeCompletedEventArgs that InvokeAsync hands to the
                // callback, so this cast matches what the library supplies.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole Results array is passed along with Error and Cancelled. A failed or
                // cancelled call still raises the event, so subscribers should check Error and
                // Cancelled before using the result.
                this.SelectTableLineCompleted(this, new SelectTableLineCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same arguments as SelectTableLine but targets its own SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SelectTableLines", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SelectTableLines(string tableName, string queryXml, string deviceInfoXml) {
            // The argument order must stay table name, query, device info to match the signature
            // that Invoke reads.
            object[] results = this.Invoke("SelectTableLines", new object[] {
                        tableName,
                        queryXml,
                        deviceInfoXml});
            // The returned string is handed back unparsed, and it may be null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Returns a handle for EndSelectTableLines. The callback and asyncState behave as they do
        /// for the other Begin methods.
        /// </summary>
        public System.IAsyncResult BeginSelectTableLines(string tableName, string queryXml, string deviceInfoXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SelectTableLines", new object[] {
                        tableName,
                        queryXml,
                        deviceInfoXml}, callback, asyncState);
        }
        
        /// <summary>
        /// EndSelectTableLines must receive the handle from BeginSelectTableLines.
        /// </summary>
        public string EndSelectTableLines(System.IAsyncResult asyncResult) {
            // A fault raised during the request is thrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        public void SelectTableLinesAsync(string tableName, string queryXml, string deviceInfoXml) {
            this.SelectTableLinesAsync(tableName, queryXml, deviceInfoXml, null);
        }
        
        /// <summary>
        /// Uses its own reusable callback field, so completions of this operation and of
        /// SelectTableLine never reach each other's events.
        /// </summary>
        public void SelectTableLinesAsync(string tableName, string queryXml, string deviceInfoXml, object userState) {
            if ((this.SelectTableLinesOperationCompleted == null)) {
                this.SelectTableLinesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelectTableLinesOperationCompleted);
            }
            // The callback is posted to the synchronization context captured here.
            this.InvokeAsync("SelectTableLines", new object[] {
                        tableName,
                        queryXml,
                        deviceInfoXml}, this.SelectTableLinesOperationCompleted, userState);
        }
        
        private void OnSelectTableLinesOperationCompleted(object arg) {
            // With no subscriber attached, the outcome of this call, including errors, is
            // discarded.
            if ((this.SelectTableLinesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled pass through unchanged, so subscribers must check them
                // first.
                this.SelectTableLinesCompleted(this, new SelectTableLinesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Void operation: success is signalled only by the absence of an exception.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/AddTableLines", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddTableLines(string tableName, string rowsXml) {
            // The results array from Invoke is ignored because the operation returns nothing. The
            // rows are sent as one string, in the order table name then rows.
            this.Invoke("AddTableLines", new object[] {
                        tableName,
                        rowsXml});
        }
        
        /// <summary>
        /// Returns a handle that must be passed to EndAddTableLines.
        /// </summary>
        public System.IAsyncResult BeginAddTableLines(string tableName, string rowsXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddTableLines", new object[] {
                        tableName,
                        rowsXml}, callback, asyncState);
        }
        
        /// <summary>
        /// This returns nothing, yet calling it is the only way in this pattern to observe a fault
        /// from the request.
        /// </summary>
        public void EndAddTableLines(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        public void AddTableLinesAsync(string tableName, string rowsXml) {
            this.AddTableLinesAsync(tableName, rowsXml, null);
        }
        
        /// <summary>
        /// The result arrives through AddTableLinesCompleted, and the callback field is created
        /// once and reused.
        /// </summary>
        public void AddTableLinesAsync(string tableName, string rowsXml, object userState) {
            if ((this.AddTableLinesOperationCompleted == null)) {
                this.AddTableLinesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddTableLinesOperationCompleted);
            }
            this.InvokeAsync("AddTableLines", new object[] {
                        tableName,
                        rowsXml}, this.AddTableLinesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises AddTableLinesCompleted only if a handler is attached at the moment of completion.
        /// </summary>
        private void OnAddTableLinesOperationCompleted(object arg) {
            if ((this.AddTableLinesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Plain AsyncCompletedEventArgs is used because there is no result to carry, only
                // Error, Cancelled and the caller's userState.
                this.AddTableLinesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns an int produced by the server. Its meaning is not interpreted in this code.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/RemoveTableLines", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RemoveTableLines(string tableName, string rowsXml) {
            // The arguments are in the order table name then rows, the same shape as AddTableLines
            // but a different operation name.
            object[] results = this.Invoke("RemoveTableLines", new object[] {
                        tableName,
                        rowsXml});
            // (int) is an unboxing cast. It works because the serializer, reading this method's
            // int return type, yields a boxed Int32. Changing the return type without changing the
            // cast would throw InvalidCastException.
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginRemoveTableLines(string tableName, string rowsXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveTableLines", new object[] {
                        tableName,
                        rowsXml}, callback, asyncState);
        }
        
        /// <summary>
        /// Performs the same unboxing as the blocking form, after EndInvoke has rethrown any fault.
        /// </summary>
        public int EndRemoveTableLines(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        public void RemoveTableLinesAsync(string tableName, string rowsXml) {
            this.RemoveTableLinesAsync(tableName, rowsXml, null);
        }
        
        /// <summary>
        /// The result arrives through RemoveTableLinesCompleted, and the callback field is created
        /// once and reused.
        /// </summary>
        public void RemoveTableLinesAsync(string tableName, string rowsXml, object userState) {
            if ((this.RemoveTableLinesOperationCompleted == null)) {
                this.RemoveTableLinesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveTableLinesOperationCompleted);
            }
            this.InvokeAsync("RemoveTableLines", new object[] {
                        tableName,
                        rowsXml}, this.RemoveTableLinesOperationCompleted, userState);
        }
        
        private void OnRemoveTableLinesOperationCompleted(object arg) {
            if ((this.RemoveTableLinesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array is passed on, and the int is at index 0 when the call
                // succeeded.
                this.RemoveTableLinesCompleted(this, new RemoveTableLinesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Void operation. Swapping the two arguments compiles but asks the server to rename in the
        /// opposite direction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/RenameTable", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RenameTable(string oldName, string newName) {
            // The array order must be oldName then newName, matching the signature.
            this.Invoke("RenameTable", new object[] {
                        oldName,
                        newName});
        }
        
        /// <summary>
        /// Returns a handle that must be passed to EndRenameTable.
        /// </summary>
        public System.IAsyncResult BeginRenameTable(string oldName, string newName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenameTable", new object[] {
                        oldName,
                        newName}, callback, asyncState);
        }
        
        /// <summary>
        /// This is where a server fault from the rename surfaces.
        /// </summary>
        public void EndRenameTable(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        public void RenameTableAsync(string oldName, string newName) {
            this.RenameTableAsync(oldName, newName, null);
        }
        
        /// <summary>
        /// The result arrives through RenameTableCompleted, and the callback field is created once
        /// and reused.
        /// </summary>
        public void RenameTableAsync(string oldName, string newName, object userState) {
            if ((this.RenameTableOperationCompleted == null)) {
                this.RenameTableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRenameTableOperationCompleted);
            }
            this.InvokeAsync("RenameTable", new object[] {
                        oldName,
                        newName}, this.RenameTableOperationCompleted, userState);
        }
        
        private void OnRenameTableOperationCompleted(object arg) {
            if ((this.RenameTableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No result is carried, only Error, Cancelled and userState.
                this.RenameTableCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a single device id and returns the server's string unparsed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/CheckLicenseForDevice", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckLicenseForDevice(string deviceId) {
            object[] results = this.Invoke("CheckLicenseForDevice", new object[] {
                        deviceId});
            // The return value is at index 0 and may be null.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckLicenseForDevice(string deviceId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckLicenseForDevice", new object[] {
                        deviceId}, callback, asyncState);
        }
        
        /// <summary>
        /// EndCheckLicenseForDevice must receive the handle from BeginCheckLicenseForDevice.
        /// </summary>
        public string EndCheckLicenseForDevice(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        public void CheckLicenseForDeviceAsync(string deviceId) {
            this.CheckLicenseForDeviceAsync(deviceId, null);
        }
        
        /// <summary>
        /// The result arrives through CheckLicenseForDeviceCompleted, and the callback field is
        /// created once and reused.
        /// </summary>
        public void CheckLicenseForDeviceAsync(string deviceId, object userState) {
            if ((this.CheckLicenseForDeviceOperationCompleted == null)) {
                this.CheckLicenseForDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckLicenseForDeviceOperationCompleted);
            }
            this.InvokeAsync("CheckLicenseForDevice", new object[] {
                        deviceId}, this.CheckLicenseForDeviceOperationCompleted, userState);
        }
        
        private void OnCheckLicenseForDeviceOperationCompleted(object arg) {
            if ((this.CheckLicenseForDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are passed unchanged alongside the Results array.
                this.CheckLicenseForDeviceCompleted(this, new CheckLicenseForDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a device id and returns a bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/IsDeviceRegistered", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsDeviceRegistered(string deviceId) {
            object[] results = this.Invoke("IsDeviceRegistered", new object[] {
                        deviceId});
            // Unboxes to bool. This works because the serializer produces a boxed Boolean for this
            // signature, and a type change here must be matched in both the blocking and End
            // methods.
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIsDeviceRegistered(string deviceId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsDeviceRegistered", new object[] {
                        deviceId}, callback, asyncState);
        }
        
        /// <summary>
        /// Performs the same unboxing as the blocking form, after any fault has been rethrown.
        /// </summary>
        public bool EndIsDeviceRegistered(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        public void IsDeviceRegisteredAsync(string deviceId) {
            this.IsDeviceRegisteredAsync(deviceId, null);
        }
        
        /// <summary>
        /// The result arrives through IsDeviceRegisteredCompleted, and the callback field is
        /// created once and reused.
        /// </summary>
        public void IsDeviceRegisteredAsync(string deviceId, object userState) {
            if ((this.IsDeviceRegisteredOperationCompleted == null)) {
                this.IsDeviceRegisteredOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsDeviceRegisteredOperationCompleted);
            }
            this.InvokeAsync("IsDeviceRegistered", new object[] {
                        deviceId}, this.IsDeviceRegisteredOperationCompleted, userState);
        }
        
        private void OnIsDeviceRegisteredOperationCompleted(object arg) {
            if ((this.IsDeviceRegisteredCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsDeviceRegisteredCompleted(this, new IsDeviceRegisteredCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Void operation taking only the device id. Success means no exception was thrown.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/UnregisterDevice", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UnregisterDevice(string deviceId) {
            this.Invoke("UnregisterDevice", new object[] {
                        deviceId});
        }
        
        public System.IAsyncResult BeginUnregisterDevice(string deviceId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UnregisterDevice", new object[] {
                        deviceId}, callback, asyncState);
        }
        
        /// <summary>
        /// Calling this is how a failure of BeginUnregisterDevice is observed.
        /// </summary>
        public void EndUnregisterDevice(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        public void UnregisterDeviceAsync(string deviceId) {
            this.UnregisterDeviceAsync(deviceId, null);
        }
        
        /// <summary>
        /// The result arrives through UnregisterDeviceCompleted, and the callback field is created
        /// once and reused.
        /// </summary>
        public void UnregisterDeviceAsync(string deviceId, object userState) {
            if ((this.UnregisterDeviceOperationCompleted == null)) {
                this.UnregisterDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnregisterDeviceOperationCompleted);
            }
            this.InvokeAsync("UnregisterDevice", new object[] {
                        deviceId}, this.UnregisterDeviceOperationCompleted, userState);
        }
        
        private void OnUnregisterDeviceOperationCompleted(object arg) {
            if ((this.UnregisterDeviceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No result is carried, only completion status and userState.
                this.UnregisterDeviceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Void operation whose only argument is one string, sent unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SetDeviceInfo", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetDeviceInfo(string deviceInfoXml) {
            this.Invoke("SetDeviceInfo", new object[] {
                        deviceInfoXml});
        }
        
        public System.IAsyncResult BeginSetDeviceInfo(string deviceInfoXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetDeviceInfo", new object[] {
                        deviceInfoXml}, callback, asyncState);
        }
        
        /// <summary>
        /// A server fault from the request is thrown here.
        /// </summary>
        public void EndSetDeviceInfo(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        public void SetDeviceInfoAsync(string deviceInfoXml) {
            this.SetDeviceInfoAsync(deviceInfoXml, null);
        }
        
        /// <summary>
        /// The result arrives through SetDeviceInfoCompleted, and the callback field is created
        /// once and reused.
        /// </summary>
        public void SetDeviceInfoAsync(string deviceInfoXml, object userState) {
            if ((this.SetDeviceInfoOperationCompleted == null)) {
                this.SetDeviceInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDeviceInfoOperationCompleted);
            }
            this.InvokeAsync("SetDeviceInfo", new object[] {
                        deviceInfoXml}, this.SetDeviceInfoOperationCompleted, userState);
        }
        
        private void OnSetDeviceInfoOperationCompleted(object arg) {
            if ((this.SetDeviceInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No result is carried, only Error, Cancelled and userState.
                this.SetDeviceInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This operation takes no arguments and returns the server's string unparsed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetDevices", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDevices() {
            // An empty array is passed because the operation has no parameters, and the result is
            // still at index 0.
            object[] results = this.Invoke("GetDevices", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDevices(System.AsyncCallback callback, object asyncState) {
            // Uses the same empty argument array as the blocking form.
            return this.BeginInvoke("GetDevices", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// EndGetDevices must receive the handle from BeginGetDevices, and any fault is thrown
        /// here.
        /// </summary>
        public string EndGetDevices(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        public void GetDevicesAsync() {
            this.GetDevicesAsync(null);
        }
        
        /// <summary>
        /// The result arrives through GetDevicesCompleted, and the callback field is created once
        /// and reused.
        /// </summary>
        public void GetDevicesAsync(object userState) {
            if ((this.GetDevicesOperationCompleted == null)) {
                this.GetDevicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDevicesOperationCompleted);
            }
            // The callback is posted to the synchronization context captured at this call.
            this.InvokeAsync("GetDevices", new object[0], this.GetDevicesOperationCompleted, userState);
        }
        
        private void OnGetDevicesOperationCompleted(object arg) {
            if ((this.GetDevicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Results array is passed on, and the device string is at index 0 when Error
                // is null.
                this.GetDevicesCompleted(this, new GetDevicesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// None of the completion handlers above raise any of these events. Attaching to them has
        /// no effect on the calls in this class.
        /// </summary>
        public event CalculateTreeProductsCompletedEventHandler CalculateTreeProductsCompleted;
        
        public event GetTreeProductsCompletedEventHandler GetTreeProductsCompleted;
        
        public event GetClassificatorsBookCompletedEventHandler GetClassificatorsBookCompleted;
        
        public event SetClassificatorsBookCompletedEventHandler SetClassificatorsBookCompleted;
        
        public event GetAvailableLabelNamesCompletedEventHandler GetAvailableLabelNamesCompleted;

        public event RemoveLabelCompletedEventHandler RemoveLabelCompleted;
        
        public event GetLabelTemplateCompletedEventHandler GetLabelTemplateCompleted;
        
        public event SetLabelTemplateCompletedEventHandler SetLabelTemplateCompleted;
        
        public event SetLabelTemplatesCompletedEventHandler SetLabelTemplatesCompleted;
        
        public event GetPrintersBookCompletedEventHandler GetPrintersBookCompleted;
        
        public event SetPrintersBookCompletedEventHandler SetPrintersBookCompleted;
    }
}
