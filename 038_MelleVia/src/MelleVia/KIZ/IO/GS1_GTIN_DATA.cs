/*
 * Holds one product record keyed by GTIN, filled by Newtonsoft.Json. Each JSON key binds to the
 * property of the same name, since no property carries a name attribute.
 */
namespace MelleVia.KIZ.IO
{
    using System;

    using MelleVia.KIZ.IO.JsonConverters;
    using Newtonsoft.Json;

    public class GS1_GTIN_DATA
    {
        public string GTIN { get; set; }

        public string IDRECORD { get; set; }

        public long UNIQ_RECORD { get; set; }

        public string GLN { get; set; }

        public string GS1_MEMBER_NAME { get; set; }

        public string PROD_DESC_FULL { get; set; }

        public string CLASS_TNVED { get; set; }

        /// <summary>
        /// These two flags are longs rather than bools, so the JSON must supply numbers.
        /// </summary>
        public long ALREDYREGISTERED { get; set; }

        public long ALREDYREGISTERING { get; set; }

        /// <summary>
        /// Both edit dates pass through SimpleDateTimeConvertor into nullable DateTime. The two log
        /// dates below get no converter and stay as raw strings.
        /// </summary>
        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime? EDITDATE { get; set; }

        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime? EDITDATE_SORT { get; set; }

        public string LOGDATE { get; set; }

        public string LOGDATE_SORT { get; set; }
    }
}
