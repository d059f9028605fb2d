using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Request body for creating or updating a card. Categories are plain integer ids here, whereas
    /// the read model uses category objects.
    /// </summary>
    public class NK_FEED_PRODUCT_POST
    {
        /// <summary>
        /// Lists start empty so that a card built without sets, images or attributes serialises
        /// them as [] rather than null.
        /// </summary>
        public NK_FEED_PRODUCT_POST()
        {
            this.IdentifiedBy = new List<NK_IDENTIFIED_PRODUCT>();
            this.Categories = new List<int>();
            this.GoodImages = new List<NK_IMAGE_PRODUCT>();
            this.Attributes = new List<NK_ATTRIBUTE_PRODUCT>();
            this.SetGtin = new List<NK_SET_GTIN_PRODUCT>();
        }

        //http://api.m.honest-sign.ru/api-doc/index.html#/CatalogGood/postGoodsUsingPOST_1
        /// <summary>
        /// ID карточки товара
        /// </summary>
        [JsonProperty(PropertyName = "good_id")]
        public string Id { get; set; }

        /// <summary>
        /// GTIN товара
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        /// <summary>
        /// Является ли набором
        /// </summary>
        [JsonProperty(PropertyName = "is_set")]  //boolean
        public bool IsSet { get; set; }

        /// <summary>
        /// Является ли технштрихкодом
        /// </summary>
        [JsonProperty(PropertyName = "is_tech_gtin")]
        public bool IsTechGtin { get; set; }

        /// <summary>
        /// Является ли комплектом
        /// </summary>
        [JsonProperty(PropertyName = "is_kit")]
        public bool IsKit { get; set; }

        /// <summary>
        /// Наименование товара
        /// </summary>
        [JsonProperty(PropertyName = "good_name")]
        public string Name { get; set; }

        /// <summary>
        /// Код ТН ВЭД для набора или комбо-пачки, если is_set = 1
        /// </summary>
        [JsonProperty(PropertyName = "tnved")]
        public string TNVED { get; set; }

        /// <summary>
        /// Наименование бренда
        /// </summary>
        [JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }

        /// <summary>
        /// Признак, отменяющий обязательность проверки принадлежности GTIN / GTIN-серии производителю
        /// </summary>
        [JsonProperty(PropertyName = "moderation")]  //boolean
        public bool Moderation { get; set; }

        /// <summary>
        /// Набор GTIN
        /// </summary>
        [JsonProperty(PropertyName = "set_gtins")]
        public List<NK_SET_GTIN_PRODUCT> SetGtin { get; set; }

        /// <summary>
        /// Идентификаторы товара
        /// </summary>
        [JsonProperty(PropertyName = "identified_by")]
        public List<NK_IDENTIFIED_PRODUCT> IdentifiedBy { get; set; }

        /// <summary>
        /// Категория товара. Для покупки из каталога TrueAPI
        /// </summary>
        [JsonProperty(PropertyName = "categories")]
        public List<int> Categories { get; set; }

        /// <summary>
        /// Атрибуты товара 
        /// </summary>
        [JsonProperty(PropertyName = "good_attrs")]
        public List<NK_ATTRIBUTE_PRODUCT> Attributes { get; set; }

        /// <summary>
        /// Изображение товара
        /// </summary>
        [JsonProperty(PropertyName = "good_images")]
        public List<NK_IMAGE_PRODUCT> GoodImages { get; set; }
    }
}
