/*
 * Reports the progress of one order: requested and printed item counts, the nested RemOrder, a
 * pool status and a response time. The counts are nullable ints, so before comparing ItemsPrinted
 * with ItemsRequested, check both for null.
 */
using Newtonsoft.Json;

using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class RemOrderInfo
    {
        [JsonProperty("itemsPrinted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ItemsPrinted { get; set; }

        [JsonProperty("itemsRequested", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ItemsRequested { get; set; }

        [JsonProperty("order", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public RemOrder Order { get; set; }

        /// <summary>
        /// Read and written as member name text, such as IN_USE, through StringEnumConverter. A
        /// name that is not in RemOrderInfoPoolStatus fails deserialization.
        /// </summary>
        [JsonProperty("poolStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public RemOrderInfoPoolStatus? PoolStatus { get; set; }

        [JsonProperty("responseTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public long? ResponseTime { get; set; }
    }

    public enum RemOrderInfoPoolStatus
    {
        REQUESTED,
        RECEIVED,
        REJECTED,
        IN_USE,
        EXHAUSTED,
        CLOSED,
        REPORTED,
    }
}
