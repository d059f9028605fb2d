using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Alnotor.Marcyronia.General.GeneralModel;
using Newtonsoft.Json.Converters;
using System.Collections.ObjectModel;

namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// DTO для выбытия кодов
    /// </summary>
    public class DropoutReportDto : IDropoutReport
    {
        /// <summary>
        /// Конструктор с указанием товарной группы
        /// </summary>
        /// <param name="productGroup">[Обязательно] Тип товарной группы</param>
        public DropoutReportDto(string productGroup)
        {
            // Sntins and Attributes start non-null; Sntins is serialized with Required.Always, and
            // an empty Attributes object is still written because only a null one is skipped.
            this.Sntins = new Collection<string>();
            this.ProductGroup = productGroup;
            this.Attributes = new Attributes();
        }

        /// <summary>
        /// [Обязательно] Тип товарной группы 
        /// </summary>
        [JsonProperty("productGroup")]
        public string ProductGroup { get; set; }

        /// <summary>
        /// [Обязательно] Причина выбытия товара
        /// </summary>
        [JsonProperty("dropoutReason", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public DropoutReportDtoWaterDropoutReason DropoutReason { get; set; }

        /// <summary>
        /// [Обязательно] Идентификаторы выбывающих кодов маркировки
        /// </summary>
        [JsonProperty("sntins", Required = Required.Always)]
        public ICollection<string> Sntins { get; set; }

        /// <summary>
        /// Доп атрибуты
        /// </summary>
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public Attributes Attributes { get; set; }
    }
}
