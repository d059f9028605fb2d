using Alnotor.Marcyronia.SUZ.SUZV3.Model;
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>
    /// Utilisation report with production line and SNTINs mandatory. UsedInProduction is nullable
    /// and left out when null, yet the service requires it for the two mineral-water usage types,
    /// so the caller must set it for those. Brandcode is needed when packaged water has several
    /// brands.
    /// </summary>
    public class UtilisationReportDtoOtp : IUtilisationReport
    {
        /// <summary>
        /// Seeds an empty SNTIN list; null here would fail the Always requirement during
        /// serialisation.
        /// </summary>
        public UtilisationReportDtoOtp()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        /// <summary>Код бренда.
        /// Обязательный параметр для вывода из оборота упакованной воды, если указано несколько брендов.</summary>
        [Newtonsoft.Json.JsonProperty("brandcode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Brandcode { get; set; }

        /// <summary>Идентификатор линии производства, зарегистрированный в Честном знаке.</summary>
        [Newtonsoft.Json.JsonProperty("productionLineId", Required = Newtonsoft.Json.Required.Always)]
        public string ProductionLineId { get; set; }

        /// <summary>Номер заказа в системе клиента.</summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }

        /// <summary>SNTIN КИЗ выводимых из оборота.</summary>
        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }

        /// <summary>sourceReportId.</summary>
        [Newtonsoft.Json.JsonProperty("sourceReportId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceReportId { get; set; }

        /// <summary>Тип использования.</summary>
        [Newtonsoft.Json.JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UtilisationReportDtoOtpUsageType UsageType { get; set; }

        /// <summary>Кол-во литров, используемых в производстве.
        /// Обязательный параметр для использования «Использование для литражной минеральной воды» и «Использование для нелитражной минеральной воды».</summary>
        [Newtonsoft.Json.JsonProperty("usedInProduction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<int> UsedInProduction { get; set; }
    }     
}
