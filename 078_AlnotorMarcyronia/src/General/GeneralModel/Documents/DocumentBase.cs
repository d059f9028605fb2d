/*
 * Common header for document models: number, two dates read through the Unix-time converter, type,
 * status, sender name and download status.
 */
using Alnotor.Marcyronia.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class DocumentBase
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "number")]
        public string Number { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "docDate")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? DocDate { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "receivedAt")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? ReceivedAt { get; set; }

        /// <summary>
        /// Virtual so a subtype can pin its type; DocumentFTSCirculationIn returns a fixed value
        /// and ignores assignments.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "type")]
        public virtual DocumentType DocumentType { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "status")]
        public DocumentStatus? DocumentStatus { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "senderName")]
        public string SenderName { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "downloadStatus")]
        public string DownloadStatus { get; set; }

        /// <summary>
        /// Subtypes that carry a participant INN override this, and a subtype that doesn't override
        /// it gets the empty string.
        /// </summary>
        public virtual string GetOrganizationINN()
        {
            return "";
        }
    }
}
