using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// DTO для утилизации товара
    /// </summary>
    public class UtilisationReportDto : IUtilisationReport
    {

        /// <summary>
        /// Конструктор с указанием товарной группы
        /// </summary>
        /// <param name="productGroup">[Обязательно] Тип товарной группы</param>
        public UtilisationReportDto(string productGroup)
        {
            // Same as the dropout report: Sntins is Required.Always and starts as an empty
            // collection; Attributes is created so it is written as an empty object.
            this.Sntins = new Collection<string>();
            this.ProductGroup = productGroup;
            this.Attributes = new Attributes();
        }
        /// <summary>
        /// [Обязательно] Идентификаторы кодов маркировки, участвующих в утилизации
        /// </summary>
        [JsonProperty("sntins", Required = Required.Always)]
        public ICollection<string> Sntins { get; set; }

        /// <summary>
        /// [Обязательно] Тип товарной группы 
        /// </summary>
        [JsonProperty("productGroup")]
        public string ProductGroup { get; set; }

        /// <summary>
        /// Доп атрибуты
        /// </summary>
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public Attributes Attributes { get; set; }

    }
}
