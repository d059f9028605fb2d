using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Record of one marking code as the registry reports it, used only for reading responses.
    /// </summary>
    public class CIS_HISTORY
    {
        /// <summary>
        /// PartialSaleInfo starts as an empty object, so a response without "partialSaleInfo"
        /// leaves it non-null. An explicit JSON null still replaces it with null.
        /// </summary>
        public CIS_HISTORY()
        {
            PartialSaleInfo = new PARTIAL_SALE_INFO();
        }

        [JsonProperty(PropertyName = "cis")]
        public String CIS { get; set; }

        [JsonProperty(PropertyName = "cisWithoutBrackets")]
        public String CisWithoutBrackets { get; set; }

        [JsonProperty(PropertyName = "gtin")]
        public String GTIN { get; set; }

        [JsonProperty(PropertyName = "productName")]
        public String ProductName { get; set; }

        /// <summary>
        /// DateTime is not nullable. A missing date stays DateTime.MinValue, and a JSON null fails
        /// deserialization.
        /// </summary>
        [JsonProperty(PropertyName = "producedDate")]
        public DateTime ProducedDate { get; set; }
        /// <summary>
        /// Доступные для выбора значения:
        /// - BUNDLE - Блок сигарет;
        /// - BOX - Пачка сигарет. Для пачки с сигаретами значение типа упаковки устанавливается равным BOX вне
        /// зависимости от количества и вида укупорки сигарет в ней(в том числе для укупорки вида KG) . Учитывается,
        /// что пачки с нестандартной укупоркой(особенная форма пачки, укупорка в уголок и т.д.) считаются блоками.
        /// - 10 - Упаковка типа «10»;
        /// - 28 - Упаковка типа «28»;
        /// - MONOPALLET - Паллет с однородной продукцией;
        /// - MIX_PALLET - Паллет с неоднородной продукцией
        /// </summary>
        [JsonProperty(PropertyName = "packageType")]
        public String PackageType { get; set; }

        [JsonProperty(PropertyName = "ownerInn")]
        public String OwnerInn { get; set; }

        [JsonProperty(PropertyName = "ownerName")]
        public String OwnerName { get; set; }

        [JsonProperty(PropertyName = "status")]
        public String Status { get; set; }

        /// <summary>
        /// Int32 takes only whole numbers. A missing value reads as 0, so 0 cannot be told apart
        /// from an absent price.
        /// </summary>
        [JsonProperty(PropertyName = "maxRetailPrice")]
        public Int32 MaxRetailPrice { get; set; }

        /// <summary>
        /// Null when the response has no "child" field. It is not defaulted to an empty array.
        /// </summary>
        [JsonProperty(PropertyName = "child")]
        public String[] Child { get; set; }

        [JsonProperty(PropertyName = "parent")]
        public String Parent { get; set; }

        [JsonProperty(PropertyName = "producerInn")]
        public String ProducerInn { get; set; }

        [JsonProperty(PropertyName = "producerName")]
        public String ProducerName { get; set; }

        /// <summary>
        /// Timestamp, OperationDate and EmissionDate follow the same rule as ProducedDate: missing
        /// gives MinValue and null fails.
        /// </summary>
        [JsonProperty(PropertyName = "timestamp")]
        public DateTime Timestamp { get; set; }

        [JsonProperty(PropertyName = "operationDate")]
        public DateTime OperationDate { get; set; }

        [JsonProperty(PropertyName = "emissionDate")]
        public DateTime EmissionDate { get; set; }

        [JsonProperty(PropertyName = "docId")]
        public String DocId { get; set; }

        [JsonProperty(PropertyName = "partialSaleInfo")]
        public PARTIAL_SALE_INFO PartialSaleInfo { get; set; }

        [JsonProperty(PropertyName = "turnoverType")]
        public String TurnoverType { get; set; }

        [JsonProperty(PropertyName = "productGroup")]
        public String ProductGroup { get; set; }
    }
}
