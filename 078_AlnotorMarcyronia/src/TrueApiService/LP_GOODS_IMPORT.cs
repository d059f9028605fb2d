/*
 * Models a goods-import document that Newtonsoft.Json serializes: declaration fields plus a list
 * of product tree nodes. GetItemCodes and GetItems walk that tree depth-first, calling each node's
 * own methods through `dynamic`, so each call binds at runtime to the item's concrete type.
 * ProductGroup stays out of the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class LP_GOODS_IMPORT
    {

        public LP_GOODS_IMPORT()
        {
            // The constructor fills Products with an empty list, so a new document writes
            // "products" as an empty array.
            Products = new List<ITreeNode>();
        }

        [JsonProperty("participant_inn")]
        public string ParticipantInn { get; set; }
        /// <summary>
		/// Номер ГТД
		/// </summary>
		[JsonProperty("declaration_number")]
        public string DeclarationNumber { get; set; }
        /// <summary>
        /// Дата ГТД
        /// </summary>
        [JsonProperty("declaration_date")]
        public string DeclarationDate { get; set; }
        /// <summary>
        /// Код таможни  (опционально)
        /// </summary>
        [JsonProperty("customs_code")]
        public string CustomsCode { get; set; }
        /// <summary>
        /// Код внутреннего решения  (опционально)
        /// </summary>
        [JsonProperty("decision_code")]
        public string DecisionCode { get; set; }

        [JsonProperty(PropertyName = "products")]
        public List<ITreeNode> Products { get; set; }

        [JsonIgnore]
        public string ProductGroup { get; set; }

        /// <summary>
        /// Each top-level product returns its own code followed by its descendants' codes, so the
        /// result is in pre-order.
        /// </summary>
        public List<string> GetItemCodes()
        {
            var res = new List<string>();
            if (Products != null)
            {
                foreach (dynamic item in Products)
                {
                    res.AddRange(item.GetItemCodes());
                }
            }
            return res;
        }

        /// <summary>
        /// A product's GetItems returns only its descendants, so the product is added first. For
        /// product A with children B and C, the result is [A, B, C].
        /// </summary>
        public List<ITreeNode> GetItems()
        {
            var res = new List<ITreeNode>();
            if (Products != null)
            {
                foreach (dynamic item in Products)
                {
                    res.Add(item);
                    res.AddRange(item.GetItems());
                }
            }
            return res;
        }
    }
}
