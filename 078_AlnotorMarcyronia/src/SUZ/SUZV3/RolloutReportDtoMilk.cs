/*
 * Holds a rollout report for milk products for IRolloutReport. It combines document data
 * (accompanying document, format, participant tax id, production date, type and usage type) with a
 * required list of RolloutProduct entries. The optional nested objects Import and Produced carry
 * customs or producer details and are left out of the JSON when null, as are capacity and both
 * expiry fields. Dates are plain strings and are sent as given, so their format, such as
 * 12.01.2020, is never checked here. The three enum properties are written as names through
 * StringEnumConverter.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>Ввод в оборот</summary>
    /// <remarks>(молочная продукция)</remarks>
    public class RolloutReportDtoMilk : IRolloutReport
    {
        /// <summary>
        /// Only Products gets a value. The required strings stay null until set, and serializing in
        /// that state throws. The enums default to 0 and are sent as is.
        /// </summary>
        public RolloutReportDtoMilk()
        {
            // An empty product list meets Required.Always and is written as []. For example,
            // adding one RolloutProduct with code and tnvedCode set, and no certificate fields,
            // writes an object with just those two keys, because the certificate properties are
            // null and are ignored.
            Products = new System.Collections.ObjectModel.Collection<RolloutProduct>();
        }

        /// <summary>Сопроводительный документ.
        /// Пример: CZ/666.</summary>
        [Newtonsoft.Json.JsonProperty("accompanyingDocument", Required = Newtonsoft.Json.Required.Always)]
        public string AccompanyingDocument { get; set; }

        /// <summary>Максимальный объем упаковки, ml.</summary>
        [Newtonsoft.Json.JsonProperty("capacity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<double> Capacity { get; set; }

        /// <summary>Формат документа.</summary>
        [Newtonsoft.Json.JsonProperty("documentFormat", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RolloutReportDtoMilkDocumentFormat DocumentFormat { get; set; }

        /// <summary>Срок годности.</summary>
        [Newtonsoft.Json.JsonProperty("expDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExpDate { get; set; }

        /// <summary>Срок годности до первого вскрытия, час.</summary>
        [Newtonsoft.Json.JsonProperty("expDate72", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExpDate72 { get; set; }

        /// <summary>Импорт.
        /// передается только для товаров ввезённых с территории ЕАЭС.</summary>
        [Newtonsoft.Json.JsonProperty("import", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RolloutImport Import { get; set; }

        /// <summary>ИНН участника, который выполнил ввод в оборот.</summary>
        [Newtonsoft.Json.JsonProperty("participantInn", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantInn { get; set; }

        /// <summary>Производство.</summary>
        [Newtonsoft.Json.JsonProperty("produced", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RolloutProduced Produced { get; set; }

        /// <summary>Дата производства.
        /// Пример: 12.01.2020.</summary>
        [Newtonsoft.Json.JsonProperty("productionDate", Required = Newtonsoft.Json.Required.Always)]
        public string ProductionDate { get; set; }

        /// <summary>Информация о товарах.</summary>
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<RolloutProduct> Products { get; set; }

        /// <summary>Тип ввода в оборот.</summary>
        [Newtonsoft.Json.JsonProperty("type", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RolloutReportDtoMilkType Type { get; set; }

        /// <summary>Вид использования.</summary>
        [Newtonsoft.Json.JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RolloutReportDtoMilkUsageType UsageType { get; set; }
    }
}
