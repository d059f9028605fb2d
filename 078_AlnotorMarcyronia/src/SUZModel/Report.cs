using Newtonsoft.Json;
using System.Collections.Generic;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// Report on operations with codes of a business order.
    /// </summary>
    public class Report
    {
        /// <summary>
        /// Written as null when unset.
        /// </summary>
        [JsonProperty(PropertyName = "participantName")]
        public string ParticipantName { get; set; }

        /// <summary>
        /// ИНН участника товарооборота, отчитывающегося о проведённых
        /// операциях с кодами маркировки данного заказа
        /// </summary>
        [JsonProperty(PropertyName = "inn")]
        public string Inn { get; set; }

        /// <summary>
        /// номер заказа БС, по которому должен выполняться данный отчет
        /// </summary>
        [JsonProperty(PropertyName = "orderId")]
        public string BusinessOrderId { get; set; }

        /// <summary>
        /// печатаемые по заказу коды маркировки 
        /// </summary>
        [JsonProperty(PropertyName = "printedSntins")]
        public List<string> PrintedSntins { get; set; }

        /// <summary>
        /// уже выпущенные коды маркировки
        /// </summary>
        [JsonProperty(PropertyName = "verifiedSntins")]
        public List<string> VerifiedSntins { get; set; }

        /// <summary>
        /// Each entry pairs a code with an optional rejection type.
        /// </summary>
        [JsonProperty(PropertyName = "rejectedSntins")]
        public List<ReportRejectedSntin> RejectedSntins { get; set; }

        /// <summary>
        /// агрегированные коды 
        /// Позволяет построить дерево состава упаковок
        /// </summary>
        [JsonProperty(PropertyName = "aggregationPacks")]
        public List<ReportAggregationPack> AggregationPacks { get; set; }

        /// <summary>
        /// The only member of this type omitted when null; all others are written as null.
        /// </summary>
        [JsonProperty("productionOrderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    }
}
