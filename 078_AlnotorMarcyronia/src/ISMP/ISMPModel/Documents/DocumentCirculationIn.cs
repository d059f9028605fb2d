/*
 * Describes a document that puts products into circulation, with customs data, a description
 * object, a product array, registration fields and owner and producer identifiers. Most dates stay
 * strings; only the production date runs through a short-date converter. The document type
 * defaults to a fixed string and is virtual, so a subclass can substitute its own value.
 */
using Alnotor.Marcyronia.General.GeneralModel;
namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    using Json;
    using Newtonsoft.Json;
    using System;

    public class DocumentCirculationIn
    {
        [JsonProperty(PropertyName = "customs_code")]
        public string CustomsCode { get; set; }
        [JsonProperty(PropertyName = "decision_code")]
        public string DecisionCode { get; set; }
        [JsonProperty(PropertyName = "document_description")]
        public DocumentCirculationInDescription DocumentDescription { get; set; }
        [JsonProperty(PropertyName = "products")]
        public DocumentCirculationInProduct[] Products { get; set; }
        [JsonProperty(PropertyName = "reg_date")]
        public string RegDate { get; set; }
        [JsonProperty(PropertyName = "reg_number")]
        public string RegNumber { get; set; }
        /// <summary>
        /// Nullable, so the production type can stay unset instead of falling back to the enum's
        /// zero value.
        /// </summary>
        [JsonProperty(PropertyName = "production_type")]
        public ProductionType? ProductionType { get; set; }
        [JsonConverter(typeof(SUZCustomDateTimeShortConverter))]
        [JsonProperty(PropertyName = "production_date")]
        public DateTime? ProductionDate { get; set; }
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantInn { get; set; }
        [JsonProperty(PropertyName = "owner_inn")]
        public string OwnerInn { get; set; }
        [JsonProperty(PropertyName = "producer_inn")]
        public string ProducerInn { get; set; }
        [JsonProperty(PropertyName = "importRequest")]
        public string ImportRequest { get; set; }
        /// <summary>
        /// The lowercase name breaks the naming pattern, but the JSON name is set explicitly, so
        /// renaming the C# property does not change the wire format.
        /// </summary>
        [JsonProperty(PropertyName = "doc_id")]
        public string docId { get; set; }
        [JsonProperty(PropertyName = "doc_status")]
        public string DocStatus { get; set; }
        [JsonProperty(PropertyName = "doc_type")]
        public virtual string DocType { get; set; } = "Promotion_Inform_Selfmade";
    }
}
