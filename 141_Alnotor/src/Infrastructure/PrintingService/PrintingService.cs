namespace Alnotor.Infrastructure.PrintingService
{
    /// <summary>
    /// Client of a database's print service (PrintingService.asmx); the generated proxy is not in the repo.
    /// Written from its caller AppInstanceSettings.GetPrintingService, which sets Url, Timeout and the proxy.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="PrintingServiceSoap", Namespace="http://easywarehouse.example/EasyWarehouse")]
    public partial class PrintingService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public PrintingService() {
        }
    }
}
