/*
 * Utilisation request that lists marking codes together with a details block. Neither member is
 * created here, so both are null until a caller assigns them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZModelV2.Utilisation
{
    public class UtilisationRequest
    {

		[JsonProperty(PropertyName = "sntins")]
		public List<string> Sntins { get; set; }

		[JsonProperty(PropertyName = "utilisationReportDetails")]
		public UtilisationReportDetails UtilisationReportDetails { get; set; }
     
    
    }
}
