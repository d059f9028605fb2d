/*
 * Describes one waybill header deserialized from JSON by Newtonsoft.Json, with each property bound
 * to the key of its name.
 */
namespace MelleVia.KIZ.IO
{
    using System;

    using MelleVia.KIZ.IO.JsonConverters;
    using Newtonsoft.Json;

    public class WayBill
    {
        public long wbid { get; set; }

        public string DocRegNumber { get; set; }

        /// <summary>
        /// Both waybill dates pass through SimpleDateTimeConvertor but, unlike the tracking and
        /// GTIN dates, are plain non-nullable DateTime.
        /// </summary>
        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime DocRegDateTime { get; set; }

        public string Number { get; set; }

        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime Date { get; set; }

        public string ShipperName { get; set; }

        public string state { get; set; }

        public bool NotCanReceive { get; set; }

        public bool NotCanClose { get; set; }

        /// <summary>
        /// A count held as a long, not the codes themselves.
        /// </summary>
        public long countkiz { get; set; }

        public string TURNOVERTYPEname { get; set; }
    }
}
