// ATOL Online's answer to a receipt and to its report, in no part: written from AtolOnlineApi and the register, its callers.
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using ZalvaVik.AtolOnlineDataCashRegister.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaVik.AtolOnlineDataCashRegister.DTO.Response
{
    public class DocumentProcessingResultResponse
    {
        [JsonProperty("uuid")]
        public string Id { get; set; }
        [JsonProperty("status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public StatusType Status { get; set; }
        [JsonProperty("error")]
        public Error Error { get; set; }
        [JsonProperty("device_code")]
        public string DeviceCode { get; set; }
        [JsonProperty("timestamp")]
        public string TimeStamp { get; set; }
        [JsonProperty("payload")]
        public Payload Payload { get; set; }
    }
}
