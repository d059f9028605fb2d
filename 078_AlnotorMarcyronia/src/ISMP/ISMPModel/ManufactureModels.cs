using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel 
{
    /// <summary>
    /// Модель данных об экспортере
    /// </summary>
    public class Exporter
    {
        /// <summary>
        /// Наименование экспортера
        /// </summary>

        [JsonProperty(PropertyName = "exporterName")]
        public string ExporterName { get; set; }

        /// <summary>
        /// Значение GTIN
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        /// <summary>
        /// ИНН экспортера
        /// </summary>
        [JsonProperty(PropertyName = "exporterTaxpayerId")]
        public string ExporterTaxpayerId { get; set; }

        /// <summary>
        /// КПП экспортера
        /// </summary>
        [JsonProperty(PropertyName = "kpp")]
        public string KPP { get; set; }

        /// <summary>
        /// GCP код в доступной идентификации продукции при вывозе с территории Республики Беларусь
        /// </summary>
        [JsonProperty(PropertyName = "gcp")]
        public string GCP { get; set; }

        /// <summary>
        /// Номер GLN
        /// </summary>
        [JsonProperty(PropertyName = "gln")]
        public string GLN { get; set; }

        /// <summary>
        /// Адрес экспортера
        /// </summary>
        [JsonProperty(PropertyName = "manufactureAddress")]
        public string ManufactureAddress { get; set; }
    }

    /// <summary>
    /// Модель данных о производителе
    /// </summary>
    public class Producer
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Producer()
        {
            // Address starts as an empty list, so a new Producer serializes address as [] and not
            // null.
            Address = new List<string>();
        }
        /// <summary>
        /// Наименование производителя продукции
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// ИНН производителя продукции
        /// </summary>
        [JsonProperty(PropertyName = "inn")]
        public string INN { get; set; }

        /// <summary>
        /// КПП производителя продукции
        /// </summary>
        [JsonProperty(PropertyName = "kpp")]
        public string KPP { get; set; }

        /// <summary>
        /// Значение GCP-кода доступной для идентификации производственной линии
        /// производителя (обязательно для браслетов)
        /// </summary>
        [JsonProperty(PropertyName = "gcp")]
        public string GCP { get; set; }

        /// <summary>
        /// Значение GLN-кода доступной для идентификации производственной линии
        /// производителя (обязательно для меховой продукции)
        /// </summary>
        [JsonProperty(PropertyName = "gln")]
        public string GLN { get; set; }

        /// <summary>
        /// Список адресов объектов осуществления производственной деятельности
        /// </summary>
        [JsonProperty(PropertyName = "address")]
        public List<string> Address { get; set; }
    }
}
