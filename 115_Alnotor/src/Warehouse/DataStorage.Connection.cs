namespace Alnotor {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DataStorageSoap", Namespace="http://alnotor.ru/EasyWarehouse")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]public partial class DataStorage : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SelectTableLineOperationCompleted;
        
        private System.Threading.SendOrPostCallback SelectTableLinesOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddTableLinesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveTableLinesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RenameTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckLicenseForDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsDeviceRegisteredOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnregisterDeviceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDeviceInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDevicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLicenseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetLicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback PersistAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback RefreshProductsFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveClientErrorLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerErrorsLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientLogNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback PrintLabelWithMappingOperationCompleted;
        
        private System.Threading.SendOrPostCallback PrintLabelOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerEventsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetConnectorStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnableConnectorOperationCompleted;
        
        private System.Threading.SendOrPostCallback DisableConnectorOperationCompleted;
        
        private System.Threading.SendOrPostCallback InitializeConnectorOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeinitializeConnectorOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetServerEventsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback InvokeRemoteMethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback InvokeServerMethodOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPalletsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPalletsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCurrentDateTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckConnectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback NeedExchangeTerminalOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDocumentsForProcessingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDocumentForProcessingByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDocumentByBarcodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitDocumentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDocumentByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDistributedDocumentsCountForTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDistributedDocumentsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerHostedDescriptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDocumentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDocumentsWithFinishedCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDocumentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDocumentsFromTerminalOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetInProcessDocumentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReleaseDocumentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveDocumentOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveDocumentsByBarcodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveDocumentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckRemovingDocumentsFromTerminalOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetTablesInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTableVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllTablesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetTablesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckUpdateStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEnvironmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetEnvironmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDocumentTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEnvironmentUpdateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetWarehousesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUsersAndGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsUpdateCompressedOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetProductsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUnitsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUnitsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetProductSchemaOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductByIndexOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductIndexByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsByBarcodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductsByPackingBarcodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductFindByMarkingAndIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUserProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIdReplacementsForUserAddedProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetReplacementIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CalculateTreeProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTreeProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassificatorsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetClassificatorsBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAvailableLabelNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveLabelOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLabelTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetLabelTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetLabelTemplatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrintersBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPrintersBookOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri)
        {
            System.Net.WebRequest webRequest = base.GetWebRequest(uri);
            if (webRequest is System.Net.HttpWebRequest dhr)
            {
                dhr.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
            }
            if (ClientAuth != null)
                ClientAuth.Request(webRequest);
            return webRequest;
        }

        protected override System.Net.WebResponse GetWebResponse(System.Net.WebRequest request)
        {
            System.Net.WebResponse response = base.GetWebResponse(request);
            if (ClientAuth != null)
                ClientAuth.Response(response as System.Net.HttpWebResponse);
            return response;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetProductByIds", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProductByIds(string productId, string packingId, string deviceInfoXml) {
            object[] results = this.Invoke("GetProductByIds", new object[] {
                        productId,
                        packingId,
                        deviceInfoXml});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/ChangeDeviceName", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ChangeDeviceName(string deviceId, string name) {
            this.Invoke("ChangeDeviceName", new object[] {
                        deviceId,
                        name});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/BeginUploadProducts", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void BeginUploadProducts(bool anyway, bool overwrite, bool generateFullTextSearch) {
            this.Invoke("BeginUploadProducts", new object[] {
                        anyway,
                        overwrite,
                        generateFullTextSearch});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/UploadProducts", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadProducts(string productsXml) {
            this.Invoke("UploadProducts", new object[] {
                        productsXml});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/ResetUploadProducts", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetUploadProducts() {
            this.Invoke("ResetUploadProducts", new object[0]);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/EndUploadProducts", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndUploadProducts(bool overwriteExisting, bool generateFullTextSearch) {
            this.Invoke("EndUploadProducts", new object[] {
                        overwriteExisting,
                        generateFullTextSearch});
        }
        
        public DataStorage() {
            this.Url = "http://127.0.0.1:8012/zalvavik/DataStorage.asmx";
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
        
        public event SelectTableLineCompletedEventHandler SelectTableLineCompleted;
        
        public event SelectTableLinesCompletedEventHandler SelectTableLinesCompleted;
        
        public event AddTableLinesCompletedEventHandler AddTableLinesCompleted;
        
        public event RemoveTableLinesCompletedEventHandler RemoveTableLinesCompleted;
        
        public event RenameTableCompletedEventHandler RenameTableCompleted;
        
        public event CheckLicenseForDeviceCompletedEventHandler CheckLicenseForDeviceCompleted;
        
        public event IsDeviceRegisteredCompletedEventHandler IsDeviceRegisteredCompleted;
        
        public event UnregisterDeviceCompletedEventHandler UnregisterDeviceCompleted;
        
        public event SetDeviceInfoCompletedEventHandler SetDeviceInfoCompleted;
        
        public event GetDevicesCompletedEventHandler GetDevicesCompleted;
    }
}
