using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Marcyronia.TrueApiService
{
    //http://api.m.honest-sign.ru/api-doc/index.html#/CatalogGood/getCatalogGoods
    public class NK_FEED_PRODUCT
    {
        /// <summary>
        /// Every list starts empty so that code reading a reply can iterate them even when the
        /// reply leaves a field out; a field that is present but null still replaces the list with
        /// null.
        /// </summary>
        public NK_FEED_PRODUCT()
        {
            this.IdentifiedBy = new List<NK_IDENTIFIED_PRODUCT>();
            this.Categories = new List<NK_CATEGORY_PRODUCT>();
            this.GoodImages = new List<NK_IMAGE_PRODUCT>();
            this.Attributes = new List<NK_ATTRIBUTE_PRODUCT>();
            this.SetGtin = new List<NK_SET_GTIN_PRODUCT>();
            this.GoodDetailedStatus = new List<String>();
        }

        /// <summary>
        /// Идентификаторы товара
        /// </summary>
        [JsonProperty(PropertyName = "identified_by")]
        public List<NK_IDENTIFIED_PRODUCT> IdentifiedBy { get; set; }

        /// <summary>
        /// ID товара
        /// </summary>
        [JsonProperty(PropertyName = "good_id")]
        public string Id { get; set; }

        /// <summary>
        /// Наименование товара
        /// </summary>
        [JsonProperty(PropertyName = "good_name")]
        public string Name { get; set; }

        /// <summary>
        /// URL изображения товара
        /// </summary>
        [JsonProperty(PropertyName = "good_img")]
        public string Image { get; set; }

        /// <summary>
        /// Статус товара
        /// </summary>
        [JsonProperty(PropertyName = "good_status")]
        public string Status { get; set; }

        /// <summary>
        /// Категория товара
        /// </summary>
        [JsonProperty(PropertyName = "categories")]
        public List<NK_CATEGORY_PRODUCT> Categories { get; set; }

        /// <summary>
        /// ID бренда
        /// </summary>
        [JsonProperty(PropertyName = "brand_id")]
        public string BrandId { get; set; }

        /// <summary>
        /// Наименование бренда
        /// </summary>
        [JsonProperty(PropertyName = "brand_name")]
        public string BrandName { get; set; }

        /// <summary>
        /// Рейтинг товара
        /// </summary>
        [JsonProperty(PropertyName = "good_rating")]
        public long? GoodRating { get; set; }

        /// <summary>
        /// Изображение товара
        /// </summary>
        [JsonProperty(PropertyName = "good_images")]
        public List<NK_IMAGE_PRODUCT> GoodImages { get; set; }

        /// <summary>
        /// Атрибуты товара
        /// </summary>
        [JsonProperty(PropertyName = "good_attrs")]
        public List<NK_ATTRIBUTE_PRODUCT> Attributes { get; set; }

        /// <summary>
        /// URL Сайта
        /// </summary>
        [JsonProperty(PropertyName = "good_url")]
        public string GoodUrl { get; set; }

        /// <summary>
        /// Является ли комплектом (логическое)
        /// </summary>
        [JsonProperty(PropertyName = "is_kit")]
        public bool IsKit { get; set; }

        /// <summary>
        /// Является ли набором (логическое)
        /// </summary>
        [JsonProperty(PropertyName = "is_set")]
        public bool IsSet { get; set; }

        /// <summary>
        /// Набор GTIN
        /// </summary>
        [JsonProperty(PropertyName = "set_gtins")]
        public List<NK_SET_GTIN_PRODUCT> SetGtin { get; set; }

        /// <summary>
        /// Детальный статус товара
        /// </summary>
        [JsonProperty(PropertyName = "good_detailed_status")]
        public List<String> GoodDetailedStatus { get; set; }

        /// <summary>
        /// Товар подписан? (логическое)
        /// </summary>
        [JsonProperty(PropertyName = "good_signed")]
        public bool GoodSigned { get; set; }

        /// <summary>
        /// Товар маркирован? (логическое)
        /// </summary>
        [JsonProperty(PropertyName = "good_mark_flag")]
        public bool GoodMarkFlag { get; set; }

        /// <summary>
        /// Товар переведен в оборот? (логическое)
        /// </summary>
        [JsonProperty(PropertyName = "good_turn_flag")]
        public bool GoodTurnFlag { get; set; }

        /// <summary>
        /// Дата обновления статуса маркированности ДАТА, ФОРМАТ "YYYY-MM-DDThh:mmTZD"
        /// </summary>
        [JsonProperty(PropertyName = "flags_updated_date")]
        public String FlagsUpdatedDate { get; set; }

        /// <summary>
        /// Дата загрузки в ИС МП ДАТА, ФОРМАТ YYYY-MM-DDThh:mmTZD
        /// </summary>
        [JsonProperty(PropertyName = "create_date")]
        public string CreateDate { get; set; }

        /// <summary>
        /// Дата обновления товара ДАТА, ФОРМАТ YYYY-MM-DDThh:mmTZD
        /// </summary>
        [JsonProperty(PropertyName = "update_date")]
        public String UpdateDate { get; set; }

        /// <summary>
        /// ИНН организации-создателя
        /// </summary>
        [JsonProperty(PropertyName = "producer_inn")]
        public string ProducerInn { get; set; }

        /// <summary>
        /// Наименование организации-создателя
        /// </summary>
        [JsonProperty(PropertyName = "producer_name")]
        public String ProducerName { get; set; }

        /// <summary>
        /// тип остатков
        /// </summary>
        [JsonProperty(PropertyName = "remainder_type")]
        public String RemainderType { get; set; }

        /// <summary>
        /// Флаг технического штрихкода
        /// </summary>
        [JsonProperty(PropertyName = "is_tech_gtin")]
        public bool IsTechGtin { get; set; }

        /// <summary>
        /// Дата первой подписи
        /// </summary>
        [JsonProperty(PropertyName = "first_sign_date")]
        public string FirstSignDate { get; set; }

        /// <summary>
        /// Derived from IdentifiedBy and not part of the JSON reply, so it is ignored when
        /// serialising.
        /// </summary>
        [JsonIgnore]
        public string GTIN
        {
            get
            {
                string result = null;

                // Only the first identifier of type "gtin" is used; the type match is exact and
                // case-sensitive.
                var ident = this.IdentifiedBy.FirstOrDefault(f => f.Type == "gtin");
                if (ident != null)
                {
                    result = ident.Value;

                    // A 13-digit value is left-padded with one zero to 14 digits, for example
                    // 4601234567890 becomes 04601234567890. Values of any other length are
                    // returned unchanged.
                    if(result != null && result.Length == 13)
                    {
                        result = "0" + result;
                    }
                }

                // Null when there is no "gtin" identifier or when its value is null.
                return result;
            }
        }

        [JsonIgnore]
        public string TNVED4
        {
            // Reads the value of the attribute with id 3959, or null if the card has no such
            // attribute.
            get { return this.Attributes.Find(a => a.Id == 3959)?.AttrValue; }
        }

        [JsonIgnore]
        public string TNVED10
        {
            // Reads the value of the attribute with id 13933, or null if the card has no such
            // attribute.
            get { return this.Attributes.Find(a => a.Id == 13933)?.AttrValue; }
        }
    }
}
