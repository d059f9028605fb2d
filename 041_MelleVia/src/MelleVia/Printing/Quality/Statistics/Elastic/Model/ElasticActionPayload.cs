/*
 * Object inside a bulk action line that names the target index and an optional pipeline, document
 * id and mapping type. No null handling is set on these properties, so unset ones are still
 * written as JSON null.
 */
using Newtonsoft.Json;

namespace MelleVia.Printing.Quality.Statistics.Elastic.Model
{
    /// <remark>
    /// For details check https://www.elastic.co/guide/en/elasticsearch/reference/current/docs-bulk.html
    /// </remark>
    internal sealed class ElasticActionPayload
    {
        [JsonProperty("_type")]
        public string MappingType { get; }
        [JsonProperty("_index")]
        public string IndexName { get; }
        [JsonProperty("pipeline")]
        public string Pipeline { get; }
        [JsonProperty("_id")]
        public string Id { get; }

        public ElasticActionPayload(
            string indexName,
            string pipeline = null,
            string id = null, 
            string mappingType = null)
        {
            IndexName = indexName;
            Pipeline = pipeline;
            Id = id;
            MappingType = mappingType;
        }
    }
}
