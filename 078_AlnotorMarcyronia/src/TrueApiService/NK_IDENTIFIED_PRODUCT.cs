using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// A single identifier of a card. Type "gtin" is the entry NK_FEED_PRODUCT.GTIN looks for.
    /// </summary>
    public class NK_IDENTIFIED_PRODUCT
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Тип идентификатора
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Уровень товара в упаковке
        /// </summary>
        [JsonProperty(PropertyName = "level")]
        public string Level { get; set; }

        /// <summary>
        /// Кол-во единиц товара
        /// </summary>
        [JsonProperty(PropertyName = "multiplier")]
        public long Multiplier { get; set; }

        /// <summary>
        /// Единица измерения
        /// </summary>
        [JsonProperty(PropertyName = "unit")]
        public string Unit { get; set; }
    }
}
