using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// One component of a set: a GTIN with its count. An absent quantity reads as 0.
    /// </summary>
    public class NK_SET_GTIN_PRODUCT
    {
        /// <summary>
        /// GTIN
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        /// <summary>
        /// Количество единиц товара с данным GTIN
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public long Quantity { get; set; }

    }
}
