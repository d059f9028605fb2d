/*
 * Request that carries its GTINs as a single string under the gtins key.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.GS1Product
{
    using Newtonsoft.Json;

    public class GS1ProductGtinsRequest
    {
        [JsonProperty(PropertyName = "gtins")]
        public string Gtins { get; set; }
    }
}
