using Alnotor.Marcyronia.General.GeneralModel;
using System;

using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    /// <summary>
    /// Reaggregation request; the type chooses whether packages are lowered a level, fully taken
    /// apart or grouped.
    /// </summary>
    public class DocumentReaggregation
    {
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantINN { get; set; }

        /// <summary>
        /// Тип переагрегации
        /// (REAGGREGATION – снизить иерархический уровень, 
        /// DEAGGREGATION – полная деагрегация,
        /// AGGREGATION - агрегировать наборы).
        /// </summary>
        [JsonProperty(PropertyName = "reaggregation_type")]
        public ReaggregationType ReaggregationType { get; set; }
        /// <summary>
        /// УИТУ, из которого следует извлечь наборы УИ (тип набора
        /// SET на иерархии CHUM для ККТ, 
        /// тип BOX на иерархии BOX) или наборы, из которых следует извлечь другие наборы. 
        /// В последнем случае на данный набор не должны быть агрегированы УИ кодов
        /// маркировки
        /// </summary>
        [JsonProperty(PropertyName = "uitu")]
        public string Uitu { get; set; }
        /// <summary>
        /// Codes to move; each node names its code both as an item or package code and as a general
        /// code, and the registry decides which one counts.
        /// </summary>
        [JsonProperty(PropertyName = "uit_uitu_list")]
        public ReaggregationNode[] UitUituList { get; set; }



    }

    /// <summary>
    /// One code entry in a reaggregation; name and type are plain strings.
    /// </summary>
    public class ReaggregationNode
    {
        [JsonProperty(PropertyName = "uit_uitu")]
        public string UitUitu { get; set; }
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
    }
}
