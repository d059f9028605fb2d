/*
 * One TNVED lookup entry, mapping the JSON fields tnved, description and pg onto three string
 * properties.
 */
using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class IN_TNVED_RESPONCE
    {
        [JsonProperty(PropertyName = "tnved")]
        public String TNVED { get; set; }

        [JsonProperty(PropertyName = "description")]
        public String Description { get; set; }

        [JsonProperty(PropertyName = "pg")]
        public String PG { get; set; }
    }
}
