using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Категория товарной группы
    /// </summary>
    public class NK_CATEGORY_PRODUCT
    {
        /// <summary>
        /// Идентификатор категории
        /// </summary>
        [JsonProperty(PropertyName = "cat_id")]
        public string Id { get; set; }
        /// <summary>
        /// Наименование категории
        /// </summary>
        [JsonProperty(PropertyName = "cat_name")]
        public string Name { get; set; }
    }
}
