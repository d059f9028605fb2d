using Newtonsoft.Json;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModelV2
{
    /// <summary>
    /// Pool status in the second protocol version.
    /// </summary>
    public class ICStatusResponse
    {
        /// <summary>
        /// исходный размер пула 
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// остаток неиспользованных кодов в пуле
        /// </summary>
        [JsonProperty(PropertyName = "left")]
        public int Left { get; set; }

        /// <summary>
        /// описание ошибки для кода REJECTED
        /// </summary>
        [JsonProperty(PropertyName = "rejectionReason")]
        public string RejectionReason { get; set; }


        /// <summary>
        /// Non-nullable; a missing status becomes the enum default.
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public ICStatusEnum Status { get; set; } 

    }
}
