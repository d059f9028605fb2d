using Newtonsoft.Json;
using System.Collections.Generic;
using System.Timers;
using Alnotor.Marcyronia.SUZModelV2.Aggregation;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// агрегированные коды 
    /// </summary>
    public class ReportAggregationPackV2
    {
        /// <summary>
        /// id агрегированного кода в системе эмитента
        /// </summary>
        [JsonProperty(PropertyName = "unitSerialNumber")]
        public string UnitSerialNumber { get; set; }

        /// <summary>
        /// количество СНТИН которыми упакован агрегированный код
        /// </summary>
        [JsonProperty(PropertyName = "aggregatedItemsCount")]
        public int? AggregatedItemsCount { get; set; }

        /// <summary>
        /// количество агрегированных кодов в агрегированном коде
        /// </summary>
        [JsonProperty(PropertyName = "aggregationUnitCapacity")]
        public int? AggregationUnitCapacity { get; set; }

        /// <summary>
        /// тип упаковки
        /// </summary>
        [JsonProperty(PropertyName = "aggregationType")]
        public AggregationTypeEnum? AggregationType { get; set; }

        /// <summary>
        /// код СНТИН которые упакованы в агрегированный код
        /// </summary>
        [JsonProperty(PropertyName = "sntins")]
        public List<string> Sntins { get; set; }

        /// <summary>
        /// Агрегированные коды в агрегированном коде
        /// </summary>
        [JsonProperty(PropertyName = "aggregationPacks")]
        public List<ReportAggregationPackV2> AggregationPacks { get; set; }
    }
}
