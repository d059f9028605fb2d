/*
 * Maps one document, draft or final, to JSON for Newtonsoft.Json. The fields for saving and the
 * identifiers and errors that only a reply carries share one class, so the same type serves as the
 * request body and as the parsed reply.
 */
using Alnotor.Marcyronia.General.GeneralModel;
using System;

using Alnotor.Marcyronia.Json;

using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    /// <summary>
    /// Документ в том числе и черновой
    /// </summary>
    public class DocumentDraftRequest
    {
        /// <summary>
        /// Both date fields go through ISMPCustomDateTimeStringConverter, so their text format is
        /// fixed by that converter, not by the serializer's defaults.
        /// </summary>
        [JsonProperty(PropertyName = "date_saved")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DateSaved { get; set; }
        [JsonProperty(PropertyName = "document_body")]
        public string DocumentBody { get; set; }
        [JsonProperty(PropertyName = "document_type")]
        public DocumentType? DocumentType { get; set; }
        [JsonProperty(PropertyName = "organisation_inn")]
        public string OrganisationINN { get; set; }
        [JsonProperty(PropertyName = "registration_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? RegistrationDate { get; set; }
        /// <summary>
        /// A value type, so a reply without user_id deserializes to 0, not null.
        /// </summary>
        [JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        /// <summary>
        /// Есть только в ответе
        /// </summary>
        [JsonProperty(PropertyName = "document_uuid")]
        public string DocumentUUID { get; set; }
        /// <summary>
        /// Есть только в ответе
        /// </summary>
        [JsonProperty(PropertyName = "draft_uuid")]
        public string DraftUUID { get; set; }
        /// <summary>
        /// Есть только в ответе
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public string Errors { get; set; }
    }
}
