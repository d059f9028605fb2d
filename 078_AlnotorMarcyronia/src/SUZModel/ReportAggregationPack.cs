using Newtonsoft.Json;
using System.Collections.Generic;
using System.Timers;
using Alnotor.Marcyronia.SUZModelV2.Aggregation;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// агрегированные коды 
    /// </summary>
    public class ReportAggregationPack
    {
        /// <summary>
        /// id агрегированного кода в системе эмитента
        /// </summary>
        [JsonProperty(PropertyName = "packSerialNumber")]
        public string PackSerialNumber { get; set; }

        /// <summary>
        /// количество СНТИН которыми упакован агрегированный код
        /// </summary>
        [JsonProperty(PropertyName = "aggregationUnitCount")]
        public int? AggregationUnitCount { get; set; }

        /// <summary>
        /// количество агрегированных кодов в агрегированном коде
        /// </summary>
        [JsonProperty(PropertyName = "aggregationCount")]
        public int? AggregationCount { get; set; }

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
        public List<ReportAggregationPack> AggregationPacks { get; set; }
    }
}
