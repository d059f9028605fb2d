using System;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct
{
    /// <summary>
    /// A nested code inside a package; it repeats most fields of CISRespond but is a separate
    /// class, so changes must be made to both.
    /// </summary>
    public class CISRespondChild
    {
        /// <summary>
        /// Честный знак кода маркировки
        /// </summary>
        [JsonProperty(PropertyName = "cis")]
        public string CIS { get; set; }

        /// <summary>
        /// Команда преобразования DataMatrix в соответствии с требованием по формированию кода маркировки 
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        /// <summary>
        /// Торговая марка.  
        /// </summary>
        [JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }

        /// <summary>
        /// Дочерние коды честного знака
        /// </summary>
        [JsonProperty(PropertyName = "children")]
        public string[] Children { get; set; }

        /// <summary>
        /// Коллекция кодов маркировки, входящих в упаковку
        /// </summary>
        [JsonProperty(PropertyName = "childrenMap")]
        public string[] ChildrenMap { get; set; }

        /// <summary>
        /// Количество потомков
        /// </summary>
        [JsonProperty(PropertyName = "countChildren")]
        public int CountChildren { get; set; }

        /// <summary>
        /// Дата окончания срока годности (опаковка) ГГГГ-ММ-ДД (ISO-8601)
        /// </summary>
        [JsonProperty(PropertyName = "expireDate")]
        public string ExpireDate { get; set; }

        /// <summary>
        /// Дата производства (маркировка)
        /// </summary>
        [JsonProperty(PropertyName = "emissionDate")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? EmissionDate { get; set; }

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
        /// Уникальный числовой идентификатор
        /// </summary>
        [JsonProperty(PropertyName = "sgtin")]
        public string Sgtin { get; set; }

        /// <summary>
        /// Дата ввода в оборот. Timestamp в формате "yyyy-MM-ddTHH:mm:ss.SSSZ"
        /// </summary>
        [JsonProperty(PropertyName = "introducedDate")]
        public string IntroducedDate { get; set; }

        /// <summary>
        /// Идентификатор последнего документа 
        /// </summary>
        [JsonProperty(PropertyName = "lastDocId")]
        public string LastDocId { get; set; }

        /// <summary>
        /// Обработанные КМ, которые были источниками для текущей агрегации, распаковки, приёмки отчета об агрегации, распаковки
        /// </summary>
        [JsonProperty(PropertyName = "prevCises")]
        public string[] PrevCises { get; set; }

        /// <summary>
        /// Новые КМ, созданные в результате агрегации, распаковки, приёмки отчета об агрегации, распаковки 
        /// </summary>
        [JsonProperty(PropertyName = "nextCises")]
        public string[] NextCises { get; set; }

        /// <summary>
        /// ИНН владельца
        /// </summary>
        [JsonProperty(PropertyName = "ownerInn")]
        public string OwnerInn { get; set; }

        /// <summary>
        /// Наименование владельца
        /// </summary>
        [JsonProperty(PropertyName = "ownerName")]
        public string OwnerName { get; set; }


        /// <summary>
        /// packagetype
        /// </summary>
        [JsonProperty(PropertyName = "packageType")]
        public PacksType? PackType { get; set; }

        /// <summary>
        /// Идентификатор кода маркировки транспортной упаковки-родителя
        /// </summary>
        [JsonProperty(PropertyName = "parent")]
        public string Parent { get; set; }

        /// <summary>
        /// Идентификатор документа, в котором выгружен данный код маркировки до начала периода работы
        /// </summary>
        [JsonProperty(PropertyName = "prVetDocument")]
        public string PrVetDocument { get; set; }


        /// <summary>
        /// Дата производства (документ о вводе в оборот): Timestamp в формате "yyyy-MM-ddTHH:mm:ss.SSSZ"
        /// </summary>
        [JsonProperty(PropertyName = "producedDate")]
        public string ProducedDate { get; set; }

        /// <summary>
        /// Producer name as sent by the registry; there is no producer taxpayer id at this level.
        /// </summary>
        [JsonProperty(PropertyName = "producerName")]
        public string ProducerName { get; set; }


        /// <summary>
        /// Наименование товара
        /// </summary>
        [JsonProperty(PropertyName = "productName")]
        public string ProductName { get; set; }


        /// <summary>
        /// Nullable so a missing status can be told apart from a real enum value.
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public CISStatus? Status { get; set; }


        /// <summary>
        /// Extended status, reported alongside Status.
        /// </summary>
        [JsonProperty(PropertyName = "statusEx")]
        public StatusEx? StatusEx { get; set; }


        /// <summary>
        /// Agent fields match those in CISRespond.
        /// </summary>
        [JsonProperty(PropertyName = "agentInn")]
        public string AgentInn { get; set; }


        [JsonProperty(PropertyName = "agentName")]
        public string AgentName { get; set; }

        /// <summary>
        /// Дата последнего изменения статуса кода: Timestamp в формате "yyyy-MM-ddTHH:mm:ss.SSSZ"
        /// </summary>
        [JsonProperty(PropertyName = "lastStatusChangeDate")]
        public string LastStatusChangeDate { get; set; }

        /// <summary>
        /// Тип оборота товара
        /// </summary>
        [JsonProperty(PropertyName = "turnoverType")]
        public string TurnoverType { get; set; }

        /// <summary>
        /// Enum here, string in CISRespond; an unknown value will fail to deserialize here.
        /// </summary>
        [JsonProperty(PropertyName = "productGroup")]
        public ProductGroup? ProductGroup { get; set; }
    }
}
