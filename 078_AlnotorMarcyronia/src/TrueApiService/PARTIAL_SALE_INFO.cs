using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Partial-sale figures for a consumer pack. CorrectRest signals whether Rest can be relied on;
    /// it is not derived here from the other counts.
    /// </summary>
    public class PARTIAL_SALE_INFO
    {
        /// <summary>
        /// Количество в потребительской упаковке
        /// </summary>
        [JsonProperty(PropertyName = "innerUnitCount")]
        public int InnerUnitCount { get; set; }

        /// <summary>
        /// Количество реализованных потребительских упаковок
        /// </summary>
        [JsonProperty(PropertyName = "soldUnitCount")]
        public int SoldUnitCount { get; set; }

        /// <summary>
        /// Оставшееся количество потребительских упаковок
        /// </summary>
        [JsonProperty(PropertyName = "rest")]
        public int Rest { get; set; }

        /// <summary>
        /// Корректность Rest
        /// </summary>
        [JsonProperty(PropertyName = "correctRest")]
        public bool CorrectRest { get; set; }
    }
}
