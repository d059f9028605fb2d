namespace Alnotor
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Members of the data service client that neither 141's DataStorage.cs nor 115's DataStorage*.cs and
    /// DataStorage.Connection.cs hold (the generated remainder is not in the repo). Written from its callers in
    /// Alnotor.Infrastructure and the storage connector: the shared instance, the completed events and callback
    /// fields of the operations in 141's DataStorage.cs that 115's files lack, the settings and version operations
    /// AppInstanceSettings and PlatformComponents call, and IUserAuthenticateClient.
    /// </summary>
    public partial class DataStorage {

        private System.Threading.SendOrPostCallback SHGetLineIndexFromSelectionOperationCompleted;

        private System.Threading.SendOrPostCallback SHLockOperationCompleted;

        private System.Threading.SendOrPostCallback SHUnlockOperationCompleted;

        private System.Threading.SendOrPostCallback SHExecuteOperationOperationCompleted;

        private System.Threading.SendOrPostCallback GetTablePropertyValueOperationCompleted;

        private System.Threading.SendOrPostCallback GetDocumentTableInfoOperationCompleted;

        public event SHGetLineIndexFromSelectionCompletedEventHandler SHGetLineIndexFromSelectionCompleted;

        public event SHLockCompletedEventHandler SHLockCompleted;

        public event SHUnlockCompletedEventHandler SHUnlockCompleted;

        public event SHExecuteOperationCompletedEventHandler SHExecuteOperationCompleted;

        public event GetTablePropertyValueCompletedEventHandler GetTablePropertyValueCompleted;

        public event GetDocumentTableInfoCompletedEventHandler GetDocumentTableInfoCompleted;

        /// <summary>
        /// A client shared by the process; AppInstanceSettings.GetDataStorage returns it when it points at
        /// the database's data server. The storage connector publishes its client here and clears it.
        /// </summary>
        public static DataStorage Instance { get; private set; }

        public static void SetInternalDataStorageInstance(DataStorage instance) {
            Instance = instance;
        }

        public Alnotor.Security.IClientAuthenticate ClientAuth { get; set; }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/Authenticate", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Authenticate(string login, string password, string authMethodName, object[] authMethodArgs, System.Boolean savePermanently) {
            object[] results = this.Invoke("Authenticate", new object[] {
                        login,
                        password,
                        authMethodName,
                        authMethodArgs,
                        savePermanently});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetVersion", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetVersion() {
            object[] results = this.Invoke("GetVersion", new object[0]);
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetCustomAppInstanceSettingsValue", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCustomAppInstanceSettingsValue(string name) {
            object[] results = this.Invoke("GetCustomAppInstanceSettingsValue", new object[] {
                        name});
            return ((string)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/RemoveCustomAppInstanceSettingsValue", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveCustomAppInstanceSettingsValue(string name) {
            this.Invoke("RemoveCustomAppInstanceSettingsValue", new object[] {
                        name});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/ResetCustomAppInstanceSettingsToDefault", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetCustomAppInstanceSettingsToDefault(bool onlyDefault) {
            this.Invoke("ResetCustomAppInstanceSettingsToDefault", new object[] {
                        onlyDefault});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SetCustomAppInstanceSettingsPartialList", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetCustomAppInstanceSettingsPartialList(string settingsListXml) {
            this.Invoke("SetCustomAppInstanceSettingsPartialList", new object[] {
                        settingsListXml});
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/SaveCustomAppInstanceSettingsChanges", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SaveCustomAppInstanceSettingsChanges() {
            object[] results = this.Invoke("SaveCustomAppInstanceSettingsChanges", new object[0]);
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/UndoCustomAppInstanceSettingsChanges", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UndoCustomAppInstanceSettingsChanges() {
            this.Invoke("UndoCustomAppInstanceSettingsChanges", new object[0]);
        }
    }
}
