/*
 * Models an acceptance document built on DocumentBase: request type, release order, product list,
 * primary document details, both parties' INNs and names, turnover type and three dates. The dates
 * go through the Unix-time converter, whereas DocumentShipment reads the same document_date and
 * transfer_date names as strings.
 */
using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
        /// <summary>
        /// GetOrganizationINN isn't overridden, so it yields the base empty string even though two
        /// INNs are held here.
        /// </summary>
        public class DocumentAccept : DocumentBase
        {
            [JsonProperty(PropertyName = "request_type")]
            public DocumentRequestType RequestType { get; set; }//Тип запроса

            [JsonProperty(PropertyName = "release_order_number")]
            public string ReleaseOrderNumber { get; set; }// Номер заявки на выпуск продукции

            [JsonProperty(PropertyName = "products")]
            public DocumentProduct[] Products { get; set; }//Список продукции

            [JsonProperty(PropertyName = "document_date")]
            [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
            public DateTime? PrimaryDocumentDate { get; set; }//Дата документа	Формат Unix Time

            [JsonProperty(PropertyName = "transfer_date")]
            [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
            public DateTime? TransferDateUNIX { get; set; }//Дата отправки	Формат Unix Time

            /// <summary>
            /// Separate from the inherited Number, which maps to "number". This one maps to
            /// document_number and is a string, while DocumentShipment holds its document number as
            /// a long.
            /// </summary>
            [JsonProperty(PropertyName = "document_number")]
            public string PrimaryDocumentNumber { get; set; }//Номер документа

            [JsonProperty(PropertyName = "trade_sender_inn")]
            public string TradeSenderInn { get; set; }//ИНН поставщика

            [JsonProperty(PropertyName = "trade_owner_inn")]
            public string TradeOwnerInn { get; set; }//ИНН покупателя

            [JsonProperty(PropertyName = "trade_sender_name")]
            public string TradeSenderName { get; set; }//Наименование поставщика

            [JsonProperty(PropertyName = "trade_owner_name")]
            public string TradeOwnerName { get; set; }//Наименование покупателя

            [JsonProperty(PropertyName = "turnover_type")]
            public ShipmentType TurnoverType { get; set; }//Вид оборота

            [JsonProperty(PropertyName = "acceptance_date")]
            [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
            public DateTime? AcceptanceDateUNIX { get; set; }//Дата приемки	Формат Unix Time
        }
}
