/*
 * Reply to a marked-code list query. Newtonsoft.Json fills Results from "results" and reads
 * TotalCount from its own "total" key, not from Results.Length.
 */
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct
{
    public class CISMarkedListRespond
    {
        [JsonProperty(PropertyName = "results")]
        public CISMarkedRespond[] Results { get; set; }

        /// <summary>
        /// Общее количество КМ, содержащихся в запросе
        /// </summary>
        [JsonProperty(PropertyName = "total")]
        public long TotalCount { get; set; }
    }
}
