using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    /// <summary>
    /// Документ - список продуктов в отгрузке
    /// </summary>
    public class DocumentShipmentProduct
    {
        /// <summary>
        /// КИ
        /// </summary>
        [JsonProperty(PropertyName = "uit_code")]
        public string UitCode { get; set; }

        /// <summary>
        /// КИТУ
        /// </summary>
        [JsonProperty(PropertyName = "uitu_code")]
        public string UituCode { get; set; }

        /// <summary>
        /// Описание продукта
        /// </summary>
        [JsonProperty(PropertyName = "product_description")]
        public string ProductDescription { get; set; }

        /// <summary>
        /// Цена продукта
        /// </summary>
        [JsonProperty(PropertyName = "product_cost")]
        public string ProductCost { get; set; }

        /// <summary>
        /// Налог на продукт
        /// </summary>
        [JsonProperty(PropertyName = "product_tax")]
        public string ProductTax { get; set; }

        /// <summary>
        /// Признак подтверждения кода КИТУ, если не указывать, то значение передается со значением true (код подтвержден)
        /// </summary>
        [JsonProperty(PropertyName = "accepted")]
        public bool Accepted { get; set; } = true;

    }
}
