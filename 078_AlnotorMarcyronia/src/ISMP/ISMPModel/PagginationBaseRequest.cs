/*
 * Shared paging parameters for list requests: sort order, ordering column and its value, page
 * direction and limit. Two subclasses each add a single filter key, did or uit.
 */
using Alnotor.Marcyronia.General.GeneralModel;
namespace Alnotor.Marcyronia.ISMP.ISMPModel
{
    using Newtonsoft.Json;

    public class PagginationBaseRequest
    {
        /// <summary>
        /// Every field here is nullable, so each paging option can stay unset rather than fall back
        /// to an enum's zero value or 0.
        /// </summary>
        [JsonProperty(PropertyName = "order")]
        public SortOrder? Order { get; set; }
        [JsonProperty(PropertyName = "orderedColumnValue")]
        public string OrderedColumnValue { get; set; }
        [JsonProperty(PropertyName = "orderColumn")]
        public OrderColumnName? OrderColumn { get; set; }
        [JsonProperty(PropertyName = "pageDir")]
        public PageDirection? PageDirection { get; set; }
        [JsonProperty(PropertyName = "limit")]
        public long? Limit { get; set; }
    }

    public class PagginationDidRequest : PagginationBaseRequest
    {
        [JsonProperty(PropertyName = "did")]
        public string Did { get; set; }
    }

    public class PagginationUidRequest : PagginationBaseRequest
    {
        [JsonProperty(PropertyName = "uit")]
        public string UIT { get; set; }
    }
}
