using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// One node of a marking-code tree; Children may hold nested nodes of any ITreeNode type, which
    /// are flattened by GetItemCodes and GetItems.
    /// </summary>
    public class LP_FTS_INTRODUCE_PRODUCT: ITreeNode
    {
        [JsonProperty(PropertyName = "cis")]
        public string CIS { get; set; }

        /// <summary>
		/// Цвет товара (опционально)
		/// </summary>
		[JsonProperty(PropertyName = "color", NullValueHandling = NullValueHandling.Ignore)]
        public string Color { get; set; }
        /// <summary>
        /// Размер (опционально)
        /// </summary>
        [JsonProperty(PropertyName = "productSize", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductSize { get; set; }
        /// <summary>
        /// Номер ВСД Должно быть, если код маркировки находится в статусе «В обороте» на данный момент
        /// </summary>
        [JsonProperty(PropertyName = "vsd_number", NullValueHandling = NullValueHandling.Ignore)]
        public string VsdNumber { get; set; }
        /// <summary>
        /// Дата производства (опционально, необходимо для следующих товарных групп: товары легкой промышленности, обувь, табак, духи и туалетная вода.)
        /// </summary>
        [JsonProperty(PropertyName = "production_date", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionDate { get; set; }
        /// <summary>
		/// Вложенной коды маркировки по транспортной упаковке или коробки (АК FTS_INTRODUCE)
		/// </summary>
		[JsonProperty(PropertyName = "children", NullValueHandling = NullValueHandling.Ignore)]
        public List<ITreeNode> Children { get; set; }

        /// <summary>
        /// Not serialized, so it is never sent in the request body.
        /// </summary>
        [JsonIgnore]
        public string Parent { get; set; }

        /// <summary>
        /// Never null: an empty or null CIS yields an empty string, so GetItemCodes always adds an
        /// entry for this node even without a code.
        /// </summary>
        [JsonIgnore]
        public string CurrentCode { get { if (!string.IsNullOrEmpty(CIS)) { return CIS; } return ""; } }

        public List<string> GetItemCodes()
        {
            var res = new List<string>();
            res.Add(CurrentCode);

            if (Children != null)
            {
                // dynamic dispatch calls GetItemCodes on the runtime type of each child; a child
                // without that method fails at run time, not compile time.
                foreach (dynamic item in Children)
                {
                    res.AddRange(item.GetItemCodes());
                }
            }
            return res;
        }

        /// <summary>
        /// Returns descendants only, not this node, depth first: a box with two packs, the first
        /// holding one item, gives pack1, item, pack2.
        /// </summary>
        public List<ITreeNode> GetItems()
        {
            if (Children == null)
            {
                return new List<ITreeNode>();
            }
            var res = new List<ITreeNode>();
            foreach (dynamic item in Children)
            {
                res.Add(item);
                res.AddRange(item.GetItems());
            }
            return res;
        }
    }
}
