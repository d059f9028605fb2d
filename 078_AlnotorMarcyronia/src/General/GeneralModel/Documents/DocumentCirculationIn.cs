/*
 * Models documents that introduce goods into circulation. DocumentFTSCirculationIn and
 * DocumentCirculationIn both derive from DocumentBase and override GetOrganizationINN to return
 * their participant INN, while DocumentRemainsInfo keeps the base empty string.
 * DocumentCirculationInImport reuses DocumentCirculationIn's JSON shape unchanged under its own
 * type.
 */
using Alnotor.Marcyronia.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class DocumentFTSCirculationIn : DocumentBase
    {
        [Newtonsoft.Json.JsonProperty("trade_participant_inn")]
        public string TradeParticipantInn { get; set; }//ИНН участника оборота.

        [Newtonsoft.Json.JsonProperty("declaration_number")]
        public string DeclarationNumber { get; set; }//Номер ГТД

        /// <summary>
        /// Kept as a raw string here, whereas DocumentCirculationIn parses its declaration_date
        /// into a DateTime through a converter.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("declaration_date")]
        public string DeclarationDate { get; set; }//Дата ГТД

        [Newtonsoft.Json.JsonProperty("products_list")]
        public ISMP.ISMPModel.Documents.DocumentFTSCirculationInProductsList[] ProductsList { get; set; }//Список объектов торговли

        public override string GetOrganizationINN()
        {
            return TradeParticipantInn;
        }

        /// <summary>
        /// Serialization always writes LP_FTS_INTRODUCE_JSON, and the setter discards whatever
        /// "type" value deserialization supplies, so this class can't carry any other document
        /// type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "type")]
        public override DocumentType DocumentType
        {
            get
            {
                return GeneralModel.DocumentType.LP_FTS_INTRODUCE_JSON;
            }
            set
            {
                //do nothing
            }
        }
    }

    public class DocumentRemainsInfo : DocumentBase
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "trade_participant_inn")]
        public string TradeParticipantInn { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "products_list")]
        public RemainInfoSendProductsList[] Products { get; set; }
    }

    public class DocumentCirculationIn : DocumentBase
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantInn { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "producer_inn")]
        public string ProducerInn { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "owner_inn")]
        public string OwnerInn { get; set; }

        /// <summary>
        /// Nullable like MarkingType and DecisionCode, so an absent field stays null instead of
        /// becoming the enum's default member.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "production_type")]
        public ProductionType? ProductionType { get; set; }

        /// <summary>
        /// Uses the SUZ short-date converter, while declaration_date below uses the ISMP string
        /// converter, so the two dates go through different formats.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "production_date")]
        [Newtonsoft.Json.JsonConverter(typeof(SUZCustomDateTimeShortConverter))]
        public DateTime? ProductionDate { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "marking_type")]
        public MarkingType? MarkingType { get; set; }

        //GTD DATA 
        [Newtonsoft.Json.JsonProperty(PropertyName = "declaration_date")]
        [Newtonsoft.Json.JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DeclarationDate { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "declaration_number")]
        public string DeclarationNumber { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "customs_code")]
        public string CustomsCode { get; set; }

        /// <summary>
        /// Read and written through its own converter instead of Newtonsoft's default enum
        /// handling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "decision_code")]
        [Newtonsoft.Json.JsonConverter(typeof(GeneralCustomsCodeEnumIntConvertor))]
        public CustomsDecisionCode? DecisionCode { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "products")]
        public DocumentProduct[] Products { get; set; }

        /// <summary>
        /// Returns ParticipantInn, not ProducerInn or OwnerInn.
        /// </summary>
        public override string GetOrganizationINN()
        {
            return ParticipantInn;
        }

    }

    /// <summary>
    /// Declares no members, so it serializes exactly like DocumentCirculationIn and only the
    /// runtime type differs.
    /// </summary>
    public class DocumentCirculationInImport : DocumentCirculationIn
    {
    }
}
