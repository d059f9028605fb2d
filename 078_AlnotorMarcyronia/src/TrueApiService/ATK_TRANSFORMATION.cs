using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Body for a transformation that takes a package code, a transformation type and item codes.
    /// </summary>
    public class ATK_TRANSFORMATION
    {
        public ATK_TRANSFORMATION()
        {
            // Starts empty so the JSON carries [] rather than null.
            ProductsList = new List<ATK_DOCUMENT_KI>();
        }

        #region Json
        /// <summary>
        /// ИНН участника оборота
        /// </summary>
        [JsonProperty("trade_participant_inn")]
        public string? TradeParticipantInn { get; set; }
        /// <summary>
        /// АТК для задачи в котором будут агрегированы КИ
        /// </summary>
        [JsonProperty("atk")]
        public string? ATK { get; set; }
        /// <summary>
        /// Вид преобразования
        /// </summary>
        [JsonProperty("transformation_type")]
        public string? TransformationType { get; set; }
        /// <summary>
        /// Список КИ
        /// </summary>
        [JsonProperty("products_list")]
        public List<ATK_DOCUMENT_KI> ProductsList { get; set; }
        #endregion

        /// <summary>
        /// Not serialized; travels beside the body.
        /// </summary>
        [JsonIgnore]
        public string? ProductGroup { get; set; }
    }
}
