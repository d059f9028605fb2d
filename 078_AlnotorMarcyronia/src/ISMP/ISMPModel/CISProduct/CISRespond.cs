/*
 * Holds one marking-code record as Newtonsoft.Json reads it: each property binds to the JSON key
 * in its attribute, and a key that is absent leaves the property at its default. Most enum fields
 * are nullable, so a missing key gives null rather than an enum value. LastDocType is not nullable
 * and falls back to the zero value of DocumentType. EmissionDate is parsed by
 * ISMPCustomDateTimeStringConverter, while the other date fields stay as raw strings.
 * CISMarkedRespond derives from this type without adding members.
 */
using System;
using System.Collections.Generic;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct
{
    public class CISRespond
    {
        [JsonProperty(PropertyName = "cis")]
        public string CIS { get; set; }

        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        [JsonProperty(PropertyName = "tnVedEaes")]
        public string TNVedEaes { get; set; }

        [JsonProperty(PropertyName = "tnVedEaesGroup")]
        public string TNVedEaesGroup { get; set; }

        [JsonProperty(PropertyName = "productName")]
        public string ProductName { get; set; }

        /// <summary>
        /// This is the one date here parsed into a DateTime; the converter handles the string form,
        /// and a missing key leaves null.
        /// </summary>
        [JsonProperty(PropertyName = "emissionDate")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? EmissionDate { get; set; }

        [JsonProperty(PropertyName = "ownerInn")]
        public string OwnerInn { get; set; }

        [JsonProperty(PropertyName = "ownerName")]
        public string OwnerName { get; set; }

        /// <summary>
        /// Marked Obsolete, so code that reads or sets it gets a compiler warning. It is still
        /// bound to "type" and filled during deserialization.
        /// </summary>
        [Obsolete("v17.0")]
        [JsonProperty(PropertyName = "type")]
        public CISType? CISType { get; set; }

        /// <summary>
        /// Obsolete like CISType, but still deserialized from "markingType".
        /// </summary>
        [Obsolete("v17.0")]
        [JsonProperty(PropertyName = "markingType")]
        public MarkingType? MarkingType { get; set; }

        /// <summary>
        /// A non-nullable int, so a missing key leaves 0, and 0 can't tell an empty package from an
        /// absent count.
        /// </summary>
        [JsonProperty(PropertyName = "countChildren")]
        public int CountChildren { get; set; }

        /// <summary>
        /// Bound through the attribute key "packageType", not the property name, so renaming
        /// PackType doesn't change the JSON mapping.
        /// </summary>
        [JsonProperty(PropertyName = "packageType")]
        public PacksType? PackType { get; set; }

        [JsonProperty(PropertyName = "parent")]
        public string Parent { get; set; }

        /// <summary>
        /// Status and StatusEx are separate nullable keys; nothing here ties one to the other.
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public CISStatus? Status { get; set; }

        [JsonProperty(PropertyName = "emissionType")]
        public EmissionType? EmissionType { get; set; }

        [JsonProperty(PropertyName = "uit")]
        public string Uit { get; set; }

        [JsonProperty(PropertyName = "uitu")]
        public string Uitu { get; set; }

        [JsonProperty(PropertyName = "statusEx")]
        public StatusEx? StatusEx { get; set; }

        [JsonProperty(PropertyName = "sgtin")]
        public string Sgtin { get; set; }

        /// <summary>
        /// ReceiptDate and the string dates after it are kept exactly as received. They are not
        /// parsed or checked for format, so callers must parse them themselves.
        /// </summary>
        [JsonProperty(PropertyName = "receiptDate")]
        public string ReceiptDate { get; set; }

        [JsonProperty(PropertyName = "producedDate")]
        public string ProducedDate { get; set; }

        [JsonProperty(PropertyName = "participantInn")]
        public string ParticipantInn { get; set; }

        [JsonProperty(PropertyName = "participantName")]
        public string ParticipantName { get; set; }

        [JsonProperty(PropertyName = "prVetDocument")]
        public string PrVetDocument { get; set; }

        [JsonProperty(PropertyName = "lastDocId")]
        public string LastDocId { get; set; }

        [JsonProperty(PropertyName = "introducedDate")]
        public string IntroducedDate { get; set; }

        [JsonProperty(PropertyName = "expireDate")]
        public string ExpireDate { get; set; }
       
        /// <summary>
        /// Наименование экспортера, обязательное при тип выбытия OUT_OF_RUSSIAN_TERRITORY
        /// </summary>
        [JsonProperty(PropertyName = "exporterName")]
        public string ExporterName { get; set; }

        /// <summary>
        /// ИНН экспортера, обязательное при тип выбытия OUT_OF_RUSSIAN_TERRITORY
        /// </summary>
        [JsonProperty(PropertyName = "exporterTaxpayerId")]
        public string ExporterTaxpayerId { get; set; }

        /// <summary>
        /// DateChange is another raw string date, not converted.
        /// </summary>
        [JsonProperty(PropertyName = "dateChange")]
        public string DateChange { get; set; }

        /// <summary>
        /// Nullable, so it stays null when the record carries no withdrawal reason.
        /// </summary>
        [JsonProperty(PropertyName = "withdrawReason")]
        public WithdrawReason? WithdrawReason { get; set; }

        /// <summary>
        /// AgentInn and AgentName are independent strings; either may be present without the other.
        /// </summary>
        [JsonProperty(PropertyName = "agentInn")]
        public string AgentInn { get; set; }

        [JsonProperty(PropertyName = "agentName")]
        public string AgentName { get; set; }

        /// <summary>
        /// Коллекция кодов маркировки, входящих в упаковку
        /// </summary>
        [JsonProperty(PropertyName = "children")]
        public CISRespondChild[] children { get; set; }

        /// <summary>
        /// PrevCises and NextCises stay null when their keys are absent, so check for null before
        /// iterating.
        /// </summary>
        [JsonProperty(PropertyName = "prevCises")]
        public string[] PrevCises { get; set; }

        [JsonProperty(PropertyName = "nextCises")]
        public string[] NextCises { get; set; }

        #region Дополнительные данные

        /// <summary>
        /// Наименование производителя товара
        /// </summary>
        [JsonProperty("producerName")]
        public string ProducerName { get; set; }

        /// <summary>
        /// ИНН производителя товара
        /// </summary>
        [JsonProperty("producerInn")]
        public string ProducerInn { get; set; }

        /// <summary>
        /// Non-nullable, unlike the other enums. A missing key gives DocumentType's zero value, and
        /// an explicit JSON null fails deserialization under default settings.
        /// </summary>
        [JsonProperty("lastDocType")]
        public DocumentType LastDocType { get; set; }

        /// <summary>
        /// CisChildren comes from "cisChildren" as plain strings. It is separate from the
        /// "children" array of CISRespondChild objects, and nothing keeps the two in step.
        /// </summary>
        [JsonProperty("cisChildren")]
        public List<string> CisChildren { get; set; }

        /// <summary>
        /// Наименование прошлого агента
        /// </summary>
        [JsonProperty("previousAgentName")]
        public string PreviousAgentName { get; set; }

        /// <summary>
        /// ИНН прошлого агента
        /// </summary>
        [JsonProperty("previousAgentInn")]
        public string PreviousAgentInn { get; set; }

        /// <summary>
        /// Тип оборота товара
        /// </summary>
        [JsonProperty("turnoverType")]
        public string TurnoverType { get; set; }
        
        /// <summary>
        /// Дата последнего изменения статуса кода: Timestamp в формате "yyyy-MM-ddTHH:mm:ss.SSSZ"
        /// </summary>
        [JsonProperty("lastStatusChangeDate")]
        public string LastStatusChangeDate { get; set; }

        /// <summary>
        /// Here "productGroup" is read as a string, while CISRespondChild reads the same key into a
        /// nullable ProductGroup enum.
        /// </summary>
        [JsonProperty("productGroup")]
        public string ProductGroup { get; set; }

        #endregion
    }
}
