namespace Alnotor.Warehouse {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpdateServiceSoap", Namespace="http://alnotor.ru/EasyWarehouse")]
    public class UpdateService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetUpdateAtDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateAtDateStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback NeedUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback NeedUpdateStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestUpdateDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestUpdateDateStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllUpdateInfoForAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllUpdateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllUpdateInfoForAppStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveUpdatesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public UpdateService() {
            this.Url = "http://localhost/Alnotor.Warehouse.DataService/UpdateService.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event GetUpdateAtDateCompletedEventHandler GetUpdateAtDateCompleted;
        
        public event GetUpdateAtDateStrCompletedEventHandler GetUpdateAtDateStrCompleted;
        
        public event GetUpdateCompletedEventHandler GetUpdateCompleted;
        
        public event NeedUpdateCompletedEventHandler NeedUpdateCompleted;
        
        public event NeedUpdateStrCompletedEventHandler NeedUpdateStrCompleted;
        
        public event GetLatestUpdateDateCompletedEventHandler GetLatestUpdateDateCompleted;
        
        public event GetLatestUpdateDateStrCompletedEventHandler GetLatestUpdateDateStrCompleted;
        
        public event GetUpdateInfoCompletedEventHandler GetUpdateInfoCompleted;
        
        public event GetAllUpdateInfoForAppCompletedEventHandler GetAllUpdateInfoForAppCompleted;
        
        public event GetAllUpdateInfoCompletedEventHandler GetAllUpdateInfoCompleted;
        
        public event GetAllUpdateInfoForAppStrCompletedEventHandler GetAllUpdateInfoForAppStrCompleted;
        
        public event SetUpdateCompletedEventHandler SetUpdateCompleted;
        
        public event RemoveUpdatesCompletedEventHandler RemoveUpdatesCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetUpdateAtDate", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateData GetUpdateAtDate(string appName, System.DateTime lastDate) {
            object[] results = this.Invoke("GetUpdateAtDate", new object[] {
                        appName,
                        lastDate});
            return ((UpdateData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUpdateAtDate(string appName, System.DateTime lastDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdateAtDate", new object[] {
                        appName,
                        lastDate}, callback, asyncState);
        }
        
