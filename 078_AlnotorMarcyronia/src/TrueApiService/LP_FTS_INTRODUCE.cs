/*
 * Request body for a declaration, with products held as ITreeNode entries and two helpers that
 * flatten them. Both helpers return an empty list when Products is null and call each element's
 * own methods through late binding.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class LP_FTS_INTRODUCE
    {
        public LP_FTS_INTRODUCE()
        {
            // Products starts as an empty list, so callers can add entries without a null check.
            Products = new List<ITreeNode>();
        }

        /// <summary>
        /// ИНН участника
        /// </summary>
        [JsonProperty("trade_participant_inn")]
        public String TradeParticipantInn { get; set; }

        /// <summary>
        /// КПП участника. Обязательно при формировании документа в статусе Черновик
        /// </summary>
        [JsonProperty("trade_participant_kpp", NullValueHandling = NullValueHandling.Ignore)]
        public String TradeParticipantKpp { get; set; }

        [JsonProperty("declaration_number")]
        public String DeclarationNumber { get; set; }

        [JsonProperty("declaration_date")]
        public String DeclarationDate { get; set; }

        [JsonProperty("production_date", NullValueHandling = NullValueHandling.Ignore)]
        public String ProductionDate { get; set; }

        [JsonProperty("products_list")]
        public List<ITreeNode> Products { get; set; }

        [JsonIgnore]
        public String ProductGroup { get; set; }

        public List<String> GetItemCodes()
        {
            var result = new List<String>();
            if (Products != null)
            {
                // With dynamic, GetItemCodes is looked up at run time, so an element whose runtime
                // type lacks it throws RuntimeBinderException.
                foreach (dynamic item in Products)
                {
                    result.AddRange(item.GetItemCodes());
                }
            }
            return result;
        }

        public List<ITreeNode> GetItems()
        {
            var result = new List<ITreeNode>();
            if (Products != null)
            {
                foreach (dynamic item in Products)
                {
                    // Each top-level product comes before what its own GetItems returns: products
                    // A and B give A, A's items, B, B's items.
                    result.Add(item);
                    result.AddRange(item.GetItems());
                }
            }
            return result;
        }
    }
}
