/*
 * Details block of UtilisationRequest, holding only the production line as a string.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModelV2.Utilisation
{
    public class UtilisationReportDetails
    {
		[JsonProperty(PropertyName = "productionLine")]
		public string ProductionLine { get; set; }

    }
}
