/*
 * Filter criteria for a marking-code list query, added on top of PagginationUidRequest's paging
 * fields. Every criterion is nullable or a reference type, so an unset filter stays null instead
 * of taking an enum's zero value such as UNKNOWN or EQ.
 */
using Alnotor.Marcyronia.General.GeneralModel;
using System;
using Newtonsoft.Json;
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct
{
    public class CISListRequest : PagginationUidRequest
    {
        [JsonProperty(PropertyName = "cis")]
        public string CIS { get; set; }
        /// <summary>
        /// Unlike the other enum filters here, CisMatchMode's type has no converter attribute, so
        /// its JSON form depends on the serializer settings.
        /// </summary>
        [JsonProperty(PropertyName = "cisMatchMode")]
        public CisMatchMode? CisMatchMode { get; set; }
        /// <summary>
        /// Both emission date bounds use ISMPCustomDateTimeStringConverter instead of the
        /// serializer's default date format.
        /// </summary>
        [JsonProperty(PropertyName = "emissionDateFrom")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? EmissionDateFrom { get; set; }
        [JsonProperty(PropertyName = "emissionDateTo")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? EmissionDateTo { get; set; }
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }
        [JsonProperty(PropertyName = "sn")]
        public string SN { get; set; }
        [JsonProperty(PropertyName = "tnVed10")]
        public string TNVed10 { get; set; }
        [JsonProperty(PropertyName = "producerInn")]
        public string ProducerInn { get; set; }
        [JsonProperty(PropertyName = "ownerInn")]
        public string OwnerInn { get; set; }
        /// <summary>
        /// CISStatus resolves to the ISMPModel enum, which has WRITTEN_OFF, not the General one,
        /// because the enclosing namespace is searched before the file's using directives;
        /// CisAggregationStateType resolves the same way.
        /// </summary>
        [JsonProperty(PropertyName = "cisStatus")]
        public CISStatus? CisStatus { get; set; }
        /// <summary>
        /// EmissionType, WithdrawReason, PacksType and the other enums not declared in ISMPModel
        /// come from General.GeneralModel through its using directive.
        /// </summary>
        [JsonProperty(PropertyName = "emissionType")]
        public EmissionType? EmissionType { get; set; }
        [JsonProperty(PropertyName = "withdrawReason")]
        public WithdrawReason? WithdrawReason { get; set; }
        [JsonProperty(PropertyName = "pg")]
        public string Pg { get; set; }
        [JsonProperty(PropertyName = "packs")]
        public PacksType? Packs { get; set; }
        [JsonProperty(PropertyName = "cisAggregationState")]
        public CisAggregationStateType? CisAggregationState { get; set; }
        [JsonProperty(PropertyName = "documentId")]
        public string DocumentId { get; set; }
        [JsonProperty(PropertyName = "cisPackageType")]
        public CisPackageType? CisPackageType { get; set; }
        [JsonProperty(PropertyName = "tree")]
        public TreeType? Tree { get; set; }
        [JsonProperty(PropertyName = "cache")]
        public bool? Cache { get; set; }
        [JsonProperty(PropertyName = "statusExt")]
        public StatusExtType? StatusExt { get; set; }
        [JsonProperty(PropertyName = "aggregation")]
        public bool? Aggregation { get; set; }
        [JsonProperty(PropertyName = "countChildren")]
        public int? CountChildren { get; set; }
        [JsonProperty(PropertyName = "uituStatus")]
        public string UituStatus { get; set; }
        [JsonProperty(PropertyName = "prVetDocument")]
        public string PrVetDocument { get; set; }
        [JsonProperty(PropertyName = "docType")]
        public DocumentType? DocType { get; set; }
    }
}
