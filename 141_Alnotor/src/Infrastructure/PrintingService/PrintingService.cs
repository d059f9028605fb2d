namespace Alnotor.Infrastructure.PrintingService
{
    /// <summary>
    /// Client of a database's print service (131's PrintingService.asmx); the generated proxy is not in the repo.
    /// Written in the generator's form from the service, with the operations its callers use: AppInstanceSettings
    /// .GetPrintingService sets Url, Timeout and the proxy; the data server (114) prints labels through it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PrintingServiceSoap", Namespace="http://alnotor.ru/EasyWarehousePrinting")]
    public partial class PrintingService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public PrintingService() {
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehousePrinting/PrintLabelDirectFromTemplate", RequestNamespace="http://alnotor.ru/EasyWarehousePrinting", ResponseNamespace="http://alnotor.ru/EasyWarehousePrinting", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PrintLabelDirectFromTemplate(string printerName, string templateCode, string[] keys, object[] values, int count) {
            object[] results = this.Invoke("PrintLabelDirectFromTemplate", new object[] {
                        printerName,
                        templateCode,
                        keys,
                        values,
                        count});
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://alnotor.ru/EasyWarehousePrinting/PrintLabelFromXml", RequestNamespace="http://alnotor.ru/EasyWarehousePrinting", ResponseNamespace="http://alnotor.ru/EasyWarehousePrinting", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PrintLabelFromXml(string printerName, string labelXml, string[] keys, object[] values, int count, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] printerSetting) {
            object[] results = this.Invoke("PrintLabelFromXml", new object[] {
                        printerName,
                        labelXml,
                        keys,
                        values,
                        count,
                        printerSetting});
            return ((bool)(results[0]));
        }
    }
}
