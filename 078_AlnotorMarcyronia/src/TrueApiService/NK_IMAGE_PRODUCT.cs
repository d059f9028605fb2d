using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// An image entry; all fields are kept as the raw strings from the reply, including the date.
    /// </summary>
    public class NK_IMAGE_PRODUCT
    {
        /// <summary>
        /// Код типа изображения
        /// </summary>
        [JsonProperty(PropertyName = "photo_type")]
        public string Type { get; set; }

        /// <summary>
        /// Дата изображения
        /// </summary>
        [JsonProperty(PropertyName = "photo_date")]
        public string Date { get; set; }

        /// <summary>
        /// URL изображения
        /// </summary>
        [JsonProperty(PropertyName = "photo_url")]
        public string Url { get; set; }

        /// <summary>
        /// gtin
        /// </summary>
        [JsonProperty(PropertyName = "barcode")]
        public string Barcode { get; set; }
    }
}
