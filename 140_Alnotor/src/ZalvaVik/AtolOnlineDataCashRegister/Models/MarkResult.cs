using Newtonsoft.Json;


namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{
    /// <summary>
    /// Результат обработки кода маркировки
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class MarkResult
    {
        /// <summary>
        /// Позиция товара
        /// </summary>
        [JsonProperty("position")]
        public int Position { get; set; }
        /// <summary>
        /// Код маркировки
        /// </summary>
        [JsonProperty("mark_code")]
        public string MarkCode { get; set; }
        /// <summary>
        /// Результат обработки
        /// </summary>
        [JsonProperty("result")]
        public int Result { get; set; }
    }
}
