/*
 * Converts the JSON result record, whose keys are in snake_case, into a typed object and back.
 * FromJson and the ToJson extension both pass the shared Converter.Settings, so reading and
 * writing follow the same rules. Under those rules, metadata-style properties get no special
 * handling, and date-like strings stay plain strings.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Alnotor.Warehouse.Compact.Pinpad
{
    public class AisinoJsonConv
    {
        /// <summary>
        /// Amount and ResultCode have their own converter attribute, so their JSON values go
        /// through ParseStringConverter rather than the default conversion.
        /// </summary>
        [JsonProperty("amount")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long Amount { get; set; }

        [JsonProperty("authorization_code")]
        public string AuthorizationCode { get; set; }

        [JsonProperty("cardholder_name")]
        public string CardholderName { get; set; }

        [JsonProperty("pan")]
        public string Pan { get; set; }

        [JsonProperty("rrn")]
        public string Rrn { get; set; }

        [JsonProperty("operation_day")]
        public string OperationDay { get; set; }

        [JsonProperty("rgid")]
        public string Rgid { get; set; }

        [JsonProperty("transaction_number")]
        public string TransactionNumber { get; set; }

        [JsonProperty("application_version")]
        public string ApplicationVersion { get; set; }

        [JsonProperty("result_code")]
        [JsonConverter(typeof(ParseStringConverter))]
        public string ResultCode { get; set; }

        [JsonProperty("result_str")]
        public string ResultStr { get; set; }
        
        /// <summary>
        /// A JSON null literal gives null. Malformed JSON makes Newtonsoft throw instead of
        /// returning a partial object.
        /// </summary>
        public static AisinoJsonConv FromJson(string json) => JsonConvert.DeserializeObject<AisinoJsonConv>(json, Converter.Settings);
    }

    public static class Serialize
    {
        public static string ToJson(this AisinoJsonConv self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// This single static instance is shared by every call in both directions, so any change
        /// here affects reading and writing alike.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new Newtonsoft.Json.Converters.IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
            },
        };
    }
}
