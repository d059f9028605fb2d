/*
 * One drop reason, DEFECT, serialized by name, unlike the attribute-free SUZModel copy.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZModelV2
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DroppedReasonEnum
    {
        DEFECT
    }
}
