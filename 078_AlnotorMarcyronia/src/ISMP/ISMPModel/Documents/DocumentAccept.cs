/*
 * Describes an acceptance document for JSON exchange. DocumentAccept carries the header fields and
 * an array of DocumentAcceptProduct entries, and each entry has its own accepted flag. Two of its
 * dates pass through a custom converter, while the acceptance date stays a raw long, so the three
 * date fields cannot be handled the same way.
 */
using Alnotor.Marcyronia.General.GeneralModel;
namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    using Json;
    using Newtonsoft.Json;
    using System;

    public class DocumentAccept
    {
        [JsonProperty(PropertyName = "request_type")]
        public DocumentRequestType RequestType { get; set; }
        [JsonProperty(PropertyName = "release_order_number")]
        public string ReleaseOrderNumber { get; set; }
        [JsonProperty(PropertyName = "products")]
        public DocumentAcceptProduct[] Products { get; set; }
        /// <summary>
        /// DocumentDate and TransferDate are nullable and share the same custom converter, so a
        /// missing value deserializes to null rather than to a default date.
        /// </summary>
        [JsonProperty(PropertyName = "document_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? DocumentDate { get; set; }
        [JsonProperty(PropertyName = "transfer_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? TransferDate { get; set; }
        [JsonProperty(PropertyName = "document_number")]
        public string DocumentNumber { get; set; }
        [JsonProperty(PropertyName = "trade_sender_inn")]
        public string TradeSenderInn { get; set; }
        [JsonProperty(PropertyName = "trade_owner_inn")]
        public string TradeOwnerInn { get; set; }
        [JsonProperty(PropertyName = "trade_sender_name")]
        public string TradeSenderName { get; set; }
        [JsonProperty(PropertyName = "trade_owner_name")]
        public string TradeOwnerName { get; set; }
        [JsonProperty(PropertyName = "turnover_type")]
        public ShipmentType TurnoverType { get; set; }
        /// <summary>
        /// Unlike the other two dates, this one has no converter and keeps the raw number from the
        /// JSON; a missing value reads as 0.
        /// </summary>
        [JsonProperty(PropertyName = "acceptance_date")]
        public long AcceptanceDate { get; set; }
        [JsonProperty(PropertyName = "trade_recipient_inn")]
        public string TradeRecipientInn { get; set; }
        [JsonProperty(PropertyName = "sale")]
        public bool Sale { get; set; }
    }

    public class DocumentAcceptProduct
    {
        [JsonProperty(PropertyName = "uit_code")]
        public string UitCode { get; set; }
        [JsonProperty(PropertyName = "uitu_code")]
        public string Uitucode { get; set; }
        [JsonProperty(PropertyName = "product_description")]
        public string ProductDescription { get; set; }
        /// <summary>
        /// Cost and tax are strings, not numbers, so any formatting or parsing is left to the code
        /// that reads them.
        /// </summary>
        [JsonProperty(PropertyName = "product_cost")]
        public string ProductCost { get; set; }
        [JsonProperty(PropertyName = "product_tax")]
        public string ProductTax { get; set; }
        [JsonProperty(PropertyName = "accepted")]
        public bool Accepted { get; set; }
    }
}
