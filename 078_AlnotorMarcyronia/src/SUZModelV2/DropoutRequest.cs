using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZModelV2
{
    /// <summary>
    /// Dropout request in the second protocol version.
    /// </summary>
    public class DropoutRequest
    {
        /// <summary>
        /// Обоснование списания (см. таблицу)
        /// </summary>
        [JsonProperty(PropertyName = "dropoutReason")]
        public DroppedReasonEnum DroppedReason { get; set; }

        /// <summary>
        /// Краткая информация о причинах списания
        /// </summary>
        [JsonProperty(PropertyName = "dropoutReportDetails")]
        public DropoutReportDetails DropoutReportDetails { get; set; }

        /// <summary>
        /// список выводимых из оборота кодов маркировки 
        /// </summary>
        [JsonProperty(PropertyName = "sntins")]
        public List<string> Sntins { get; set; } 

    }
}
