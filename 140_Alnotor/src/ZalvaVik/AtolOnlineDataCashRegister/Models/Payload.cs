using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// This is the service's reply. No field is Required, so a missing value deserializes as 0 or
    /// null instead of failing. receipt_datetime is kept as the raw string, including its offset,
    /// and is never parsed. fn_number and ecr_registration_number are strings so that their 16
    /// digits, including leading zeros, survive. fiscal_document_number and
    /// fiscal_document_attribute are long. Each marks_result entry carries an int status: 0 means
    /// not checked, 1 means passed and 2 means failed. The list is null when the reply has no
    /// marks.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class Payload
    {
        /// <summary>
        /// Номер чека в смене
        /// </summary>
        [JsonProperty("fiscal_receipt_number")]
        public int FiscalReceiptNumber { get; set; }
        /// <summary>
        /// Номер смены, в которой пробит фискальный документ
        /// </summary>
        [JsonProperty("shift_number")]
        public int ShiftNumber { get; set; }
        /// <summary>
        /// Дата и время формирования фискального документа
        /// Формат YYYY-MM-DDThh:mm:ssTZD; пример: 2014-07-22T18:55:00+07.00
        /// </summary>
        [JsonProperty("receipt_datetime")]
        public string ReceiptDateTime { get; set; }
        /// <summary>
        /// Возвращает сумму расчета
        /// </summary>
        [JsonProperty("total")]
        public decimal Total { get; set; }
        /// <summary>
        /// Номер ФН
        /// Возвращаемый параметр  fn_number содержит цифровую строку из 16 символов
        /// </summary>
        [JsonProperty("fn_number")]
        public string FiscalStorageNumber { get; set; }
        /// <summary>
        /// Регистрационный номер ККТ
        /// Возвращаемый параметр  ecr_registration_number содержит цифровую строку из 16 символов
        /// </summary>
        [JsonProperty("ecr_registration_number")]
        public string KassaRegistrationNumber { get; set; }
        /// <summary>
        /// Номер фискального документа
        /// </summary>
        [JsonProperty("fiscal_document_number")]
        public long FiscalDocumentNumber { get; set; }
        /// <summary>
        /// Фискальный признак документа
        /// </summary>
        [JsonProperty("fiscal_document_attribute")]
        public long FiscalDocumentAttribute { get; set; }
        /// <summary>
        /// Адрес сайта ФНС. Параметр может быть передан в чеке на уровне документа (пакета).
        /// Если параметр отсутствует, то берется значение из настроек, заданных при регистрации кассы. 
        /// </summary>
        [JsonProperty("fns_site")]
        public string FnsSite { get; set; }
        /// <summary>
        /// ИНН ОФД
        /// </summary>
        [JsonProperty("ofd_inn")]
        public string OfdInn { get; set; }
        /// <summary>
        /// Адрес сайта для проверки чека в ОФД
        /// </summary>
        [JsonProperty("ofd_receipt_url")]
        public string OfdReceiptUrl { get; set; }
        /// <summary>
        /// Позиции со статусами их обработки для чека с товарами, подлежащими обязательной маркировке.
        /// Возможные статусы:
        /// •	0 - обработка не проводилась – при указании статуса обработки в параметре vendor_code
        /// •	1 - проверка пройдена – успешная проверка кода маркировки в ИС МП или при указании ems_result = 1 в параметре vendor_code
        /// •	2 - проверка не пройдена – проблемы в проверке кода маркировки в ИС МП или при указании ems_result = 2 в параметре vendor_code
        /// </summary>        
        [JsonProperty("marks_result")]
        public List<MarkResult> MarkResult { get; set; }

    }
}
