/*
 * Wraps the payload under a create key, forming the action line that precedes each document in a
 * bulk request.
 */
using Newtonsoft.Json;

namespace MelleVia.Printing.Quality.Statistics.Elastic.Model
{
    internal sealed class ElasticCreateAction
    {
        [JsonProperty("create")]
        public ElasticActionPayload Payload { get; }

        public ElasticCreateAction(ElasticActionPayload payload)
        {
            Payload = payload;
        }
    }
}
