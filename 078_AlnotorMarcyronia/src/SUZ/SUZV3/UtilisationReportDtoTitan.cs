using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alnotor.Marcyronia.SUZModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    /// <summary>
    /// Отчет о нанесении идентификатора УТилизации.
    /// </summary>
    /// <example>{\n  \"set_id\" : \"short_code\",\n  \"sets\" : [ {\n    \"participantId\" : \"participantId\",\n    \"type\" : \"ATTRIBUTES_DECLARATION\",\n    \"attributes\" : {\n      \"productionDate\" : \"2022-04-08\",\n      \"documentSource\" : \"documentSource\",\n      \"documentDate\" : \"2022-04-08\",\n      \"documentNumber\" : \"documentNumber\"\n    }\n  }, {\n    \"participantId\" : \"participantId\",\n    \"sntins\" : [ \"d\", \"d\" ],\n    \"documentDate\" : \"2022-04-08\",\n    \"productGroup\" : \"drugs\",\n    \"productionDate\" : \"2022-04-08\",\n    \"usageType\" : \"REALIZATION\",\n    \"documentSource\" : \"documentSource\",\n    \"type\" : \"USAGE_REPORT_TITAN\",\n    \"documentNumber\" : \"documentNumber\"\n  }, {\n    \"participantId\" : \"participantId\",\n    \"aggregationUnits\" : [ {\n      \"unitSerialNumbers\" : [ \"unitSerialNumbers\", \"unitSerialNumbers\" ],\n      \"aggregationUnitCapacity\" : 0,\n      \"unitIds\" : [ \"unitIds\", \"unitIds\" ],\n      \"aggregatedItemsCount\" : 5\n    }, {\n      \"unitSerialNumbers\" : [ \"unitSerialNumbers\", \"unitSerialNumbers\" ],\n      \"aggregationUnitCapacity\" : 0,\n      \"unitIds\" : [ \"unitIds\", \"unitIds\" ],\n      \"aggregatedItemsCount\" : 5\n    } ],\n    \"productGroup\" : \"drugs\",\n    \"type\" : \"AGGREGATION_ATTRIBUTES\",\n    \"attributes\" : {\n      \"productionDate\" : \"2022-04-08\",\n      \"documentSource\" : \"documentSource\",\n      \"documentDate\" : \"2022-04-08\",\n      \"documentNumber\" : \"documentNumber\"\n    }\n  } ]\n}</example>
    public class UtilisationReportDtoTitan: IUtilisationReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UtilisationReportDtoTitan" /> class.
        /// </summary>
        public UtilisationReportDtoTitan()
        {
            // Sntins starts empty because Required.DisallowNull rejects null during serialisation.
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
        /// Номер документа-основания использования
        /// </summary>
        /// <value>Номер документа-основания использования</value>
        [JsonProperty("documentNumber")]
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Дата документа-основания использования
        /// </summary>
        /// <value>Дата документа-основания использования</value>
        [JsonProperty("documentDate")]
        public string DocumentDate { get; set; }

        /// <summary>
        /// Источник документа-основания использования (ФИО)
        /// </summary>
        /// <value>Источник документа-основания использования (ФИО)</value>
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
