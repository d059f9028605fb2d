/*
 * Holds one product record read from JSON with Newtonsoft.Json, mixing public fields and
 * properties, both of which Json.NET binds. Most string members pass through TrimmingConverter,
 * and the two date members pass through SimpleDateTimeConvertor, so values are shaped as they are
 * read rather than afterwards.
 */
using MelleVia.KIZ.IO.JsonConverters;
using Newtonsoft.Json;
using System;

namespace MelleVia.KIZ.IO
{
    public class ProductionInfoFromGISM
    {
        [JsonConverter(typeof(TrimmingConverter))]
        public string DocRegNumber;

        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime? DocRegDate;

        [JsonConverter(typeof(TrimmingConverter))]
        public string Name;

        [JsonConverter(typeof(TrimmingConverter))]
        public string TNVED { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string GTIN { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string GTINCompanyPrefix { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string Brand { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string Description { get; set; }

        /// <summary>
        /// Member names keep their mixed casing because Json.NET matches incoming names to them
        /// case-insensitively by default.
        /// </summary>
        [JsonConverter(typeof(TrimmingConverter))]
        public string country_name { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string EX_MANUFACTURER_NAME { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string EX_PRODUCT_SIZE { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string EX_FUR { get; set; }

        /// <summary>
        /// The only member without a converter, so it relies on Json.NET's default bool handling.
        /// </summary>
        public bool EX_PAINTED { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string EX_PRODUCT_MODEL { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string EX_PRODUCT_COLOR { get; set; }

        [JsonConverter(typeof(TrimmingConverter))]
        public string EX_QUALITY_DOCUMENT_NUMBER { get; set; }

        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime? EX_QUALITY_DOCUMENT_DATE { get; set; }
    }
}
