/*
 * The document line of a bulk request. Timestamp is written as @timestamp; level and message are
 * always written, even when null, while a null messageTemplate or fields is left out.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelleVia.Printing.Quality.Statistics.Elastic.Model
{
    internal sealed class EventMessage
    {
        [JsonProperty("@timestamp")]
        public string Timestamp { get; set; }

        [JsonProperty("level")]
        public string level { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        [JsonProperty("messageTemplate", NullValueHandling = NullValueHandling.Ignore)]
        public string messageTemplate;

        [JsonProperty("fields", NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, object> fields { get; set; }

    }
}
