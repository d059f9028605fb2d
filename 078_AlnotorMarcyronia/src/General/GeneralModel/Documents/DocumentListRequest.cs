/*
 * Filter for listing documents. It extends PagginationDidRequest, so the paging, sorting and "did"
 * fields come along with these filters.
 */
using Alnotor.Marcyronia.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class DocumentListRequest : PagginationDidRequest
    {
        /// <summary>
        /// Both bounds are nullable and go through the ISMP string converter, like the draft dates.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "dateFrom")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DateFrom { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "dateTo")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DateTo { get; set; }

        /// <summary>
        /// Its own property, unrelated to DocumentBase.Number although both map to "number".
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "number")]
        public string Number { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "documentStatus")]
        public DocumentStatus? DocumentStatus { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "documentType")]
        public DocumentType? DocumentType { get; set; }

        /// <summary>
        /// Nullable, so leaving it unset keeps it null rather than false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "inputFormat")]
        public bool? InputFormat { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "participantInn")]
        public string ParticipantInn { get; set; }
    }

}
