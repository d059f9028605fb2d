using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Атрибут товара
    /// </summary>
    public class NK_ATTRIBUTE_PRODUCT
    {
        /// <summary>
        /// Идентификатор атрибута
        /// </summary>
        [JsonProperty(PropertyName = "attr_id")]
        public long Id { get; set; }
        /// <summary>
        /// Артибут: наименование
        /// </summary>
        [JsonProperty(PropertyName = "attr_name")]
        public string Name { get; set; }
        /// <summary>
        /// Идентификатор значения атрибута
        /// </summary>
        [JsonProperty(PropertyName = "attr_value_id")]
        public long? AttrValueId { get; set; }
        /// <summary>
        /// Значение атрибута
        /// </summary>
        [JsonProperty(PropertyName = "attr_value")]
        public string AttrValue { get; set; }
        /// <summary>
        /// уникальный идентификатор значения атрибута
        /// </summary>
        [JsonProperty(PropertyName = "value_id")]
        public long? ValueId { get; set; }
        /// <summary>
        /// Тип значения атрибута
        /// </summary>
        [JsonProperty(PropertyName = "attr_value_type")]
        public string AttrValueType { get; set; }
        /// <summary>
        /// Идентификатор группы атрибутов
        /// </summary>
        [JsonProperty(PropertyName = "attr_group_id")]
        public long? AttrGroupId { get; set; }
        /// <summary>
        /// Наименование группы атрибутов
        /// </summary>
        [JsonProperty(PropertyName = "attr_group_name")]
        public string AttrGroupName { get; set; }
        /// <summary>
        /// Идентификатор расположения
        /// </summary>
        [JsonProperty(PropertyName = "location_id")]
        public long? LocationId { get; set; }
        /// <summary>
        /// Уровень атрибута
        /// </summary>
        [JsonProperty(PropertyName = "level")]
        public string Level { get; set; }
        /// <summary>
        /// Глобальный идентификатор товарной позиции
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }
        /// <summary>
        /// Множитель
        /// </summary>
        [JsonProperty(PropertyName = "multiplier")]
        public double? Multiplier { get; set; }
        /// <summary>
        /// Признак удаления
        /// </summary>
        [JsonProperty(PropertyName = "delete", NullValueHandling = NullValueHandling.Ignore)]
        public int? Delete { get; set; }
    }
}
