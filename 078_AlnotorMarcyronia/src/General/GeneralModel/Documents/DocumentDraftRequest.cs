/*
 * Draft record that stands apart from DocumentBase: saved and registration dates read through the
 * ISMP string converter, the document type, owner INN, user id, document and draft identifiers and
 * an error text.
 */
using Alnotor.Marcyronia.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class DocumentDraftRequest
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "date_saved")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DateSaved { get; set; }

        /// <summary>
        /// A plain string, so the document content travels as text rather than as a nested JSON
        /// object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "document_body")]
        public string DocumentBody { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "document_type")]
        public DocumentType? DocumentType { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "organisation_inn")]
        public string OrganisationINN { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "registration_date")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? RegistrationDate { get; set; }
        
        /// <summary>
        /// Not nullable, so an unset value is 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "user_id")]
        public long UserId { get; set; }
        
        /// <summary>
        /// Both identifiers are plain strings, and no format is checked here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "document_uuid")]
        public string DocumentUUID { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "draft_uuid")]
        public string DraftUUID { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "errors")]
        public string Errors { get; set; }
    }

}
