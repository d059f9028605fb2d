/*
 * Models the JSON for an Elasticsearch-style bulk upload. ElasticCreateAction wraps an
 * ElasticActionPayload to form the {"create": {...}} action line, and EventMessage carries the log
 * event body with its timestamp, level, message and optional extra fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Warehouse.Compact.Statistics.Services.Elastic;

internal sealed class ElasticActionPayload
{
    /// <summary>
    /// All four values are fixed at construction; only indexName has no default.
    /// </summary>
    public ElasticActionPayload(string? indexName, string? pipeline = null, string? id = null, string? mappingType = null)
    {
        IndexName = indexName;
        Pipeline = pipeline;
        Id = id;
        MappingType = mappingType;
    }

    [JsonProperty("_index")]
    public string? IndexName { get; }

    [JsonProperty("pipeline")]
    public string? Pipeline { get; }

    [JsonProperty("_id")]
    public string? Id { get; }

    [JsonProperty("_type")]
    public string? MappingType { get; }
}

internal sealed class ElasticCreateAction
{
    public ElasticCreateAction(ElasticActionPayload payload)
    {
        Payload = payload;
    }

    [JsonProperty("create")]
    public ElasticActionPayload Payload { get; }
}

internal sealed class EventMessage
{
    [JsonProperty("@timestamp")]
    public string? Timestamp { get; set; }

    [JsonProperty("level")]
    public string? level { get; set; }

    [JsonProperty("message")]
    public string? message { get; set; }

    /// <summary>
    /// Members marked NullValueHandling.Ignore are left out of the JSON when null, while Timestamp,
    /// level and message follow the serializer's null handling.
    /// </summary>
    [JsonProperty("fields", NullValueHandling = NullValueHandling.Ignore)]
    public Dictionary<string, object>? fields { get; set; }

    /// <summary>
    /// This field has no attribute, so Newtonsoft writes it under its own name, deviceId.
    /// </summary>
    public string? deviceId;

    [JsonProperty("messageTemplate", NullValueHandling = NullValueHandling.Ignore)]
    public string? messageTemplate;

    [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
    public string? version;

    [JsonProperty("ipAdress", NullValueHandling = NullValueHandling.Ignore)]
    public string? ipAdress;
}
