/*
 * Holds one incoming waybill as settable properties for Newtonsoft.Json: ids, shipper and
 * consignee details, turnover type and flags. Its three DateTime fields go through a custom
 * converter, while DocInsertDate stays a plain string. The static GetUriString builds the request
 * address of one waybill from a base URL and the numeric wbid.
 */
using System;
using System.Data.SqlClient;
using Newtonsoft.Json;

using MelleVia.KIZ.IO;
using System.Collections.Concurrent;


namespace MelleVia.KIZ.IO
{
    public class WayBillInSingle
    {
        public Int64 wbid { get; set; }
        public string DocInsertDate { get; set; }
        public string DocRegNumber { get; set; }
        [JsonConverter(typeof(JsonConverters.SimpleDateTimeConvertor))]
        public DateTime DocRegDate { get; set; }
        [JsonConverter(typeof(JsonConverters.SimpleDateTimeConvertor))]
        public DateTime Datewb { get; set; }
        public string Numberwb { get; set; }
        public string Note { get; set; }
        public string Shipper { get; set; }
        public string Shipper_name { get; set; }
        public string Consignee { get; set; }
        public string Consignee_name { get; set; }
        public string ConsigneeFull_name { get; set; }
        public string SENDER_KPP { get; set; }
        public string RECEIVER_INN { get; set; }
        public string RECEIVER_KPP { get; set; }
        public string RECEIVER_NAME { get; set; }

        public Boolean ConsigneeNotApproved { get; set; }

        public string TURNOVER_TYPE { get; set; }
        public string TURNOVER_TYPE_name { get; set; }

        [JsonConverter(typeof(JsonConverters.SimpleDateTimeConvertor))]
        public DateTime MOVE_DATE { get; set; }
        public Boolean ReadOnly { get; set; }
        public Boolean hasJournal { get; set; }
        public long journalId { get; set; }
        public Int64 IsNotRegicterClient { get; set; }


        static public string GetUriString(string URL, long wbid)
        {
            // The path starts with "/", so URL should not end with one: URL "base" and wbid 5 give
            // "base/WayBillIn/5".
            string SrtPath = "/WayBillIn/" + wbid;
            // URL is part of the format pattern, so any "{0}" in it becomes the wbid.
            return String.Format(URL + SrtPath, wbid);
        }
    }
}
