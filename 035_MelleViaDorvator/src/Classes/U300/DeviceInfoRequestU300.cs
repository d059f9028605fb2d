/*
 * Holds one device-info reply read by Newtonsoft.Json, mapping lowercase JSON keys to properties,
 * with the device identifiers nested under deviceInfo.
 */
using Newtonsoft.Json;

namespace MelleVia.Dorvator.Classes.U300
{
    internal class DeviceInfoRequestU300
    {
        [JsonProperty("antennaNumber")]
        public int AntennaNumber { get; set; }

        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("deviceInfo")]
        public DeviceInfoU300 DeviceInfoU300 { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
