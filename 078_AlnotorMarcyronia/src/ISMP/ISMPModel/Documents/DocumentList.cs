/*
 * Holds the JSON models for listing documents. DocumentListRequest carries the filters sent with a
 * list query, and DocumentListRespond wraps the returned array of DocumentRespond entries. Dates
 * take three forms: request filters are raw strings, docDate goes through a string converter, and
 * receivedAt goes through a Unix-time converter.
 */
using System;
using System.Collections.Generic;

using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.Json;

using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    /// <summary>
    /// Derives from PagginationDidRequest, so its serialized form also includes the members
    /// declared there.
    /// </summary>
    public class DocumentListRequest : PagginationDidRequest
    {
        /// <summary>
        /// No converter applies to dateFrom or dateTo, so the caller must write the date text in
        /// exactly the format the endpoint expects.
        /// </summary>
        [JsonProperty(PropertyName = "dateFrom")]
        public string DateFromStr
        {
            get; set;
        }


        [JsonProperty(PropertyName = "dateTo")]
        public string DateToStr
        {
            get; set;
        }

        /// <summary>
        /// Номер документа.
        /// </summary>
        [JsonProperty(PropertyName = "number")]
        public string Number { get; set; }
        /// <summary>
        /// The filters are nullable, so each one can be left without a value.
        /// </summary>
        [JsonProperty(PropertyName = "documentFormat")]
        public DocumentFormat? DocumentFormat { get; set; }
        [JsonProperty(PropertyName = "documentStatus")]
        public DocumentStatus? DocumentStatus { get; set; }
        [JsonProperty(PropertyName = "documentType")]
        public DocumentType? DocumentType { get; set; }
        [JsonProperty(PropertyName = "inputFormat")]
        public bool? InputFormat { get; set; }
        [JsonProperty(PropertyName = "participantInn")]
        public string ParticipantInn { get; set; }
    }

    public class DocumentListRespond
    {
        [JsonProperty(PropertyName = "results")]
        public DocumentRespond[] Results { get; set; }
    }

    public class DocumentRespond
    {
        /// <summary>
        /// On read, Newtonsoft.Json puts every JSON member that matches no property into this
        /// dictionary, and on write it sends those entries back out, so unknown keys are kept.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, Newtonsoft.Json.Linq.JToken> ExtraFields;

        [JsonProperty(PropertyName = "number")]
        public string Number { get; set; }
        [JsonProperty(PropertyName = "docDate")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DocDate { get; set; }
        [JsonProperty(PropertyName = "receivedAt")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? ReceivedAt { get; set; }
        [JsonProperty(PropertyName = "type")]
        public DocumentType DocumentType { get; set; }
        [JsonProperty(PropertyName = "status")]
        public DocumentStatus DocumentStatus { get; set; }
        [JsonProperty(PropertyName = "senderName")]
        public string SenderName { get; set; }
        [JsonProperty(PropertyName = "receiverName")]
        public string ReceiverName { get; set; }
        [JsonProperty(PropertyName = "downloadStatus")]
        public string DownloadStatus { get; set; }
        [JsonProperty(PropertyName = "downloadDesc")]
        public string DownloadDesc { get; set; }
        [JsonProperty(PropertyName = "content")]
        public string Content { get; set; }
        /// <summary>
        /// Typed as object, so the body holds whatever JSON token Newtonsoft builds (a JObject for
        /// a JSON object), and the caller must cast or convert it.
        /// </summary>
        [JsonProperty(PropertyName = "body")]
        public object Body { get; set; }
        [JsonProperty(PropertyName = "input")]
        public bool Input { get; set; }
        [JsonProperty(PropertyName = "pdfFile")]
        public string PdfFile { get; set; }
        [JsonProperty(PropertyName = "errors")]
        public List<string> Errors { get; set; }

    }


}
