/*
 * Holds one applicant card as settable properties that Newtonsoft.Json fills or writes, with the
 * registration date handled by a custom converter. The static GetUriString builds the request
 * address of one card from a base URL and a registration number.
 */
using System;
using System.Data.SqlClient;

using MelleVia.KIZ.IO;

using System.Collections.Concurrent;

using Newtonsoft.Json;



namespace MelleVia.KIZ.IO
{
    public class ApplicantsCardData
    {
        public string DocRegNumber { get; set; }
        [JsonConverter(typeof(JsonConverters.SimpleDateTimeConvertor))]
        public DateTime DocRegDate { get; set; }
        public string Name { get; set; }
        public string inn { get; set; }
        public string kpp { get; set; }
        public string GLN { get; set; }
        public string GCP { get; set; }
        public string address { get; set; }
        public string tel { get; set; }
        public string email { get; set; }
        public bool IsEmitent { get; set; }
        public bool IsProduser { get; set; }
        public bool IsImporter { get; set; }
        public bool IsWholesaler { get; set; }
        public bool IsRetail { get; set; }
        public string shortname { get; set; }
        public string factaddress { get; set; }
        public string uraddress { get; set; }
        public string postaddress { get; set; }
        public string EntityType { get; set; }
        public String ogrn { get; set; }

        static public string GetUriString(string URL, string docregnum)
        {
            // No separator is added before "ApplicantsCard/", so URL must end with "/": URL
            // "base/" and docregnum "17" give "base/ApplicantsCard/17".
            string SrtPath = "ApplicantsCard/" + docregnum;
            // The joined string is the format pattern, so any "{0}" inside URL or docregnum is
            // also replaced by docregnum.
            return String.Format(URL + SrtPath, docregnum);
        }

    }
}
