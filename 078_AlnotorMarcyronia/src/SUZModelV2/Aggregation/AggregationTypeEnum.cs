/*
 * Two aggregation request kinds, AGGREGATION or UPDATE, written to JSON by name.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModelV2.Aggregation
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AggregationTypeEnum
    {
        AGGREGATION,     // Агрегация
        UPDATE           // Обновление состояния
    }
}
