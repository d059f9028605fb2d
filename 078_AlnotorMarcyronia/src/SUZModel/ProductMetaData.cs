/*
 * Optional product metadata held as strings. Order sends it as productMetaData and PrintedReport
 * as reportDetails. Every member is left out of the JSON while null, so only filled values are
 * sent.
 */
using Newtonsoft.Json;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
	public class ProductMetaData
	{
        /// <summary>
        /// A plain string. No date parsing or format check happens here.
        /// </summary>
        [JsonProperty("expirationDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ExpirationDate { get; set; }

        [JsonProperty("orderType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OrderType { get; set; }

        [JsonProperty("ownerId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OwnerId { get; set; }

        [JsonProperty("seriesNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SeriesNumber { get; set; }

        [JsonProperty("subjectId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SubjectId { get; set; }

        /// <summary>
        /// Uses the JSON name tnvedCode, while Product spells its own field codeTnVed.
        /// </summary>
        [JsonProperty("tnvedCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TnvedCode { get; set; }
    }
}
