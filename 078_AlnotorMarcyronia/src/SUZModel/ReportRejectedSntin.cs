/*
 * One unused code entry inside Report.RejectedSntins.
 */
using Newtonsoft.Json;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// неиспользованные коды 
    /// </summary>
    public class ReportRejectedSntin
    {
        [JsonProperty(PropertyName = "sntin")]
        public string Sntin { get; set; }
                
        /// <summary>
        /// Nullable and left out of the JSON while null, so an entry may carry only its code.
        /// </summary>
        [JsonProperty("rejectionType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public RejectionTypeEnum? RejectionType { get; set; }
    }
}