        public UpdateData EndGetUpdateAtDate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateData)(results[0]));
        }
        
        public void GetUpdateAtDateAsync(string appName, System.DateTime lastDate) {
            this.GetUpdateAtDateAsync(appName, lastDate, null);
        }
        
        public void GetUpdateAtDateAsync(string appName, System.DateTime lastDate, object userState) {
            if ((this.GetUpdateAtDateOperationCompleted == null)) {
                this.GetUpdateAtDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateAtDateOperationCompleted);
            }
            this.InvokeAsync("GetUpdateAtDate", new object[] {
                        appName,
                        lastDate}, this.GetUpdateAtDateOperationCompleted, userState);
        }
        
        private void OnGetUpdateAtDateOperationCompleted(object arg) {
            if ((this.GetUpdateAtDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateAtDateCompleted(this, new GetUpdateAtDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetUpdateAtDateStr", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateDataStr GetUpdateAtDateStr(string appName, string lastDateStr) {
            object[] results = this.Invoke("GetUpdateAtDateStr", new object[] {
                        appName,
                        lastDateStr});
            return ((UpdateDataStr)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUpdateAtDateStr(string appName, string lastDateStr, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdateAtDateStr", new object[] {
                        appName,
                        lastDateStr}, callback, asyncState);
        }
        
        public UpdateDataStr EndGetUpdateAtDateStr(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateDataStr)(results[0]));
        }
        
        public void GetUpdateAtDateStrAsync(string appName, string lastDateStr) {
            this.GetUpdateAtDateStrAsync(appName, lastDateStr, null);
        }
        
        public void GetUpdateAtDateStrAsync(string appName, string lastDateStr, object userState) {
            if ((this.GetUpdateAtDateStrOperationCompleted == null)) {
                this.GetUpdateAtDateStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateAtDateStrOperationCompleted);
            }
            this.InvokeAsync("GetUpdateAtDateStr", new object[] {
                        appName,
                        lastDateStr}, this.GetUpdateAtDateStrOperationCompleted, userState);
        }
        
        private void OnGetUpdateAtDateStrOperationCompleted(object arg) {
            if ((this.GetUpdateAtDateStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateAtDateStrCompleted(this, new GetUpdateAtDateStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetUpdate", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateData GetUpdate(string appName) {
            object[] results = this.Invoke("GetUpdate", new object[] {
                        appName});
            return ((UpdateData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUpdate(string appName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdate", new object[] {
                        appName}, callback, asyncState);
        }
        
        public UpdateData EndGetUpdate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateData)(results[0]));
        }
        
        public void GetUpdateAsync(string appName) {
            this.GetUpdateAsync(appName, null);
        }
        
        public void GetUpdateAsync(string appName, object userState) {
            if ((this.GetUpdateOperationCompleted == null)) {
                this.GetUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateOperationCompleted);
            }
            this.InvokeAsync("GetUpdate", new object[] {
                        appName}, this.GetUpdateOperationCompleted, userState);
        }
        
        private void OnGetUpdateOperationCompleted(object arg) {
            if ((this.GetUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateCompleted(this, new GetUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/NeedUpdate", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool NeedUpdate(string appName, System.DateTime lastDate) {
            object[] results = this.Invoke("NeedUpdate", new object[] {
                        appName,
                        lastDate});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginNeedUpdate(string appName, System.DateTime lastDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("NeedUpdate", new object[] {
                        appName,
                        lastDate}, callback, asyncState);
        }
        
        public bool EndNeedUpdate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void NeedUpdateAsync(string appName, System.DateTime lastDate) {
            this.NeedUpdateAsync(appName, lastDate, null);
        }
        
        public void NeedUpdateAsync(string appName, System.DateTime lastDate, object userState) {
            if ((this.NeedUpdateOperationCompleted == null)) {
                this.NeedUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNeedUpdateOperationCompleted);
            }
            this.InvokeAsync("NeedUpdate", new object[] {
                        appName,
                        lastDate}, this.NeedUpdateOperationCompleted, userState);
        }
        
        private void OnNeedUpdateOperationCompleted(object arg) {
            if ((this.NeedUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.NeedUpdateCompleted(this, new NeedUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/NeedUpdateStr", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool NeedUpdateStr(string appName, string lastDateStr) {
            object[] results = this.Invoke("NeedUpdateStr", new object[] {
                        appName,
                        lastDateStr});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginNeedUpdateStr(string appName, string lastDateStr, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("NeedUpdateStr", new object[] {
                        appName,
                        lastDateStr}, callback, asyncState);
        }
        
        public bool EndNeedUpdateStr(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void NeedUpdateStrAsync(string appName, string lastDateStr) {
            this.NeedUpdateStrAsync(appName, lastDateStr, null);
        }
        
        public void NeedUpdateStrAsync(string appName, string lastDateStr, object userState) {
            if ((this.NeedUpdateStrOperationCompleted == null)) {
                this.NeedUpdateStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNeedUpdateStrOperationCompleted);
            }
            this.InvokeAsync("NeedUpdateStr", new object[] {
                        appName,
                        lastDateStr}, this.NeedUpdateStrOperationCompleted, userState);
        }
        
        private void OnNeedUpdateStrOperationCompleted(object arg) {
            if ((this.NeedUpdateStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.NeedUpdateStrCompleted(this, new NeedUpdateStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetLatestUpdateDate", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetLatestUpdateDate(string appName) {
            object[] results = this.Invoke("GetLatestUpdateDate", new object[] {
                        appName});
            return ((System.DateTime)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLatestUpdateDate(string appName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLatestUpdateDate", new object[] {
                        appName}, callback, asyncState);
        }
        
        public System.DateTime EndGetLatestUpdateDate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.DateTime)(results[0]));
        }
        
        public void GetLatestUpdateDateAsync(string appName) {
            this.GetLatestUpdateDateAsync(appName, null);
        }
        
        public void GetLatestUpdateDateAsync(string appName, object userState) {
            if ((this.GetLatestUpdateDateOperationCompleted == null)) {
                this.GetLatestUpdateDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestUpdateDateOperationCompleted);
            }
            this.InvokeAsync("GetLatestUpdateDate", new object[] {
                        appName}, this.GetLatestUpdateDateOperationCompleted, userState);
        }
        
        private void OnGetLatestUpdateDateOperationCompleted(object arg) {
            if ((this.GetLatestUpdateDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLatestUpdateDateCompleted(this, new GetLatestUpdateDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetLatestUpdateDateStr", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLatestUpdateDateStr(string appName) {
            object[] results = this.Invoke("GetLatestUpdateDateStr", new object[] {
                        appName});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLatestUpdateDateStr(string appName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLatestUpdateDateStr", new object[] {
                        appName}, callback, asyncState);
        }
        
        public string EndGetLatestUpdateDateStr(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetLatestUpdateDateStrAsync(string appName) {
            this.GetLatestUpdateDateStrAsync(appName, null);
        }
        
        public void GetLatestUpdateDateStrAsync(string appName, object userState) {
            if ((this.GetLatestUpdateDateStrOperationCompleted == null)) {
                this.GetLatestUpdateDateStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestUpdateDateStrOperationCompleted);
            }
            this.InvokeAsync("GetLatestUpdateDateStr", new object[] {
                        appName}, this.GetLatestUpdateDateStrOperationCompleted, userState);
        }
        
        private void OnGetLatestUpdateDateStrOperationCompleted(object arg) {
            if ((this.GetLatestUpdateDateStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLatestUpdateDateStrCompleted(this, new GetLatestUpdateDateStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetUpdateInfo", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateData[] GetUpdateInfo(string appName, System.DateTime lastDate) {
            object[] results = this.Invoke("GetUpdateInfo", new object[] {
                        appName,
                        lastDate});
            return ((UpdateData[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetUpdateInfo(string appName, System.DateTime lastDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUpdateInfo", new object[] {
                        appName,
                        lastDate}, callback, asyncState);
        }
        
        public UpdateData[] EndGetUpdateInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateData[])(results[0]));
        }
        
        public void GetUpdateInfoAsync(string appName, System.DateTime lastDate) {
            this.GetUpdateInfoAsync(appName, lastDate, null);
        }
        
        public void GetUpdateInfoAsync(string appName, System.DateTime lastDate, object userState) {
            if ((this.GetUpdateInfoOperationCompleted == null)) {
                this.GetUpdateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateInfoOperationCompleted);
            }
            this.InvokeAsync("GetUpdateInfo", new object[] {
                        appName,
                        lastDate}, this.GetUpdateInfoOperationCompleted, userState);
        }
        
        private void OnGetUpdateInfoOperationCompleted(object arg) {
            if ((this.GetUpdateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateInfoCompleted(this, new GetUpdateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetAllUpdateInfoForApp", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateData[] GetAllUpdateInfoForApp(string appName) {
            object[] results = this.Invoke("GetAllUpdateInfoForApp", new object[] {
                        appName});
            return ((UpdateData[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllUpdateInfoForApp(string appName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllUpdateInfoForApp", new object[] {
                        appName}, callback, asyncState);
        }
        
        public UpdateData[] EndGetAllUpdateInfoForApp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateData[])(results[0]));
        }
        
        public void GetAllUpdateInfoForAppAsync(string appName) {
            this.GetAllUpdateInfoForAppAsync(appName, null);
        }
        
        public void GetAllUpdateInfoForAppAsync(string appName, object userState) {
            if ((this.GetAllUpdateInfoForAppOperationCompleted == null)) {
                this.GetAllUpdateInfoForAppOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllUpdateInfoForAppOperationCompleted);
            }
            this.InvokeAsync("GetAllUpdateInfoForApp", new object[] {
                        appName}, this.GetAllUpdateInfoForAppOperationCompleted, userState);
        }
        
        private void OnGetAllUpdateInfoForAppOperationCompleted(object arg) {
            if ((this.GetAllUpdateInfoForAppCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllUpdateInfoForAppCompleted(this, new GetAllUpdateInfoForAppCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetAllUpdateInfo", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateData[] GetAllUpdateInfo() {
            object[] results = this.Invoke("GetAllUpdateInfo", new object[0]);
            return ((UpdateData[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllUpdateInfo(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllUpdateInfo", new object[0], callback, asyncState);
        }
        
        public UpdateData[] EndGetAllUpdateInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateData[])(results[0]));
        }
        
        public void GetAllUpdateInfoAsync() {
            this.GetAllUpdateInfoAsync(null);
        }
        
        public void GetAllUpdateInfoAsync(object userState) {
            if ((this.GetAllUpdateInfoOperationCompleted == null)) {
                this.GetAllUpdateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllUpdateInfoOperationCompleted);
            }
            this.InvokeAsync("GetAllUpdateInfo", new object[0], this.GetAllUpdateInfoOperationCompleted, userState);
        }
        
        private void OnGetAllUpdateInfoOperationCompleted(object arg) {
            if ((this.GetAllUpdateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllUpdateInfoCompleted(this, new GetAllUpdateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/GetAllUpdateInfoForAppStr", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetAllUpdateInfoForAppStr(string appName) {
            object[] results = this.Invoke("GetAllUpdateInfoForAppStr", new object[] {
                        appName});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetAllUpdateInfoForAppStr(string appName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllUpdateInfoForAppStr", new object[] {
                        appName}, callback, asyncState);
        }
        
        public string[] EndGetAllUpdateInfoForAppStr(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void GetAllUpdateInfoForAppStrAsync(string appName) {
            this.GetAllUpdateInfoForAppStrAsync(appName, null);
        }
        
        public void GetAllUpdateInfoForAppStrAsync(string appName, object userState) {
            if ((this.GetAllUpdateInfoForAppStrOperationCompleted == null)) {
                this.GetAllUpdateInfoForAppStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllUpdateInfoForAppStrOperationCompleted);
            }
            this.InvokeAsync("GetAllUpdateInfoForAppStr", new object[] {
                        appName}, this.GetAllUpdateInfoForAppStrOperationCompleted, userState);
        }
        
        private void OnGetAllUpdateInfoForAppStrOperationCompleted(object arg) {
            if ((this.GetAllUpdateInfoForAppStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllUpdateInfoForAppStrCompleted(this, new GetAllUpdateInfoForAppStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/SetUpdate", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetUpdate(string appName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] updateData, string dateTime) {
            this.Invoke("SetUpdate", new object[] {
                        appName,
                        updateData,
                        dateTime});
        }
        
        public System.IAsyncResult BeginSetUpdate(string appName, byte[] updateData, string dateTime, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetUpdate", new object[] {
                        appName,
                        updateData,
                        dateTime}, callback, asyncState);
        }
        
        public void EndSetUpdate(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetUpdateAsync(string appName, byte[] updateData, string dateTime) {
            this.SetUpdateAsync(appName, updateData, dateTime, null);
        }
        
        public void SetUpdateAsync(string appName, byte[] updateData, string dateTime, object userState) {
            if ((this.SetUpdateOperationCompleted == null)) {
                this.SetUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetUpdateOperationCompleted);
            }
            this.InvokeAsync("SetUpdate", new object[] {
                        appName,
                        updateData,
                        dateTime}, this.SetUpdateOperationCompleted, userState);
        }
        
        private void OnSetUpdateOperationCompleted(object arg) {
            if ((this.SetUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetUpdateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute(@"http://alnotor.ru/EasyWarehouse/RemoveUpdates", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveUpdates(string appName, string[] dates) {
            this.Invoke("RemoveUpdates", new object[] {
                        appName,
                        dates});
        }
        
        public System.IAsyncResult BeginRemoveUpdates(string appName, string[] dates, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveUpdates", new object[] {
                        appName,
                        dates}, callback, asyncState);
        }
        
        public void EndRemoveUpdates(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void RemoveUpdatesAsync(string appName, string[] dates) {
            this.RemoveUpdatesAsync(appName, dates, null);
        }
        
        public void RemoveUpdatesAsync(string appName, string[] dates, object userState) {
            if ((this.RemoveUpdatesOperationCompleted == null)) {
                this.RemoveUpdatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveUpdatesOperationCompleted);
            }
            this.InvokeAsync("RemoveUpdates", new object[] {
                        appName,
                        dates}, this.RemoveUpdatesOperationCompleted, userState);
        }
        
        private void OnRemoveUpdatesOperationCompleted(object arg) {
            if ((this.RemoveUpdatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveUpdatesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
