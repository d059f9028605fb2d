/*
 * Disaggregation document: the participant INN plus a products_list of nodes, each wrapping one
 * uitu code. GetOrganizationINN isn't overridden, so it returns the base empty string.
 */
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class DocumentDisaggregation : DocumentBase
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantINN { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "products_list")]
        public DisaggregationNode[] ProductsList { get; set; }

    }

    public class DisaggregationNode
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "uitu")]
        public string Uitu { get; set; }
    }

}
