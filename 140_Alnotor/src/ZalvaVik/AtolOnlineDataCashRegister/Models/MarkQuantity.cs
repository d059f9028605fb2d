using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.Models
{

    /// <summary>
    /// Дробное количество маркированного товара
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class MarkQuantity
    {
        /// <summary>
        /// Дробная часть, числитель
        /// </summary>
        [JsonProperty("numerator", Required = Required.Always)]
        public int Numerator { get; private set; }
        /// <summary>
        /// Дроблная часть, знаменатель
        /// </summary>
        [JsonProperty("denominator", Required = Required.Always)]
        public int Denominator { get; private set; }      
    }
}
