using Alnotor.Marcyronia.General.GeneralModel;
using System;

using Alnotor.Marcyronia.Json;

using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    /// <summary>
    /// Header fields of an incoming circulation document; every value is optional so a null field
    /// can be left for the registry to fill or reject.
    /// </summary>
    public class DocumentCirculationInDescription
    {
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantInn { get; set; }
        [JsonProperty(PropertyName = "owner_inn")]
        public string OwnerInn { get; set; }
        [JsonProperty(PropertyName = "producer_inn")]
        public string ProducerInn { get; set; }
        [JsonProperty(PropertyName = "production_type")]
        public ProductionType? ProductionType { get; set; }
        /// <summary>
        /// Production date goes through the short-date converter while the declaration date below
        /// uses the registry string converter, so the two dates are written in different formats.
        /// </summary>
        [JsonProperty(PropertyName = "production_date")]
        [JsonConverter(typeof(SUZCustomDateTimeShortConverter))]
        public DateTime? ProductionDate { get; set; }
        [JsonProperty(PropertyName = "declaration_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DeclarationDate { get; set; }
        [JsonProperty(PropertyName = "declaration_number")]
        public string DeclarationNumber { get; set; }
        [JsonProperty(PropertyName = "customs_code")]
        public string CustomsCode { get; set; }
        [JsonProperty(PropertyName = "decision_code")]
        public string DecisionCode { get; set; }
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }
    }

    /// <summary>
    /// One product line of a circulation document; a line may carry an item code, a package code or
    /// both.
    /// </summary>
    public class DocumentCirculationInProduct
    {
        [JsonProperty(PropertyName = "uit_code")]
        public string UitCode { get; set; }
        [JsonProperty(PropertyName = "uitu_code")]
        public string UituCode { get; set; }
        [JsonProperty(PropertyName = "tnved_code")]
        public string TNvedCode { get; set; }
        [JsonProperty(PropertyName = "certificate_document")]
        public string CertificateDocument { get; set; }
        [JsonProperty(PropertyName = "certificate_document_number")]
        public string CertificateDocumentNumber { get; set; }
        [JsonProperty(PropertyName = "certificate_document_date")]
        public string CertificateDocumentDate { get; set; }
        [JsonProperty(PropertyName = "owner_inn")]
        public string OwnerInn { get; set; }
        [JsonProperty(PropertyName = "producer_inn")]
        public string ProducerInn { get; set; }
        /// <summary>
        /// Uses the same short-date converter as the header production date, so both should change
        /// together.
        /// </summary>
        [JsonProperty(PropertyName = "production_date")]
        [JsonConverter(typeof(SUZCustomDateTimeShortConverter))]
        public DateTime? ProductionDate { get; set; }
        [JsonProperty(PropertyName = "vsd_number")]
        public string VsdNumber { get; set; }
    }

    //Документ о ввозе на территорию РФ и введении в оборот товаров, Иностранный производитель -форма 7 (в формате JSON) 
    //Документ о ввозе на территорию РФ и введении в оборот товаров, Производитель из ЕАЭС - форма 7 (в формате JSON)
    public class DocumentCirculationInImport : DocumentCirculationIn
    {
        /// <summary>
        /// Overrides the base document type with a default, so a new import document already
        /// carries its type without the caller setting it.
        /// </summary>
        [JsonProperty(PropertyName = "doc_type")]
        public override string DocType { get; set; } = "GOODSIMPORT";

        [JsonProperty(PropertyName = "pdfFile")]
        public string PdfFile { get; set; }
    }





    /// <summary>
    /// Request body for creating a document in the registry. The body is sent as Base64 text and
    /// must match the declared format and type.
    /// </summary>
    public class DocumentCreateRequest
    {
        /// <summary>
        /// BASE64-представление электронного двоичного документа. 
        /// @label Document body
        /// </summary>
        [JsonProperty(PropertyName = "product_document")]
        public string ProductDocument { get; set; }
        /// <summary>
        /// Подтип электронного двоичного документа, в формате JSON. Значения определяются согласно «Представление полей
        /// документа» раздела «Обмен данными» методических указаний
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public DocumentType? Type { get; set; }
        /// <summary>
        /// Формат представления: бинарный (MANUAL) или в формате JSON (CSV).
        /// @label Document format
        /// </summary>
        [JsonProperty(PropertyName = "document_format")]
        public DocumentFormat DocumentFormat { get; set; }

        /// <summary>
        /// Подпись владельца. Может передаваться пустым.
        /// @label Signature
        /// </summary>
        [JsonProperty(PropertyName = "signature")]
        public string Signature { get; set; }
        /// <summary>
        /// Представление полей документа. 
        /// @label Product group
        /// </summary>
        [JsonProperty(PropertyName = "product_group")]
        public ProductGroup ProductGroup { get; set; }
    }
}
