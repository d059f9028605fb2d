/*
 * Holds the deviceInfo object of that reply. The MAC addresses, IMEI and MEID values, serial
 * number and system info are each kept as the raw JSON string under the attribute's key.
 */
using Newtonsoft.Json;

namespace MelleVia.Dorvator.Classes.U300
{
    internal  sealed class DeviceInfoU300
    {
        [JsonProperty("btmac")]
        public string Btmac { get; set; }

        [JsonProperty("ethmac")]
        public string Ethmac { get; set; }

        [JsonProperty("wifimac")]
        public string Wifimac { get; set; }

        [JsonProperty("imei")]
        public string Imei { get; set; }

        [JsonProperty("imei2")]
        public string Imei2 { get; set; }

        [JsonProperty("meid")]
        public string Meid { get; set; }

        [JsonProperty("sn")]
        public string Sn { get; set; }

        [JsonProperty("sysinfo")]
        public string Sysinfo { get; set; }
    }
}
