using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    /// <summary>
    /// Aggregation document; ParticipantId holds the INN of the party submitting it.
    /// </summary>
    public class DocumentAggregation : DocumentBase
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }//ИНН участника, от которого подается документ

        [Newtonsoft.Json.JsonProperty(PropertyName = "aggregationUnits")]
        public AggregationUnit[] AggregationUnits { get; set; }//Список единиц агрегации
    }

    /// <summary>
    /// One package: its code plus the codes of the items or packages packed inside it.
    /// </summary>
    public class AggregationUnit
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "unitSerialNumber")]
        public string UnitSerialNumber { get; set; }//UIT или UITU транспортной упаковки

        [Newtonsoft.Json.JsonProperty(PropertyName = "aggregationType")]
        public AggregationType AggregationType { get; set; }// Тип агрегации

        [Newtonsoft.Json.JsonProperty(PropertyName = "sntins")]
        public string[] Sntins { get; set; }//UIT товара или UITU транспортной упаковки
    }
}
