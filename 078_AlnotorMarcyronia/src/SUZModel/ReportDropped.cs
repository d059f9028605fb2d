using System.Collections.Generic;
using System.Timers;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// Отчет о выводе из оборота
    /// </summary>
    public class ReportDropped
    {
        /// <summary>
        /// Дата создания сопроводительного документа
        /// </summary>
        [JsonProperty(PropertyName = "sourceDocDate")]
        public string SourceDocDate { get; set; }

        /// <summary>
        /// номер сопроводительного документа
        /// </summary>
        [JsonProperty(PropertyName = "sourceDocNum")]
        public string SourceDocNum { get; set; }

        /// <summary>
        /// Обоснование списания (см. таблицу)
        /// </summary>
        [JsonProperty(PropertyName = "droppedReason")]
        public DroppedReasonEnum? DroppedReason { get; set; }

        /// <summary>
        /// Краткая информация о причинах списания
        /// </summary>
        [JsonProperty(PropertyName = "details")]
        public string Details { get; set; }

        /// <summary>
        /// список выводимых из оборота кодов маркировки 
        /// </summary>
        [JsonProperty(PropertyName = "sntins")]
        public List<string> Sntins { get; set; }
        
        /// <summary>
        /// Marked obsolete, so any code that touches it gets a compiler warning; it is still
        /// serialized.
        /// </summary>
        [System.Obsolete]
        [JsonProperty(PropertyName = "productionOrderId")]
        public string ProductionOrderId { get; set; }
    }
}
