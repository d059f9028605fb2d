using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Класс для оформления возврата в оборот
    /// </summary>
    public class LP_RETURN
    {
        /// <summary>
        /// Класс для оформления возврата в оборот
        /// </summary>
        public LP_RETURN()
        {
            // Created empty so the list exists before items are appended; "products_list" is
            // serialized even when empty because null values are not ignored for it.
            Products = new List<LP_RETURN_PRODUCTS>();
        }
        /// <summary>
        /// ИНН торговой компании, в которой оформляется возврат
        /// </summary>
        [JsonProperty("trade_participant_inn")]
        public string TradeParticipantInn { get; set; }
        /// <summary>
        /// Тип возврата
        /// </summary>
        [JsonProperty("return_type")]
        public string ReturnType { get; set; }
        /// <summary>
        /// Признак оплаты
        /// </summary>
        [JsonProperty("paid",NullValueHandling=NullValueHandling.Ignore)]
        public bool? Paid { get; set; }
        /// <summary>
        /// Идентификатор государственного контракта
        /// </summary>
        [JsonProperty("state_contract_id",NullValueHandling=NullValueHandling.Ignore)]
        public string StateContractId { get; set; }
        /// <summary>
        /// Тип первичного документа по возврату
        /// </summary>
        [JsonProperty("primary_document_type",NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentType { get; set; }
        /// <summary>
        /// Строка, содержащая номер документа по возврату
        /// </summary>
        [JsonProperty("primary_document_number",NullValueHandling=NullValueHandling.Ignore)]
        public string PrimaryDocumentNumber { get; set; }
        /// <summary>
        /// Дата документа по возврату
        /// </summary>
        [JsonProperty("primary_document_date",NullValueHandling=NullValueHandling.Ignore)]
        public string PrimaryDocumentDate { get; set; }
        /// <summary>
        /// Наименование документа по возврату
        /// </summary>
        [JsonProperty("primary_document_custom_name", NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentCustomName { get; set; }
        /// <summary>
        /// Тип документа, подтверждающего качество
        /// </summary>
        [JsonProperty("certificate_type", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateType { get; set; }
        /// <summary>
        /// Номер документа, подтверждающего качество
        /// </summary>
        [JsonProperty("certificate_number", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateNumber { get; set; }
        /// <summary>
        /// Дата документа, подтверждающего качество
        /// </summary>
        [JsonProperty("certificate_date", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateDate { get; set; }
        /// <summary>
        /// Список КИ
        /// </summary>
        [JsonProperty("products_list")]
        public List<LP_RETURN_PRODUCTS> Products { get; set; }

        /// <summary>
        /// Товарная группа
        /// </summary>
        [JsonIgnore]
        public string ProductGroup { get; set; }
    }
    /// <summary>
    /// One entry per marking code in a return; the paid, primary document and certificate fields
    /// repeat the document-level ones and are omitted from JSON when null, so either level can
    /// carry them.
    /// </summary>
    public class LP_RETURN_PRODUCTS
    {
        /// <summary>
        /// Serialized even when null, because this property has no null-ignore setting.
        /// </summary>
        [JsonProperty("ki")]
        public string KI { get; set; }
        /// <summary>
        /// Nullable so that an unset value is left out of the JSON entirely instead of being sent
        /// as false.
        /// </summary>
        [JsonProperty("paid",NullValueHandling = NullValueHandling.Ignore)]
        public bool? Paid { get; set; }
        [JsonProperty("primary_document_type",NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentType { get; set; }
        [JsonProperty("primary_document_number", NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentNumber { get; set; }
        [JsonProperty("primary_document_date", NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentDate { get; set; }
        [JsonProperty("primary_document_custom_name", NullValueHandling = NullValueHandling.Ignore)]
        public string PrimaryDocumentCustomName { get; set; }
        /// <summary>
        /// Тип сертификата, подтв. Качество
        /// </summary>
        [JsonProperty("certificate_type", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateType { get; set; }
        /// <summary>
        /// Номер сертификата, подтв. качество
        /// </summary>
        [JsonProperty("certificate_number", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateNumber { get; set; }
        /// <summary>
        /// Дата сертификата подтв.качество
        /// </summary>
        [JsonProperty("certificate_date", NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateDate { get; set; }
    }
}
