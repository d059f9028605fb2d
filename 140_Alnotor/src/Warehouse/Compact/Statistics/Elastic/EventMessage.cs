/*
 * Shapes one log event as the JSON document sent to Elasticsearch; the timestamp goes out as
 * "@timestamp", and the optional members marked to ignore nulls are left out of the JSON when
 * null.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Alnotor.Warehouse.Compact.Statistics.Elastic
{
    internal sealed class EventMessage
    {
        public EventMessage()
        { }

        [JsonProperty("@timestamp")]
        public string Timestamp { get; set; }

        [JsonProperty("level")]
        public string level { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so it serializes under its own name and is written even
        /// when null.
        /// </summary>
        public string deviceId;

        [JsonProperty("messageTemplate", NullValueHandling = NullValueHandling.Ignore)]
        public string messageTemplate;

        [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
        public string version;

        [JsonProperty("ipAdress", NullValueHandling = NullValueHandling.Ignore)]
        public string ipAdress;

        [JsonProperty("fields", NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, object> fields { get; set; }
    }
}
