using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Commissioning of goods made under contract: the producer makes them and the owner orders
    /// them.
    /// </summary>
    public class LK_CONTRACT_COMMISSIONING
    {
        public LK_CONTRACT_COMMISSIONING()
        {
            // Starts empty, so "products_list" is sent as [] until items are added.
            Products = new List<Product>();
        }
        /// <summary>
        /// ИНН организации-производителя продукции
        /// </summary>
        [JsonProperty(PropertyName = "producer_inn")]
        public String ProducerInn { get; set; }

        /// <summary>
        /// ИНН организации-заказчика
        /// </summary>
        [JsonProperty(PropertyName = "owner_inn")]
        public String OwnerInn { get; set; }

        /// <summary>
        /// Дата производства продукции
        /// </summary>
        [JsonProperty(PropertyName = "production_date", NullValueHandling = NullValueHandling.Ignore)]
        public String ProductionDate { get; set; }

        /// <summary>
        /// Константа - код документа для оборота контрактного производства
        /// </summary>
        [JsonProperty(PropertyName = "production_order")]
        public String ProductionOrder => "CONTRACT_PRODUCTION";

        /// <summary>
        /// Сведения о продукции
        /// </summary>
        [JsonProperty(PropertyName = "products_list")]
        public List<Product> Products { get; set; }

        /// <summary>
        /// Not serialized. The caller uses it to pick the product group.
        /// </summary>
        [JsonIgnore]
        public String ProductGroup { get; set; }
    }
}
