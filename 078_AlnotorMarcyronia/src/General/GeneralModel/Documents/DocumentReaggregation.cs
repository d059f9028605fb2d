/*
 * Reaggregation document: a participant INN, the reaggregation type, a target uitu code and a list
 * of nodes, each wrapping one uit or uitu code. GetOrganizationINN stays the base empty string.
 */
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class DocumentReaggregation : DocumentBase
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantINN { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value serializes as the enum's default member.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "reaggregation_type")]
        public ReaggregationType ReaggregationType { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "uitu")]
        public string Uitu { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "uit_uitu_list")]
        public ReaggregationNode[] UitUituList { get; set; }

    }

    public class ReaggregationNode
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "uit_uitu")]
        public string UitUitu { get; set; }
    }

}
