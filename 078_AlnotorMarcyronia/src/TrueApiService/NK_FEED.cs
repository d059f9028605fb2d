using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Идентификатор заявки для опубликования товарной позиции
    /// </summary>
    public class NK_FEED
    {
        /// <summary>
        /// ID заявки
        /// </summary>
        [JsonProperty(PropertyName = "feed_id")]
        public int FeedId { get; set; }
        /// <summary>
        /// Статус заявки
        /// </summary>
        [JsonProperty(PropertyName = "status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }
    }
}
