using Alnotor.Marcyronia.TrueApiService;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Вывод (покупка)
    /// Продажа
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Код экземпляра
        /// </summary>
        [JsonProperty(PropertyName = "uit")]
        public string CIS { get; set; }

        /// <summary>
        /// Код УИТУ
        /// </summary>
        [JsonProperty(PropertyName = "uitu", NullValueHandling = NullValueHandling.Ignore)]
        public string UituCode { get; set; }

        /// <summary>
        /// Для сфер «Пиво» и «Обувь»
        /// Для сфер «Молочная продукция», «Табачная продукция», «Вода», «Фотокамеры и лампы-вспышки», «Технические средства реабилитации». Заполнение не требуется.
        /// Для сфер «Шины» и «Велосипеды». Заполняется не для всех групп товаров.
        /// </summary>
        [JsonProperty(PropertyName = "vsd_number", NullValueHandling = NullValueHandling.Ignore)]
        public string VsdNumber { get; set; }

        /// <summary>
        /// Optional fields marked NullValueHandling.Ignore are left out of the JSON when null, not
        /// sent as null.
        /// </summary>
        [JsonProperty(PropertyName = "tnved_code", NullValueHandling = NullValueHandling.Ignore)]
        public string TNVED { get; set; }

        /// <summary>
        /// Unlike the other attributes here, the name is passed positionally, which has the same
        /// effect as PropertyName.
        /// </summary>
        [JsonProperty("certificate_document_data", NullValueHandling = NullValueHandling.Ignore)]
        public List<CertificateDocumentData> CertificateDocumentData { get; set; }

        /// <summary>
        /// Kept as a string, so it is sent without any date reformatting.
        /// </summary>
        [JsonProperty(PropertyName = "production_date", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionDate { get; set; }

        /// <summary>
        /// Лицензии в зависимости от типа товара
        /// </summary>
        [JsonProperty(PropertyName = "licences", NullValueHandling = NullValueHandling.Ignore)]
        public List<Licence> Licences { get; set; }

        /// <summary>
        /// Дочерние упаковки
        /// </summary>
        [JsonProperty(PropertyName = "children", NullValueHandling = NullValueHandling.Ignore)]
        public List<Product> Children { get; set; }
    }
}
