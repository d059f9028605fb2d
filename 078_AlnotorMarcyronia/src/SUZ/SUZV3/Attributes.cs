using Alnotor.Marcyronia.SUZModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    /// <summary>
    /// Attributes of the basis document for an aggregation report. Dates are plain strings that are
    /// sent as they are.
    /// </summary>
    public class Attributes
    {
        /// <summary>
        /// Номер документа-основания ВУ
        /// </summary>
        /// <value>Номер документа-основания ВУ</value>
        [JsonProperty("documentNumber")]
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Дата документа-основания ВУ
        /// </summary>
        /// <value>Дата документа-основания ВУ</value>
        [JsonProperty("documentDate")]
        public string DocumentDate { get; set; }

        /// <summary>
        /// Источник документа-основания ВУ (ФИО)
        /// </summary>
        /// <value>Источник документа-основания ВУ (ФИО)</value>
        [JsonProperty("documentSource")]
        public string DocumentSource { get; set; }

        /// <summary>
        /// Дата производства
        /// </summary>
        /// <value>Дата производства</value>
        [JsonProperty("productionDate")]
        public string ProductionDate { get; set; }
    }
}
