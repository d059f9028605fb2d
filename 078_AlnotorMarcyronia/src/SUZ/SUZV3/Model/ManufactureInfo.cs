using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// Базовая информация о производителе
    /// </summary>
    public class ManufactureInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// Адрес
        /// </summary>
        [JsonProperty("address")]
        public string Address { get; set; }
        /// <summary>
        /// Идентификаторы групп товаров
        /// </summary>
        [JsonProperty("groupIds")]
        public List<int> GroupIds { get; set; }
        /// <summary>
        /// Код ФИАС
        /// </summary>
        [JsonProperty("fiasId")]
        public string FiasId { get; set; }
        /// <summary>
        /// КПП
        /// </summary>
        [JsonProperty("kpp")]
        public string Kpp { get; set; }
    }

    /// <summary>
    /// Ответ с информацией о производстве
    /// </summary>
    public class ManufactureInfoRoot
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ManufactureInfoRoot()
        {
            // Starts empty so callers can enumerate Manufactures even when the response has no
            // manufactureInfo field.
            Manufactures = new List<ManufactureInfo>();
        }

        /// <summary>
        /// Общее количество
        /// </summary>
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }

        /// <summary>
        /// Производители
        /// </summary>
        [JsonProperty("manufactureInfo")]
        public List<ManufactureInfo> Manufactures { get; set; }
    }
}
