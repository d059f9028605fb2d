/*
 * Four statuses, sent by name in JSON, where NOT_APPROVED, value 0, is what an unset field holds.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZModelV2
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ICStatusEnum
    {
        NOT_APPROVED,     // не подтвержден
        REJECTED,         // отклонен
        READY,            // готов
        CLOSED            // закрыт
    }
}
