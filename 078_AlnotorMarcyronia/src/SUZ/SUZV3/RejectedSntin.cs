/*
 * Describes one rejected code: its text and a nullable rejection type. StringEnumConverter writes
 * the type as its member name text, and a null type is omitted from the output.
 */
using Newtonsoft.Json;

using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RejectedSntin
    {
        [JsonProperty("rejectionType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public RejectedSntinRejectionType? RejectionType { get; set; }

        [JsonProperty("sntin", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Sntin { get; set; }
    }

    public enum RejectedSntinRejectionType
    {
        DROPPED_OUT,
    }
}
