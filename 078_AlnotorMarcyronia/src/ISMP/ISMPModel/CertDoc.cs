/*
 * Holds one certificate document record, mapping type, number and date to JSON; the date stays a
 * plain string.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel
{
    using Json;
    using Newtonsoft.Json;
    using System;

    public class CertDoc
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "number")]
        public long Number { get; set; }
        [JsonProperty(PropertyName = "date")]
        public string Date { get; set; }
    }
}
