using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// This is a reply model. OptOut binds every public property, and absent fields keep their
    /// defaults (0 or null). An unknown "type" name fails deserialization through
    /// StringEnumConverter.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class Error
    {
         /// <summary>
        /// Код ошибки
        /// </summary>
        [JsonProperty("code")]
        public int Code { get; set; }                   
        /// <summary>
        /// Идентификатор ошибки.
        /// UUID, используется для связи с журналом ошибок
        /// </summary>
        [JsonProperty("error_id")]
        public string ErrorId { get; set; }             

        /// <summary>
        /// Текст ошибки
        /// </summary>
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ErrorType Type { get; set; }             
    }
}
