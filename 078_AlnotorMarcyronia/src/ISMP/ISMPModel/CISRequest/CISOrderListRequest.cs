using Alnotor.Marcyronia.General.GeneralModel;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest
{


    /// <summary>
    /// Paging and sorting parameters for listing marking-code orders; unset nullable fields fall
    /// back to the registry defaults.
    /// </summary>
    public class CISOrderListRequest
    {
        /// <summary>
        /// Порядок сортировки: ASC - по возрастанию, DESC - по убыванию. Значение по умолчанию: DESC.
        /// </summary>
        [JsonProperty(PropertyName = "order")]
        public SortOrder? Order { get; set; }

        /// <summary>
        /// Строка с названием поля ответа, по которому производится сортировка. Значение по умолчанию: order_creation_date.
        /// </summary>
        [JsonProperty(PropertyName = "sort")]
        public string Sort { get; set; }

        /// <summary>
        /// Лимит на количество элементов в ответе, минимальное значение 0, максимальное значение 100. Значение по умолчанию: 100.
        /// </summary>
        [JsonProperty(PropertyName = "limit")]
        public long? Limit { get; set; }

        /// <summary>
        /// Смещение начала выборки, минимальное значение 0, максимальное значение 100 000. Значение по умолчанию: 0.
        /// </summary>
        [JsonProperty(PropertyName = "offset")]
        public long? Offset { get; set; }

    }
}
