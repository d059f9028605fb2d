using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Query for commodity codes. Every field is optional, and null fields are left out of the JSON
    /// so the registry applies its own defaults.
    /// </summary>
    public class IN_TNVED_REQUEST
    {
        /// <summary>
        /// Массив кодов групп товаров
        /// </summary>
        [JsonProperty(PropertyName = "pg", NullValueHandling = NullValueHandling.Ignore)]
        public List<String> PG { get; set; }

        /// <summary>
        /// Массив кодов ТНВЭД
        /// </summary>
        [JsonProperty(PropertyName = "tnveds", NullValueHandling = NullValueHandling.Ignore)]
        public List<String> TNVEDS { get; set; }

        /// <summary>
        /// Номер страницы (если не указано, по умолчанию 0)
        /// </summary>
        [JsonProperty(PropertyName = "page", NullValueHandling = NullValueHandling.Ignore)]
        public Int32? Page { get; set; }

        /// <summary>
        /// Максимальное число элементов, размещаемое на странице (если не указано, по умолчанию - 200)
        /// </summary>
        [JsonProperty(PropertyName = "limit", NullValueHandling = NullValueHandling.Ignore)]
        public Int32? Limit { get; set; }

        /// <summary>
        /// Имя поля, по которому упорядочивается список найденных КИ (если не указано, по умолчанию - "tnved")
        /// </summary>
        [JsonProperty(PropertyName = "sort", NullValueHandling = NullValueHandling.Ignore)]
        public String Sort { get; set; }

        /// <summary>
        /// Направление сортировки («ASC», «DESC», по умолчанию – «ASC»)
        /// </summary>
        [JsonProperty(PropertyName = "direction", NullValueHandling = NullValueHandling.Ignore)]
        public String Direction { get; set; }

        /// <summary>
        /// Filters by commodity codes only. PG is cleared so the request never carries both
        /// filters.
        /// </summary>
        public void SetTnveds(List<String> tnveds)
        {
            PG = null;
            TNVEDS = tnveds;
        }

        /// <summary>
        /// Mirror of SetTnveds: sets groups and clears the codes. Whichever setter runs last
        /// decides the filter.
        /// </summary>
        public void SetPG(List<String> pgs)
        {
            PG = pgs;
            TNVEDS = null;
        }
    }
}
