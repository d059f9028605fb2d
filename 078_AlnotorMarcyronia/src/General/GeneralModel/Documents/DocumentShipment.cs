/*
 * Shipment document on DocumentBase: request type, primary document number and date, transfer
 * date, receiver, turnover type and products.
 */
using Alnotor.Marcyronia.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class DocumentShipment : DocumentBase
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "request_type")]
        public DocumentRequestType RequestType { get; set; }

        /// <summary>
        /// A long, whereas DocumentAccept keeps document_number as a string, so a non-numeric
        /// number in the JSON fails to deserialize into this property.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "document_num")]
        public long PrimaryDocumentNum { get; set; }

        /// <summary>
        /// These dates go through the ISMP string converter, whereas DocumentAccept reads the same
        /// names as Unix time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "document_date")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? PrimaryDocumentDate { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "transfer_date")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? TransferDate { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "receiver_inn")]
        public string ReceiverInn { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "turnover_type")]
        public ShipmentType TurnoverType { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "receiver")]
        public string Receiver { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "products")]
        public DocumentProduct[] Products { get; set; }

    }
}
