/*
 * Paging and sorting parameters inherited by list requests. Each member is nullable, so an unset
 * one stays null rather than becoming an enum default or zero.
 */
namespace Alnotor.Marcyronia.General.GeneralModel
{
    public class PagginationBaseRequest
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "order")]
        public SortOrder? Order { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "orderedColumnValue")]
        public string OrderedColumnValue { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "orderColumn")]
        public OrderColumnName? OrderColumn { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "pageDir")]
        public PageDirection? PageDirection { get; set; }

        /// <summary>
        /// Page size; no range is enforced here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "limit")]
        public long? Limit { get; set; }
    }
}
