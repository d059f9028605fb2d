using Alnotor.Marcyronia.General.GeneralModel;
using System;
using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.Documents
{
    /// <summary>
    /// Документ - отгрузка
    /// </summary>
    public class DocumentShipment
    {
        /// <summary>
        /// Тип запроса
        /// </summary>
        [JsonProperty(PropertyName = "request_type")]
        public DocumentRequestType RequestType { get; set; }

        /// <summary>
        /// Номер документа
        /// </summary>
        [JsonProperty(PropertyName = "document_num")]
        public long DocumentNum { get; set; }

        /// <summary>
        /// Дата документа
        /// </summary>
        [JsonProperty(PropertyName = "document_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? DocumentDate { get; set; }

        /// <summary>
        /// Дата передачи
        /// </summary>
        [JsonProperty(PropertyName = "transfer_date")]
        [JsonConverter(typeof(ISMPCustomDateTimeStringConverter))]
        public DateTime? TransferDate { get; set; }

        /// <summary>
        /// ИНН получателя согласованный с АСП марк
        /// </summary>
        [JsonProperty(PropertyName = "receiver_inn")]
        public string ReceiverInn { get; set; }

        /// <summary>
        /// Реквизиты получателя список через ";"
        /// </summary>
        [JsonProperty(PropertyName = "receiver")]
        public string Receiver { get; set; }

        /// <summary>
        /// ИНН отправителя согласованный с АСП марк
        /// </summary>
        [JsonProperty(PropertyName = "sender_inn")]
        public string SenderInn { get; set; }

        /// <summary>
        /// Реквизиты отправителя список через ";"
        /// </summary>
        [JsonProperty(PropertyName = "sender")]
        public string Sender { get; set; }

        /// <summary>
        /// ИНН собственника согласованный с АСП марк
        /// </summary>
        [JsonProperty(PropertyName = "owner_inn")]
        public string OwnerInn { get; set; }

        /// <summary>
        /// Реквизиты собственника список через ";"
        /// </summary>
        [JsonProperty(PropertyName = "owner")]
        public string Owner { get; set; }

        /// <summary>
        /// Тип отгрузки
        /// </summary>
        [JsonProperty(PropertyName = "turnover_type")]
        public ShipmentType TurnoverType { get; set; }

        /// <summary>
        /// тип выбытия для ОМС "кейса с выбытием"
        /// </summary>
        [JsonProperty(PropertyName = "withdrawal_type")]
        public string WithdrawalType { get; set; }

        /// <summary>
        /// Дата выбытия при необходимости
        /// </summary>
        [JsonProperty(PropertyName = "withdrawal_date")]
        public string WithdrawalDate { get; set; }

        /// <summary>
        /// ID Иностранного контракта
        /// </summary>
        [JsonProperty(PropertyName = "st_contract_id")]
        public string StContractId { get; set; }

        /// <summary>
        /// Продажа физ лицу
        /// </summary>
        [JsonProperty(PropertyName = "to_not_participant")]
        public bool ToNotParticipant { get; set; }

        /// <summary>
        /// Перечень идентификаторов
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public DocumentShipmentProduct[] Products { get; set; }

        /// <summary>
        /// Вид выпуска
        /// </summary>
        [JsonProperty(PropertyName = "release_method")]
        public ReleaseMethod? ReleaseMethod { get; set; }

        /// <summary>
        /// Признак, является ли получатель стороной хозяйственного договора
        /// </summary>
        [JsonProperty(PropertyName = "sale")]
        public bool Sale { get; set; }

        /// <summary>
        /// Pdf-файл
        /// </summary>
        [JsonProperty(PropertyName = "pdfFile")]
        public string PdfFile { get; set; }

        /// <summary>
        /// Номер заказа
        /// </summary>
        [JsonProperty(PropertyName = "order_number")]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Наименование экспортера, обязательное при тип выбытия OUT_OF_RUSSIAN_TERRITORY
        /// </summary>
        [JsonProperty(PropertyName = "exporter_name")]
        public string ExporterName { get; set; }

        /// <summary>
        /// ИНН экспортера, обязательное при тип выбытия OUT_OF_RUSSIAN_TERRITORY
        /// </summary>
        [JsonProperty(PropertyName = "exporter_taxpayer_id")]
        public string ExporterTaxpayerId { get; set; }


        /// <summary>
        /// Дата заказа
        /// </summary>
        [JsonProperty(PropertyName = "order_date")]
        public string OrderDate { get; set; }
        
    }
}
