/*
 * Describes one registrar device as it appears in JSON: its id, network endpoint, address and
 * serial number.
 */
namespace Alnotor.Marcyronia.ISMP.ISMPModel.EmissionRegistrar
{
    using Newtonsoft.Json;

    public class EmissionRegistrar
    {
        [JsonProperty(PropertyName = "registrar_id")]
        public string RegistrarId { get; set; }
        [JsonProperty(PropertyName = "ip_address")]
        public string IP { get; set; }
        /// <summary>
        /// Both ports are kept as strings; any numeric check is left to the code that uses them.
        /// </summary>
        [JsonProperty(PropertyName = "command_port")]
        public string CommandPort { get; set; }
        [JsonProperty(PropertyName = "notification_port")]
        public string NotificationPort { get; set; }
        [JsonProperty(PropertyName = "address")]
        public string Address { get; set; }
        [JsonProperty(PropertyName = "serial_number")]
        public string SerialNumber { get; set; }
    }
}
