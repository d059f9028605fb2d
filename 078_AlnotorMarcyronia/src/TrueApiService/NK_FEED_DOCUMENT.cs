using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Запрос на публикацию карточки товара
    /// </summary>
    public class NK_FEED_DOCUMENT
    {
        /// <summary>
        /// Запрос на публикацию карточки товара
        /// </summary>
        /// <param name="id">goodId в системе</param>
        /// <param name="gtin">GTIN из карточки товара</param>
        /// <param name="agreement">Подтверждение полномочий</param>
        public NK_FEED_DOCUMENT(long id, string gtin, bool agreement)
        {
            // Both lists always exist after construction, so "goodIds" and "gtins" are sent as
            // empty arrays rather than null.
            Ids = new List<long>();
            GTINs = new List<string>();
            // Zero and negative ids are treated as absent, leaving Ids empty; a request by GTIN
            // alone passes 0 here.
            if (id > 0)
            {
                Ids.Add(id);
            }
            // A null or empty GTIN is skipped in the same way, so passing neither produces two
            // empty lists.
            if (!string.IsNullOrEmpty(gtin))
            {
                GTINs.Add(gtin);
            }
            this.Agreement = agreement;
        }
        /// <summary>
        /// Запрос на публикацию карточки товара
        /// </summary>
        /// <param name="ids">goodId в системе</param>
        /// <param name="gtins">GTIN из карточки товара</param>
        /// <param name="agreement">Подтверждение полномочий</param>
        public NK_FEED_DOCUMENT(IEnumerable<long> ids, IEnumerable<string> gtins, bool agreement)
        {
            Ids = new List<long>();
            GTINs = new List<string>();
            if (ids != null)
            {
                // Unlike the single-value constructor, the elements are not filtered: zero ids and
                // empty GTINs in the sequences are kept as given.
                Ids.AddRange(ids);
            }
            if (gtins != null)
            {
                GTINs.AddRange(gtins);
            }
            this.Agreement = agreement;
        }
        /// <summary>
        /// goodId в системе
        /// </summary>
        [JsonProperty(PropertyName = "goodIds")]
        public List<long> Ids { get; set; }
        /// <summary>
        /// GTIN из карточки товара
        /// </summary>
        [JsonProperty(PropertyName = "gtins")]
        public List<string> GTINs { get; set; }
        /// <summary>
        /// Подтверждение полномочий
        /// </summary>
        [JsonProperty(PropertyName = "publicationAgreement")]
        public bool Agreement { get; set; }
    }
}
