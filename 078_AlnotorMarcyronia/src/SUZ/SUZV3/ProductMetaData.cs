/*
 * Carries seven optional text fields of product metadata, mapped to JSON through Newtonsoft
 * attributes. Every field is a string, the expiration date included, so no date or number parsing
 * happens here. Each property uses Required.Default, so it may be absent from incoming JSON. Each
 * also uses NullValueHandling.Ignore, so a null property is left out when the object is written.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class ProductMetaData
    {
        [JsonProperty("brandcode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Brandcode { get; set; }

        [JsonProperty("expirationDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ExpirationDate { get; set; }

        [JsonProperty("orderType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OrderType { get; set; }

        [JsonProperty("ownerId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerId { get; set; }

        [JsonProperty("seriesNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SeriesNumber { get; set; }

        [JsonProperty("subjectId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SubjectId { get; set; }

        [JsonProperty("tnvedCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TnvedCode { get; set; }
    }
}
