using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.EmissionRegistrar
{
    /// <summary>
    /// Network and location data for an emission registrar device.
    /// </summary>
    public class EmissionRegistrar
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "registrar_id")]
        public string RegistrarId { get; set; }//Id регистратора эмиссий

        [Newtonsoft.Json.JsonProperty(PropertyName = "ip_address")]
        public string IP { get; set; }//IP регистратора эмиссий

        /// <summary>
        /// Ports are strings here, so they are not checked as numbers when deserialized.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "command_port")]
        public string CommandPort { get; set; }//Порт команд регистратора эмиссии

        [Newtonsoft.Json.JsonProperty(PropertyName = "notification_port")]
        public string NotificationPort { get; set; }//Порт оповещений регистратора эмиссии

        [Newtonsoft.Json.JsonProperty(PropertyName = "address")]
        public string Address { get; set; }//Адрес установки регистратора эмиссий

        [Newtonsoft.Json.JsonProperty(PropertyName = "serial_number")]
        public string SerialNumber { get; set; }//Серийный номер регистратора эмиссий
    }
}
