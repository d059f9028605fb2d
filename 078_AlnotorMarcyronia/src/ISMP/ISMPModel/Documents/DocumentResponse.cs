/*
 * Request bodies for several document payloads, sent through Newtonsoft.Json. Each is a header
 * object that nests an array or list of per-item objects. The classes hold no logic; JsonProperty
 * maps every field to a snake_case or camelCase key. Dates are handled in three ways: plain
 * DateTime with no converter, DateTime through ISMPCustomDateTimeUnixTimeConverter, or
 * preformatted strings that the caller builds.
 */
using System;
using System.Collections.Generic;

using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.Json;

using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    /// <summary>
    /// DocType has no default here, so the caller must set it; if it is never set it stays null.
    /// </summary>
    public class DocumentCommissioningContractCreate
    {
        [JsonProperty(PropertyName = "doc_type")]
        public string DocType { get; set; }
        [JsonProperty(PropertyName = "producer_inn")]
        public string ProducerInn { get; set; }
        [JsonProperty(PropertyName = "owner_inn")]
        public string OwnerInn { get; set; }
        /// <summary>
        /// A non-nullable DateTime with no converter: an instance whose date is never set still
        /// holds DateTime.MinValue, and the value is written with the serializer's own date
        /// settings.
        /// </summary>
        [JsonProperty(PropertyName = "production_date")]
        public DateTime ProductionDate { get; set; }
        /// <summary>
        /// The property name and the key differ: ProductionOrder, typed ProductionType, is sent as
        /// production_order.
        /// </summary>
        [JsonProperty(PropertyName = "production_order")]
        public ProductionType ProductionOrder { get; set; }
        [JsonProperty(PropertyName = "products_list")]
        public DocumentCommissioningContractCreateProducts[] Products { get; set; }
        [JsonProperty(PropertyName = "owner")]
        public bool Owner { get; set; }
        /// <summary>
        /// Owner is a bool and Producer a string, kept apart from owner_inn and producer_inn;
        /// nothing here relates the two pairs.
        /// </summary>
        [JsonProperty(PropertyName = "producer")]
        public string Producer { get; set; }


    }

    /// <summary>
    /// The per-item production date is nullable, but CertificateDocDate is not, so it always has a
    /// value, which is DateTime.MinValue if it was never assigned.
    /// </summary>
    public class DocumentCommissioningContractCreateProducts
    {
        [JsonProperty(PropertyName = "uit")]
        public string Uit { get; set; }
        [JsonProperty(PropertyName = "uitu")]
        public string Uitu { get; set; }
        [JsonProperty(PropertyName = "tnved_code")]
        public string TnvedCode { get; set; }
        [JsonProperty(PropertyName = "production_date")]
        public DateTime? ProductionDate { get; set; }
        [JsonProperty(PropertyName = "certificate_doc_type")]
        public CertificateDocument CertificateDocType { get; set; }
        [JsonProperty(PropertyName = "certificate_doc_number")]
        public string CertificateDocNumber { get; set; }
        [JsonProperty(PropertyName = "certificate_doc_date")]
        public DateTime CertificateDocDate { get; set; }
    }

    /// <summary>
    /// Every date in this payload and in its items is a string that passes through unchanged, so
    /// the caller chooses its format.
    /// </summary>
    public class DocumentCommissioningIndiCreate
    {
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantInn { get; set; }
        [JsonProperty(PropertyName = "doc_type")]
        public string DocType { get; set; }
        [JsonProperty(PropertyName = "product_receiving_date")]
        public string ProductReceivingDate { get; set; }
        [JsonProperty(PropertyName = "products_list")]
        public DocumentCommissioningIndiCreateProducts[] Products { get; set; }

    }

    /// <summary>
    /// An item has both receivingDate and product_receiving_date, and the header has
    /// product_receiving_date too; these are separate strings, and nothing here keeps them equal.
    /// </summary>
    public class DocumentCommissioningIndiCreateProducts
    {
        [JsonProperty(PropertyName = "uit")]
        public string Uit { get; set; }
        [JsonProperty(PropertyName = "productName")]
        public string ProductName { get; set; }
        [JsonProperty(PropertyName = "receivingDate")]
        public string ReceivingDate { get; set; }
        [JsonProperty(PropertyName = "uitu")]
        public string Uitu { get; set; }
        [JsonProperty(PropertyName = "product_receiving_date")]
        public string ProductReceivingDate { get; set; }
    }


    /// <summary>
    /// The cancellation reason is nullable both here and on each DocumentKm, so it can be given for
    /// the whole document, per code, or both.
    /// </summary>
    public class DocumentKmCancellationCreate
    {
        [JsonProperty(PropertyName = "pdfFile")]
        public string PdfFile { get; set; }
        [JsonProperty(PropertyName = "trade_participant_inn")]
        public string TradeParticipantInn { get; set; }
        [JsonProperty(PropertyName = "cancellation_reason")]
        public CancellationReason? CancellationReason { get; set; }
        /// <summary>
        /// Non-nullable and without a converter, like the production dates above, so an unset date
        /// means DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "cancellation_doc_date")] public DateTime CancellationDocDate { get; set; }
        [JsonProperty(PropertyName = "cancellation_doc_number")] public string CancellationDocNumber { get; set; }
        /// <summary>
        /// Unlike the other item collections here, this is a List, so items can be appended after
        /// the object is built.
        /// </summary>
        [JsonProperty(PropertyName = "km_list")]
        public List<DocumentKm> KmList { get; set; }
    }

    public class DocumentKm
    {
        [JsonProperty(PropertyName = "uit")]
        public string Uit { get; set; }
        [JsonProperty(PropertyName = "uitu")]
        public string Uitu { get; set; }
        [JsonProperty(PropertyName = "cancellation_reason")]
        public CancellationReason? CancellationReason { get; set; }
    }

    /// <summary>
    /// Adds no members, so its JSON has exactly the shape of the base class, and only the CLR type
    /// tells the two apart.
    /// </summary>
    public class DocumentKmCancellationAppliedCreate : DocumentKmCancellationCreate
    {
        //Почему-то повторяет полностью DocumentKmCancellationCreate
    }
    //Отправить остатки API v3
    public class RemainInfoSend
    {
        [JsonProperty(PropertyName = "trade_participant_inn")]
        public string TradeParticipantInn { get; set; }
        [JsonProperty(PropertyName = "products_list")]
        public RemainInfoSendProductsList[] Products { get; set; }

    }

    //Отправить остатки API v3
    public class RemainInfoSendProductsList
    {
        /// <summary>
        /// ProductGender is typed RamainGender and ReleaseMethod is typed ReleaseMethod, so their
        /// JSON form depends on how those enums serialize.
        /// </summary>
        [JsonProperty(PropertyName = "product_gender")]
        public RamainGender ProductGender { get; set; }
        /// <summary>
        /// The key is tnved_code_2, not the tnved_code used by the other classes here.
        /// </summary>
        [JsonProperty(PropertyName = "tnved_code_2")]
        public string TnvedCode { get; set; }
        [JsonProperty(PropertyName = "release_method")]
        public ReleaseMethod ReleaseMethod { get; set; }
        [JsonProperty(PropertyName = "brand")] public string Brand { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "model")]
        public string Model { get; set; }
        [JsonProperty(PropertyName = "consumer_age")] public ReleaseMethod? ConsumerAge { get; set; }
    }

    /// <summary>
    /// Uses the same trade_participant_inn and products_list keys as RemainInfoSend; only the item
    /// type differs, so the two payloads can be told apart only by their item fields.
    /// </summary>
    public class RemainSend
    {
        [JsonProperty(PropertyName = "trade_participant_inn")]
        public string TradeParticipantInn { get; set; }
        [JsonProperty(PropertyName = "products_list")]
        public RemainSendProductsList[] Products { get; set; }

    }

    public class RemainSendProductsList
    {
        /// <summary>
        /// The property names match their keys in lower case, and every field, the dates included,
        /// is a plain string.
        /// </summary>
        [JsonProperty(PropertyName = "ki")]
        public string ki { get; set; }
        [JsonProperty(PropertyName = "kitu")]
        public string kitu { get; set; }
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }
        [JsonProperty(PropertyName = "declaration_number")]
        public string DeclarationNumber { get; set; }
        [JsonProperty(PropertyName = "declaration_date")]
        public string DeclarationDate { get; set; }
        [JsonProperty(PropertyName = "certificate_type")]
        public string CertificateType { get; set; }
        [JsonProperty(PropertyName = "certificate_number")]
        public string CertificateNumber { get; set; }
        [JsonProperty(PropertyName = "certificate_date")]
        public string CertificateDate { get; set; }

    }

    /// <summary>
    /// The remarking date and cause appear on the header and again on each product. The header date
    /// is non-nullable while the product date is nullable, and nothing here copies one into the
    /// other.
    /// </summary>
    public class RemarkingSend
    {
        [JsonProperty(PropertyName = "participant")]
        public string Participant { get; set; }
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantInn { get; set; }
        [JsonProperty(PropertyName = "remarking_date")]
        public DateTime RemarkingDate { get; set; }
        [JsonProperty(PropertyName = "remarking_cause")]
        public RemarkingCause RemarkingCause { get; set; }

        [JsonProperty(PropertyName = "products")]
        public RemarkingSendProduct[] Products { get; set; }
    }

    public class RemarkingSendProduct
    {
        /// <summary>
        /// The certificate type is the CertificateDocument enum, while CertificateDocumentDate is a
        /// nullable DateTime with no converter.
        /// </summary>
        [JsonProperty(PropertyName = "certificate_document")]
        public CertificateDocument CertificateDocument { get; set; }
        [JsonProperty(PropertyName = "certificate_document_number")]
        public string CertificateDocumentNumber { get; set; }
        [JsonProperty(PropertyName = "certificate_document_date")]
        public DateTime? CertificateDocumentDate { get; set; }
        [JsonProperty(PropertyName = "last_uin")] public string LastUin { get; set; }
        [JsonProperty(PropertyName = "new_uin")] public string NewUin { get; set; }
        [JsonProperty(PropertyName = "remarking_date")] public DateTime? RemarkingDate { get; set; }
        [JsonProperty(PropertyName = "remarking_cause")]
        public RemarkingCause RemarkingCause { get; set; }

    }

    /// <summary>
    /// Header fields sit beside a products array, and each product repeats
    /// primary_document_custom_name, which can differ from the header's value.
    /// </summary>
    public class Receipt
    {
        [JsonProperty(PropertyName = "kkt_number")] public string KktNumber { get; set; }
        [JsonProperty(PropertyName = "pdfFile")] public string PdfFile { get; set; }
        /// <summary>
        /// The property name and the JSON key match; the key is what the registry receives.
        /// </summary>
        [JsonProperty(PropertyName = "order_number")] public string OrderNumber { get; set; }
        [JsonProperty(PropertyName = "primary_document_custom_name")] public string PrimaryDocumentCustomName { get; set; }

        /// <summary>
        /// Nullable, and both read and written through the Unix-time converter, as are action_date
        /// and document_date below.
        /// </summary>
        [JsonProperty(PropertyName = "order_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? OrderDate { get; set; }

        //  Инн
        [JsonProperty(PropertyName = "inn")]
        public string Inn { get; set; }

        //  Действие
        [JsonProperty(PropertyName = "action")]
        public int Action { get; set; }

        [JsonProperty(PropertyName = "action_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? ActionDate { get; set; }

        /// <summary>
        /// An int here, like action above, not the DocumentType enum used by DocumentRespond, so
        /// any integer passes through without an enum check.
        /// </summary>
        [JsonProperty(PropertyName = "document_type")]
        public int DocumentType { get; set; }

        [JsonProperty(PropertyName = "document_number")]
        public string DocumentNumber { get; set; }

        [JsonProperty(PropertyName = "document_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeUnixTimeConverter))]
        public DateTime? DocumentDate { get; set; }


        [JsonProperty(PropertyName = "products")]
        public ReceiptProduct[] Products { get; set; }
    }

    /// <summary>
    /// Cost and tax are strings, so the caller formats the numbers, and this model does no numeric
    /// parsing or rounding.
    /// </summary>
    public class ReceiptProduct
    {
        //  КИ/КИТУ в кассовом чеке
        [JsonProperty(PropertyName = "cis")]
        public string Cis { get; set; }

        //  Цена товара в чеке
        [JsonProperty(PropertyName = "product_cost")]
        public string ProductCost { get; set; }

        //  Налог на товар
        [JsonProperty(PropertyName = "product_tax")]
        public string ProductTax { get; set; }

        //  Дата кассового чека
        [JsonProperty(PropertyName = "primary_document_date")]
        public string PrimaryDocumentDate { get; set; }

        //  Номер кассового чека
        [JsonProperty(PropertyName = "primary_document_number")]
        public string PrimaryDocumentNumber { get; set; }

        //  Тип кассового чека
        [JsonProperty(PropertyName = "primary_document_type")]
        public string PrimaryDocumentType { get; set; }

        //  Наименование первичного документа
        [JsonProperty(PropertyName = "primary_document_custom_name")]
        public string PrimaryDocumentCustomName { get; set; }
    }

    // Отменить перевозку
    public class DocumentShipmentCancel
    {
        /// <summary>
        /// Carries two shipment numbers, shipment_number and cancel_shipment_number, as separate
        /// strings; the date is text the caller formats.
        /// </summary>
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantInn { get; set; }
        [JsonProperty(PropertyName = "shipment_number")]
        public string ShipmentNumber { get; set; }
        [JsonProperty(PropertyName = "pdfFile")]
        public string PdfFile { get; set; }
        [JsonProperty(PropertyName = "cancel_shipment_number")]
        public string CancelShipmentNumber { get; set; }
        [JsonProperty(PropertyName = "cancel_shipment_date")]
        public string CancelShipmentDate { get; set; }
    }
}
