namespace Alnotor.UpdateClient.UpdateService {
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// The SOAP client of the update service that UpdateManager calls (its data types are in Reference.cs), in the
    /// form the proxy generator writes; written from UpdateManager's calls.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpdateServiceSoap", Namespace="http://alnotor.ru/EasyWarehouse")]
    public class UpdateService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/NeedUpdate", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool NeedUpdate(string appName, System.DateTime lastDate) {
            object[] results = this.Invoke("NeedUpdate", new object[] {
                        appName,
                        lastDate});
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetFullUpdateAtDateStr", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateDataStr GetFullUpdateAtDateStr(string appName, string tsdName, string lastDateStr) {
            object[] results = this.Invoke("GetFullUpdateAtDateStr", new object[] {
                        appName,
                        tsdName,
                        lastDateStr});
            return ((UpdateDataStr)(results[0]));
        }

        public System.IAsyncResult BeginGetFullUpdateAtDateStr(string appName, string tsdName, string lastDateStr, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFullUpdateAtDateStr", new object[] {
                        appName,
                        tsdName,
                        lastDateStr}, callback, asyncState);
        }

        public UpdateDataStr EndGetFullUpdateAtDateStr(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateDataStr)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetUpdateInfo", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateData[] GetUpdateInfo(string appName, System.DateTime lastDate) {
            object[] results = this.Invoke("GetUpdateInfo", new object[] {
                        appName,
                        lastDate});
            return ((UpdateData[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetAllUpdateInfoForApp", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateData[] GetAllUpdateInfoForApp(string appName) {
            object[] results = this.Invoke("GetAllUpdateInfoForApp", new object[] {
                        appName});
            return ((UpdateData[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehouse/GetAllUpdateInfo", RequestNamespace="http://alnotor.ru/EasyWarehouse", ResponseNamespace="http://alnotor.ru/EasyWarehouse", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateData[] GetAllUpdateInfo() {
            object[] results = this.Invoke("GetAllUpdateInfo", new object[0]);
            return ((UpdateData[])(results[0]));
        }
    }
}
