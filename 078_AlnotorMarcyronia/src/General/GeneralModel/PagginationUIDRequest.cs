/*
 * Adds a "uit" value to the shared paging and sorting parameters.
 */
namespace Alnotor.Marcyronia.General.GeneralModel
{
    public class PagginationUidRequest : PagginationBaseRequest
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "uit")]
        public string UIT { get; set; }
    }
}
