using System;
using JetBrains.Annotations;
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Alnotor.Compact.Core;
using Alnotor.Warehouse.Compact;
using Alnotor;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Данные об основании коррекции
    /// </summary>
    [PublicAPI]
    [JsonObject(MemberSerialization.OptIn)]
    public sealed class CorrectionInfo
    {
        public CorrectionInfo(CRCorrectionReceiptParams param)
        {
            if (param == null)
            {
                // The null check is explicit, so the caller gets a localized message instead of a
                // bare dereference failure.
                throw new NullReferenceException(LR.Get("Correction parameters cannot be empty."));
            }
            
            // Every type other than Direction, including any added later, maps to SelfMade.
            this.CorrectionType = param.CorrectionReceiptType == CRCorrectionType.Direction
                                      ? CorrectionType.OnPrescription
                                      : CorrectionType.Independently;

            // The date is formatted as given, so the calendar day matches the document. For
            // example, 01:00 on 02.03 local time at UTC+3 is sent as "02.03.yyyy".
            this.BaseDate = param.CorrectionReceiptSourceDocDate.ToString("dd.MM.yyyy");
            this.BaseNumber = param.CorrectionReceiptSourceDocNumber;
        }
        
		/// <summary>
        /// Тип коррекции
        /// </summary>
        [JsonProperty("type", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public CorrectionType CorrectionType { get; set; }
        /// <summary>
        /// Дата предписания
        /// </summary>
        [JsonProperty("base_date", Required = Required.Always)]
        [LocalizedMinLength(1, "The date of the underlying document for correction must be filled in.")]
        public string BaseDate { get; set; }
        /// <summary>
        /// Номер предписания
        /// </summary>                                  
        [JsonProperty("base_number", Required = Required.Always)]
        [LocalizedMinLength(1, "The correction basis number must be filled in.")]
        public string BaseNumber { get; set; }
    }
}
