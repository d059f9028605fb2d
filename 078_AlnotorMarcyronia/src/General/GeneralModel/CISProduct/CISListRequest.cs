/*
 * Carries the filters for a marking-code list query and inherits paging fields from
 * PagginationUidRequest. Nearly every filter is nullable, so a caller sets only the ones it needs
 * and leaves the rest null. The date bounds go through the same custom converter that CISInfo
 * uses.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.CISProduct 
{
    public class CISListRequest: PagginationUidRequest
    {
        [JsonProperty(PropertyName = "cis")]
        public string CIS { get; set; }

        /// <summary>
        /// The C# name DateFrom differs from its key emissionDateFrom, and DateTo maps to
        /// emissionDateTo in the same way, so search by the key when matching payloads.
        /// </summary>
        [JsonProperty(PropertyName = "emissionDateFrom")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DateFrom { get; set; }

        [JsonProperty(PropertyName = "emissionDateTo")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DateTo { get; set; }

        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        [JsonProperty(PropertyName = "sn")]
        public string SN { get; set; }

        [JsonProperty(PropertyName = "tnVed10")]
        public string TNVed10 { get; set; }

        [JsonProperty(PropertyName = "producerInn")]
        public string ProducerInn { get; set; }

        [JsonProperty(PropertyName = "cisStatus")]
        public CISStatus? CisStatus { get; set; }

        [JsonProperty(PropertyName = "emissionType")]
        public EmissionType? EmissionType { get; set; }

        [JsonProperty(PropertyName = "packs")]
        public PacksType? Packs { get; set; }

        [JsonProperty(PropertyName = "cisAggregationState")]
        public CisAggregationStateType? CisAggregationState { get; set; }

        [JsonProperty(PropertyName = "pg")]
        public string Pg { get; set; }

        [JsonProperty(PropertyName = "documentId")]
        public string DocumentId { get; set; }

        [JsonProperty(PropertyName = "cisPackageType")]
        public CisPackageType? CisPackageType { get; set; }

        [JsonProperty(PropertyName = "tree")]
        public TreeType? Tree { get; set; }

        /// <summary>
        /// A nullable bool has three states: true, false, or null when the caller does not set it.
        /// </summary>
        [JsonProperty(PropertyName = "cache")]
        public bool? Cache { get; set; }

        [JsonProperty(PropertyName = "statusExt")]
        public StatusExtType? StatusExt { get; set; }
    }
}
