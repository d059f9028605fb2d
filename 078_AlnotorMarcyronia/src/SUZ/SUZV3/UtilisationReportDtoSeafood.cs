using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alnotor.Marcyronia.SUZModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    /// <summary>
    /// Usage report for seafood: codes plus expiry and production dates.
    /// </summary>
    public class UtilisationReportDtoSeafood: IUtilisationReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UtilisationReportDtoSeafood" /> class.
        /// </summary>
        public UtilisationReportDtoSeafood()
        {
            // DisallowNull on Sntins means it must never be set to null when serialising; starting
            // empty satisfies that.
            this.Sntins = new Collection<string>();
        }

        /// <summary>
        /// Массив кодов маркировки
        /// </summary>
        /// <value>Массив кодов маркировки</value>
        [JsonProperty("sntins", Required=Required.DisallowNull)]
        public ICollection<string> Sntins { get; set; }

        /// <summary>
        /// Тип использования СНТИНов
        /// </summary>
        /// <value>Тип использования СНТИНов</value>
        [JsonProperty("usageType", Required=Required.DisallowNull)]
        [JsonConverter(typeof(StringEnumConverter))]
        public UtilisationReportDtoUsageType UsageType { get; set; }

        /// <summary>
        /// Срок годности ГГГГ-ММ-ДД
        /// </summary>
        /// <value>Срок годности ГГГГ-ММ-ДД</value>
        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }

        /// <summary>
        /// Дата производства ГГГГ-ММ-ДД
        /// </summary>
        /// <value>Дата производства ГГГГ-ММ-ДД</value>
        [JsonProperty("productionDate")]
        public string ProductionDate { get; set; }
    }
}
