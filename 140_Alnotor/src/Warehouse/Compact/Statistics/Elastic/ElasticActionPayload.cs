/*
 * Defines the JSON action line that precedes each document in an Elasticsearch bulk request: a
 * create wrapper around index, id, pipeline and mapping type.
 */
using Newtonsoft.Json;

namespace Alnotor.Warehouse.Compact.Statistics.Elastic
{
    internal sealed class ElasticActionPayload
    {
        public ElasticActionPayload(string indexName, string pipeline = null, string id = null, string mappingType = null)
        {
            IndexName = indexName;
            Pipeline = pipeline;
            Id = id;
            MappingType = mappingType;
        }

        [JsonProperty("_type")]
        public string MappingType { get; }

        [JsonProperty("_index")]
        public string IndexName { get; }

        [JsonProperty("pipeline")]
        public string Pipeline { get; }

        [JsonProperty("_id")]
        public string Id { get; }
    }

    internal sealed class ElasticCreateAction
    {
        public ElasticCreateAction(ElasticActionPayload payload)
        {
            Payload = payload;
        }

        /// <summary>
        /// Serializes as {"create": {...}}, the bulk action that adds the following document under
        /// the given index.
        /// </summary>
        [JsonProperty("create")]
        public ElasticActionPayload Payload { get; }
    }
}
