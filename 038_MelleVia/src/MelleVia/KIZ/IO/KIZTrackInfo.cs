/*
 * Carries one tracking event of a code as read from JSON by Newtonsoft.Json, with properties bound
 * by name.
 */
namespace MelleVia.KIZ.IO
{
    using System;

    using MelleVia.KIZ.IO.JsonConverters;
    using Newtonsoft.Json;

    public class KIZTrackInfo
    {
        /// <summary>
        /// Only this date passes through SimpleDateTimeConvertor, into a nullable DateTime.
        /// </summary>
        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime? EventDate { get; set; }

        public string EventText { get; set; }

        /// <summary>
        /// Stored as an int, so the JSON value must be an integer.
        /// </summary>
        public int EventType { get; set; }

        public string docid { get; set; }

        public string doctype { get; set; }

        public string DocCaption { get; set; }

        public string FullDocCaption { get; set; }

        public string DocState { get; set; }

        public string ClientID { get; set; }

        public string ClientCaption { get; set; }
    }
}
