using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Транспортная упаковка, в которую включены единицы товара
    /// </summary>
    public class AGGREGATION_UNIT
    {
        /// <summary>
        /// The list starts empty so serialization sends [] rather than null.
        /// </summary>
        public AGGREGATION_UNIT()
        {
            Sntins = new List<string>();
        }

        /// <summary>
        /// Идентификационный номер транспортной упаковки
        /// </summary>
        [JsonProperty(PropertyName = "unitSerialNumber")]
        public string? UnitSerialNumber { get; set; }
        /// <summary>
        /// Идентификационный номер товаров,которые находятся внутри транспортной упаковки
        /// </summary>
        [JsonProperty(PropertyName = "sntins")]
        public List<string> Sntins { get; set; }
    }
}
