using System.Linq;

namespace Alnotor.Infrastructure.Helpers
{
    /// <summary>
    /// How devices reach a database: the QR connection code and every connection string. Written from its callers
    /// (DeviceAddingPage, InternetExchangeConnectionStringGenerator), over the instance's ConnectionBarcode.
    /// </summary>
    public class BaseInfoResponse
    {
        public string ConnectionQRCode { get; set; }
        public string[] AllConnectionStrings { get; set; }
    }

    public static class BaseInfoHelper
    {
        public static BaseInfoResponse GetBaseInfo(AppInstance instance)
        {
            if (instance == null)
                return null;
            return new BaseInfoResponse
            {
                ConnectionQRCode = instance.ConnectionBarcode.GetQRConnectionString(true),
                AllConnectionStrings = instance.ConnectionBarcode.GetAllConnectionStrings()
            };
        }
    }
}
