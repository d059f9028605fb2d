/*
 * Licence number and date, both kept as strings, mapped to licence_number and licence_date.
 */
using System;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class Licence
    {
        [Newtonsoft.Json.JsonProperty("licence_number")]
        public String Number { get; set; }

        [Newtonsoft.Json.JsonProperty("licence_date")]
        public String Date { get; set; }
    }
}
