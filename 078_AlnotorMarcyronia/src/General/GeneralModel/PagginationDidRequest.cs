/*
 * Adds a "did" value to the shared paging parameters, and DocumentListRequest builds on this.
 */
namespace Alnotor.Marcyronia.General.GeneralModel
{
    public class PagginationDidRequest : PagginationBaseRequest
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "did")]
        public string Did { get; set; }
    }
}
