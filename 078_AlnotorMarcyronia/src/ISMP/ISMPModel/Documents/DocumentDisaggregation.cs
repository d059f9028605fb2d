/*
 * A participant identifier plus an array of nodes, each with uitu, name and type strings, mapped
 * to snake_case JSON keys for Newtonsoft.Json; there is no logic here.
 */
using System;

using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    public class DocumentDisaggregation
    {
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantINN { get; set; }
        /// <summary>
        /// Stays null when the JSON has no products_list key, so code that reads it must check
        /// before iterating.
        /// </summary>
        [JsonProperty(PropertyName = "products_list")]
        public DisaggregationNode[] ProductsList { get; set; }
    }
    public class DisaggregationNode
    {
        /// <summary>
        /// Код УИТУ вложения наверх по иерархии.
        /// </summary>
        [JsonProperty(PropertyName = "uitu")]
        public string Uitu { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
    }
}
