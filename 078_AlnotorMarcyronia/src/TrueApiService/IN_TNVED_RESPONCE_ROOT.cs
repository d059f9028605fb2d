/*
 * Top-level TNVED lookup reply, holding one page of entries with a total count, a last-page flag
 * and error fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class IN_TNVED_RESPONCE_ROOT
    {
        [JsonProperty(PropertyName = "tnveds")]
        public List<IN_TNVED_RESPONCE> TNVEDS { get; set; }

        [JsonProperty(PropertyName = "total")]
        public Int32 Total { get; set; }

        [JsonProperty(PropertyName = "last")]
        public Boolean Last { get; set; }

        /// <summary>
        /// Error text and code sit beside the data fields, so one reply type can carry either
        /// outcome.
        /// </summary>
        [JsonProperty(PropertyName = "errorMessage")]
        public String ErrorMessage { get; set; }

        [JsonProperty(PropertyName = "errorCode")]
        public String ErrorCode { get; set; }
    }
}
