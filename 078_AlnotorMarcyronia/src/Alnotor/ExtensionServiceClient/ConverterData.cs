using Newtonsoft.Json;

namespace Alnotor.ExtensionServiceClient
{
    /// <summary>
    /// JSON of the extension server's requests and answers (written from 078's ISMPCryptoAPISecurityRestClient, which
    /// puts answers into its log and error texts).
    /// </summary>
    public class ConverterData
    {
        public string GetJson<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
