#pragma warning disable 1591

namespace Alnotor
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    public partial class DataStorage : System.Web.Services.Protocols.SoapHttpClientProtocol, Alnotor.Security.IUserAuthenticateClient {

        /// <summary>
        /// Each event here is named after a remote operation plus Completed and has its own handler
        /// delegate type, so a subscriber receives arguments that belong to that one operation.
        /// </summary>
        public event RemoveCustomAppInstanceSettingsValueCompletedEventHandler RemoveCustomAppInstanceSettingsValueCompleted;

        public event RemoveCustomAppInstanceSettingsListValueCompletedEventHandler RemoveCustomAppInstanceSettingsListValueCompleted;

        public event ResetCustomAppInstanceSettingsToDefaultCompletedEventHandler ResetCustomAppInstanceSettingsToDefaultCompleted;

        public event SetCustomAppInstanceSettingsPartialListCompletedEventHandler SetCustomAppInstanceSettingsPartialListCompleted;

        public event UndoCustomAppInstanceSettingsChangesCompletedEventHandler UndoCustomAppInstanceSettingsChangesCompleted;

        public event SaveCustomAppInstanceSettingsChangesCompletedEventHandler SaveCustomAppInstanceSettingsChangesCompleted;

        public event BeginUploadProductsCompletedEventHandler BeginUploadProductsCompleted;

        public event UploadProductsCompletedEventHandler UploadProductsCompleted;

        public event ResetUploadProductsCompletedEventHandler ResetUploadProductsCompleted;

        public event EndUploadProductsCompletedEventHandler EndUploadProductsCompleted;

        public event GetProductByIdExtendedCompletedEventHandler GetProductByIdExtendedCompleted;

        public event GetPackingByIdCompletedEventHandler GetPackingByIdCompleted;

        public event GetProductByIdsCompletedEventHandler GetProductByIdsCompleted;

        public event GetProductsByIdsCompletedEventHandler GetProductsByIdsCompleted;

        public event GetProductsByIdentityCompletedEventHandler GetProductsByIdentityCompleted;

        public event FindProductsPackedCompletedEventHandler FindProductsPackedCompleted;

        public event FindProductsAnyPropContainsWordCompletedEventHandler FindProductsAnyPropContainsWordCompleted;

        public event FindProductsByPropCompletedEventHandler FindProductsByPropCompleted;

        public event BeginGetProductsBookZipCompletedEventHandler BeginGetProductsBookZipCompleted;

        public event EndGetProductsBookZipCompletedEventHandler EndGetProductsBookZipCompleted;

        public event SHAcceptInDocumentCompletedEventHandler SHAcceptInDocumentCompleted;

        public event SHDeleteFromDocumentCompletedEventHandler SHDeleteFromDocumentCompleted;

        public event SHOpenServerHostedDocumentCompletedEventHandler SHOpenServerHostedDocumentCompleted;

        public event SHCloseServerHostedDocumentCompletedEventHandler SHCloseServerHostedDocumentCompleted;

        public event SHGetFieldValueCompletedEventHandler SHGetFieldValueCompleted;

        public event SHSetFieldValueCompletedEventHandler SHSetFieldValueCompleted;

        public event SHInvokeMethodCompletedEventHandler SHInvokeMethodCompleted;

        public event SHSelectLinesCompletedEventHandler SHSelectLinesCompleted;

        public event SHSelectLineCompletedEventHandler SHSelectLineCompleted;

        public event SHGetLinesFromSelectionCompletedEventHandler SHGetLinesFromSelectionCompleted;

        public event GetDocumentForProcessingByIdInZipCompletedEventHandler GetDocumentForProcessingByIdInZipCompleted;

        public event SetDocumentFromTerminalCompletedEventHandler SetDocumentFromTerminalCompleted;

        public event ChangeDeviceNameCompletedEventHandler ChangeDeviceNameCompleted;

        public event AddLicenseCompletedEventHandler AddLicenseCompleted;

        public event LicenseFileExistsCompletedEventHandler LicenseFileExistsCompleted;

        public event GetLicenseInfoForAppCompletedEventHandler GetLicenseInfoForAppCompleted;

        public event SendMessageCompletedEventHandler SendMessageCompleted;

        public event MessageReadedCompletedEventHandler MessageReadedCompleted;

        public event MessagesDeliveredCompletedEventHandler MessagesDeliveredCompleted;

        public event TestWebConfigParametersCompletedEventHandler TestWebConfigParametersCompleted;

        public event GetCellsCompletedEventHandler GetCellsCompleted;

        public event BeginUploadCellsCompletedEventHandler BeginUploadCellsCompleted;

        public event UploadCellsCompletedEventHandler UploadCellsCompleted;

        public event EndUploadCellsCompletedEventHandler EndUploadCellsCompleted;

        public event ResetUploadCellsCompletedEventHandler ResetUploadCellsCompleted;

        public event SupplyCellsRowsDataCompletedEventHandler SupplyCellsRowsDataCompleted;

        public event GetCellsRowsCountCompletedEventHandler GetCellsRowsCountCompleted;

        public event RemoveCellsByIdsCompletedEventHandler RemoveCellsByIdsCompleted;

        public event RemoveCellsByBarcodesCompletedEventHandler RemoveCellsByBarcodesCompleted;

        public event GetCellsByIdentityCompletedEventHandler GetCellsByIdentityCompleted;

        public event GetCellByIdCompletedEventHandler GetCellByIdCompleted;

        public event GetClientDataMiniCompletedEventHandler GetClientDataMiniCompleted;

        public event GetClientDataCompletedEventHandler GetClientDataCompleted;

        public event GetCollectionFullCompletedEventHandler GetCollectionFullCompleted;

        public event GetCollectionCompletedEventHandler GetCollectionCompleted;

        public event CollectionCreateCompletedEventHandler CollectionCreateCompleted;

        public event CollectionInvokeCompletedEventHandler CollectionInvokeCompleted;

        public event GetCollectionIndexOfCompletedEventHandler GetCollectionIndexOfCompleted;

        public event GetCollectionContainsCompletedEventHandler GetCollectionContainsCompleted;

        public event GetCollectionItemsCompletedEventHandler GetCollectionItemsCompleted;

        public event PublishCompletedEventHandler PublishCompleted;

        public event GetLabelTemplatesAsZipCompletedEventHandler GetLabelTemplatesAsZipCompleted;

        public event GetEnvironmentThingsAsZipCompletedEventHandler GetEnvironmentThingsAsZipCompleted;

        public event GetLicenseFilesForDeviceCompletedEventHandler GetLicenseFilesForDeviceCompleted;

        public event DisposeServiceCompletedEventHandler DisposeServiceCompleted;

        public event SetOperationCompletedEventHandler SetOperationCompleted;

        public event SetAuthorizationCompletedEventHandler SetAuthorizationCompleted;

        public event GetAuthorizationCompletedEventHandler GetAuthorizationCompleted;

        public event GetCashRegistersBookCompletedEventHandler GetCashRegistersBookCompleted;

        public event GetSystemPrinterNamesCompletedEventHandler GetSystemPrinterNamesCompleted;

        public event SetCashRegistersBookCompletedEventHandler SetCashRegistersBookCompleted;

        public event GetPrintersInfoCompletedEventHandler GetPrintersInfoCompleted;

        public event PrintLabelTemplateCompletedEventHandler PrintLabelTemplateCompleted;

        public event SaveRegistryKeyForPrintersCompletedEventHandler SaveRegistryKeyForPrintersCompleted;

        public event GetConnectorCompletedEventHandler GetConnectorCompleted;

        public event AddConnectorCompletedEventHandler AddConnectorCompleted;

        public event SetServerEventCompletedEventHandler SetServerEventCompleted;

        public event SetServerTasksBookCompletedEventHandler SetServerTasksBookCompleted;

        public event GetServerTasksBookCompletedEventHandler GetServerTasksBookCompleted;

        public event RunServerTaskCompletedEventHandler RunServerTaskCompleted;

        public event EnableServerTaskCompletedEventHandler EnableServerTaskCompleted;

        public event DisableServerTaskCompletedEventHandler DisableServerTaskCompleted;

        public event IsRemoteEventSubscribedCompletedEventHandler IsRemoteEventSubscribedCompleted;

        public event ConnectInvokeDebugCompletedEventHandler ConnectInvokeDebugCompleted;

        public event DisconnectInvokeDebugCompletedEventHandler DisconnectInvokeDebugCompleted;

        public event GetInvokeDebugCallCompletedEventHandler GetInvokeDebugCallCompleted;

        public event SetInvokeDebugResultCompletedEventHandler SetInvokeDebugResultCompleted;

        public event InvokeServerEventCompletedEventHandler InvokeServerEventCompleted;

        public event GetPalletsCompletedEventHandler GetPalletsCompleted;

        public event SetPalletsCompletedEventHandler SetPalletsCompleted;

        public event GetTimeZoneCompletedEventHandler GetTimeZoneCompleted;

        public event GetDocumentIdsForProcessingCompletedEventHandler GetDocumentIdsForProcessingCompleted;


        /// <summary>
        /// The attribute ties this method to a SOAP action and to request and response namespaces.
        /// Wrapped parameter style puts the parameters inside one wrapper element named after the
        /// operation, and by default each parameter's name becomes its element name. Renaming a
        /// parameter therefore changes the message sent over the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SHGetLineIndexFromSelection", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Int32 SHGetLineIndexFromSelection(string uid, string lineuid, string deviceInfoXml) {
            // Invoke finds this method by the name given as a string and reads the attribute
            // above, so the string must match the C# method name exactly. The values in the array
            // must follow the order of the parameters.
            object[] results = this.Invoke("SHGetLineIndexFromSelection", new object[] {
                        uid,
                        lineuid,
                        deviceInfoXml});
            // results[0] holds the deserialized return value. Unboxing it needs a boxed Int32; if
            // it is null or of another type, the cast throws instead of returning a default.
            return ((System.Int32)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so the completion arguments carry no token and a handler cannot
        /// tell overlapping calls of this operation apart.
        /// </summary>
        public void SHGetLineIndexFromSelectionAsync(string uid, string lineuid, string deviceInfoXml) {
            this.SHGetLineIndexFromSelectionAsync(uid, lineuid, deviceInfoXml, null);
        }
        
        /// <summary>
        /// userState goes to the server call untouched and comes back as UserState in the
        /// completion arguments, which lets one handler match replies to requests. The base class
        /// also uses it to identify the pending call when CancelAsync is used.
        /// </summary>
        public void SHGetLineIndexFromSelectionAsync(string uid, string lineuid, string deviceInfoXml, object userState) {
            // The callback delegate is built the first time this method runs and is reused by
            // every later asynchronous call of this operation.
            if ((this.SHGetLineIndexFromSelectionOperationCompleted == null)) {
                this.SHGetLineIndexFromSelectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSHGetLineIndexFromSelectionOperationCompleted);
            }
            // InvokeAsync returns at once. The base class captures the current synchronization
            // context through an AsyncOperation, so under a UI context the completion callback
            // runs on the thread that started the call.
            this.InvokeAsync("SHGetLineIndexFromSelection", new object[] {
                        uid,
                        lineuid,
                        deviceInfoXml}, this.SHGetLineIndexFromSelectionOperationCompleted, userState);
        }
        
        /// <summary>
        /// arg is always the InvokeCompletedEventArgs built by the base class. With no subscriber
        /// the method does nothing, so the result and any error from that call are dropped without
        /// notice.
        /// </summary>
        private void OnSHGetLineIndexFromSelectionOperationCompleted(object arg) {
            if ((this.SHGetLineIndexFromSelectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The raw Results array is passed on along with Error, Cancelled and UserState,
                // and the typed argument class reads the return value from it.
                this.SHGetLineIndexFromSelectionCompleted(this, new SHGetLineIndexFromSelectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// A void operation: Invoke still returns an array, but it is not used. An error reply from
        /// the server surfaces as a SoapException thrown from Invoke, so callers see failures as
        /// exceptions rather than as a return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SHLock", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SHLock(string[] uids, string deviceInfoXml) {
            // uids is serialized as a repeated sequence of elements inside the wrapper, followed
            // by deviceInfoXml, matching the parameter order.
            this.Invoke("SHLock", new object[] {
                        uids,
                        deviceInfoXml});
        }
        
        public void SHLockAsync(string[] uids, string deviceInfoXml) {
            this.SHLockAsync(uids, deviceInfoXml, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup and userState rules as the other Async overloads; only the
        /// operation name and arguments differ.
        /// </summary>
        public void SHLockAsync(string[] uids, string deviceInfoXml, object userState) {
            if ((this.SHLockOperationCompleted == null)) {
                this.SHLockOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSHLockOperationCompleted);
            }
            this.InvokeAsync("SHLock", new object[] {
                        uids,
                        deviceInfoXml}, this.SHLockOperationCompleted, userState);
        }
        
        /// <summary>
        /// No Results are read because the operation returns nothing; success is signalled only by
        /// Error being null and Cancelled being false.
        /// </summary>
        private void OnSHLockOperationCompleted(object arg) {
            if ((this.SHLockCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Uses the plain AsyncCompletedEventArgs, since there is no return value to carry.
                this.SHLockCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same arguments in the same order as SHLock, so a caller can pass the same uid
        /// array and device info to both.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SHUnlock", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SHUnlock(string[] uids, string deviceInfoXml) {
            // As with SHLock, the reply array is ignored and only an exception signals failure.
            this.Invoke("SHUnlock", new object[] {
                        uids,
                        deviceInfoXml});
        }
        
        public void SHUnlockAsync(string[] uids, string deviceInfoXml) {
            this.SHUnlockAsync(uids, deviceInfoXml, null);
        }
        
        /// <summary>
        /// The cached callback field is separate from SHLock's, so each operation routes its
        /// completions to its own handler.
        /// </summary>
        public void SHUnlockAsync(string[] uids, string deviceInfoXml, object userState) {
            if ((this.SHUnlockOperationCompleted == null)) {
                this.SHUnlockOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSHUnlockOperationCompleted);
            }
            this.InvokeAsync("SHUnlock", new object[] {
                        uids,
                        deviceInfoXml}, this.SHUnlockOperationCompleted, userState);
        }
        
        /// <summary>
        /// The handler only fires if something is attached to SHUnlockCompleted at the moment the
        /// call ends; attaching later does not replay the outcome.
        /// </summary>
        private void OnSHUnlockOperationCompleted(object arg) {
            if ((this.SHUnlockCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SHUnlockCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Four string parameters go out in this order. argsXml and deviceInfoXml are strings, so
        /// their XML travels as escaped text content of their elements, not as nested elements, and
        /// the server must parse them itself.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SHExecuteOperation", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SHExecuteOperation(string documentId, string operationName, string argsXml, string deviceInfoXml) {
            // The name string and the order of the array entries must match the method signature,
            // because Invoke relies on both.
            object[] results = this.Invoke("SHExecuteOperation", new object[] {
                        documentId,
                        operationName,
                        argsXml,
                        deviceInfoXml});
            // A reference cast of null gives null without error, so a missing return element
            // reaches the caller as null and not as an exception.
            return ((string)(results[0]));
        }
        
        public void SHExecuteOperationAsync(string documentId, string operationName, string argsXml, string deviceInfoXml) {
            this.SHExecuteOperationAsync(documentId, operationName, argsXml, deviceInfoXml, null);
        }
        
        /// <summary>
        /// As in the other operations, userState is returned unchanged in the completion arguments
        /// so the handler can match the reply.
        /// </summary>
        public void SHExecuteOperationAsync(string documentId, string operationName, string argsXml, string deviceInfoXml, object userState) {
            if ((this.SHExecuteOperationOperationCompleted == null)) {
                this.SHExecuteOperationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSHExecuteOperationOperationCompleted);
            }
            // The array passes the four arguments in parameter order, the same order the blocking
            // form uses.
            this.InvokeAsync("SHExecuteOperation", new object[] {
                        documentId,
                        operationName,
                        argsXml,
                        deviceInfoXml}, this.SHExecuteOperationOperationCompleted, userState);
        }
        
        /// <summary>
        /// The typed argument class receives the Results array; the string result is read from it.
        /// </summary>
        private void OnSHExecuteOperationOperationCompleted(object arg) {
            if ((this.SHExecuteOperationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SHExecuteOperationCompleted(this, new SHExecuteOperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Three strings in order: table name, property name, device info XML. The result comes
        /// back as a single string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetTablePropertyValue", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTablePropertyValue(string tableName, string propertyName, string deviceInfoXml) {
            object[] results = this.Invoke("GetTablePropertyValue", new object[] {
                        tableName,
                        propertyName,
                        deviceInfoXml});
            // As with the other string results, a null element comes back as null.
            return ((string)(results[0]));
        }
        
        public void GetTablePropertyValueAsync(string tableName, string propertyName, string deviceInfoXml) {
            this.GetTablePropertyValueAsync(tableName, propertyName, deviceInfoXml, null);
        }
        
        /// <summary>
        /// The callback field is filled on first use and reused afterwards.
        /// </summary>
        public void GetTablePropertyValueAsync(string tableName, string propertyName, string deviceInfoXml, object userState) {
            if ((this.GetTablePropertyValueOperationCompleted == null)) {
                this.GetTablePropertyValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTablePropertyValueOperationCompleted);
            }
            this.InvokeAsync("GetTablePropertyValue", new object[] {
                        tableName,
                        propertyName,
                        deviceInfoXml}, this.GetTablePropertyValueOperationCompleted, userState);
        }
        
        /// <summary>
        /// A completion with no subscriber is discarded, including any Error it carries.
        /// </summary>
        private void OnGetTablePropertyValueOperationCompleted(object arg) {
            if ((this.GetTablePropertyValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTablePropertyValueCompleted(this, new GetTablePropertyValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike most operations in this file, this one sends no device info, only the table name,
        /// so the request wrapper has a single child element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetDocumentTableInfo", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDocumentTableInfo(string tableName) {
            object[] results = this.Invoke("GetDocumentTableInfo", new object[] {
                        tableName});
            // Returns element zero of the reply as a string.
            return ((string)(results[0]));
        }
        
        public void GetDocumentTableInfoAsync(string tableName) {
            this.GetDocumentTableInfoAsync(tableName, null);
        }
        
        /// <summary>
        /// Same asynchronous pattern: lazy delegate, then InvokeAsync with the caller's userState.
        /// </summary>
        public void GetDocumentTableInfoAsync(string tableName, object userState) {
            if ((this.GetDocumentTableInfoOperationCompleted == null)) {
                this.GetDocumentTableInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDocumentTableInfoOperationCompleted);
            }
            this.InvokeAsync("GetDocumentTableInfo", new object[] {
                        tableName}, this.GetDocumentTableInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards Results so the typed argument class can return the string reply.
        /// </summary>
        private void OnGetDocumentTableInfoOperationCompleted(object arg) {
            if ((this.GetDocumentTableInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDocumentTableInfoCompleted(this, new GetDocumentTableInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the whole infos string as one element and returns nothing; failures show up only
        /// as exceptions from Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SetTablesInfo", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetTablesInfo(string infos) {
            this.Invoke("SetTablesInfo", new object[] {
                        infos});
        }
        
        public void SetTablesInfoAsync(string infos) {
            this.SetTablesInfoAsync(infos, null);
        }
        
        /// <summary>
        /// userState is echoed back in the completion arguments and nowhere else.
        /// </summary>
        public void SetTablesInfoAsync(string infos, object userState) {
            if ((this.SetTablesInfoOperationCompleted == null)) {
                this.SetTablesInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetTablesInfoOperationCompleted);
            }
            this.InvokeAsync("SetTablesInfo", new object[] {
                        infos}, this.SetTablesInfoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion here is routed through bz, not through a named Completed event. When bz is
        /// non-null it is called with this client and an AsyncCompletedEventArgs carrying Error,
        /// Cancelled and UserState; when it is null the outcome is dropped.
        /// </summary>
        private void OnSetTablesInfoOperationCompleted(object arg) {
            if ((this.bz != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No Results are passed on, since SetTablesInfo returns nothing.
                this.bz(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a table as one XML string and returns nothing, so success is known only when no
        /// exception is thrown.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SetTable", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetTable(string tableXml) {
            // The single-element array matches the single tableXml parameter.
            this.Invoke("SetTable", new object[] {
                        tableXml});
        }
        
        public void SetTableAsync(string tableXml) {
            this.SetTableAsync(tableXml, null);
        }
        
        /// <summary>
        /// The callback delegate is created once and kept in SetTableOperationCompleted.
        /// </summary>
        public void SetTableAsync(string tableXml, object userState) {
            if ((this.SetTableOperationCompleted == null)) {
                this.SetTableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetTableOperationCompleted);
            }
            this.InvokeAsync("SetTable", new object[] {
                        tableXml}, this.SetTableOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for SetTable is passed to ca, but only when ca is non-null. The arguments
        /// carry Error, Cancelled and UserState, and no result.
        /// </summary>
        private void OnSetTableOperationCompleted(object arg) {
            if ((this.ca != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ca(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a table name and returns the table as a string. A null reply element becomes null
        /// for the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetTable", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTable(string tableName) {
            // The name string must match this method's name for Invoke to find the attribute
            // metadata.
            object[] results = this.Invoke("GetTable", new object[] {
                        tableName});
            return ((string)(results[0]));
        }
        
        public void GetTableAsync(string tableName) {
            this.GetTableAsync(tableName, null);
        }
        
        /// <summary>
        /// Same lazy callback creation and userState echo as the other Async overloads.
        /// </summary>
        public void GetTableAsync(string tableName, object userState) {
            if ((this.GetTableOperationCompleted == null)) {
                this.GetTableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTableOperationCompleted);
            }
            this.InvokeAsync("GetTable", new object[] {
                        tableName}, this.GetTableOperationCompleted, userState);
        }
        
        /// <summary>
        /// The outcome of GetTable goes to cb when cb is non-null. Results are passed so the typed
        /// argument class can expose the returned string.
        /// </summary>
        private void OnGetTableOperationCompleted(object arg) {
            if ((this.cb != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cb(this, new GetTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a table name and returns its version as a string. The caller receives the server's
        /// text as it is, with no parsing.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetTableVersion", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTableVersion(string tableName) {
            // Invoke returns the reply parts, and element zero is the version string.
            object[] results = this.Invoke("GetTableVersion", new object[] {
                        tableName});
            return ((string)(results[0]));
        }
        
        public void GetTableVersionAsync(string tableName) {
            this.GetTableVersionAsync(tableName, null);
        }
        
        /// <summary>
        /// The callback delegate is built on the first asynchronous call and reused after that.
        /// </summary>
        public void GetTableVersionAsync(string tableName, object userState) {
            if ((this.GetTableVersionOperationCompleted == null)) {
                this.GetTableVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTableVersionOperationCompleted);
            }
            this.InvokeAsync("GetTableVersion", new object[] {
                        tableName}, this.GetTableVersionOperationCompleted, userState);
        }
        
        /// <summary>
        /// The outcome of GetTableVersion goes to cc when cc is non-null, carrying Results, Error,
        /// Cancelled and UserState; otherwise it is discarded.
        /// </summary>
        private void OnGetTableVersionOperationCompleted(object arg) {
            if ((this.cc != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cc(this, new GetTableVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
