/*
 * JSON request body for closing a receipt through the online cash-register API, built from the
 * register settings and the open-check parameters. ExternalId, Service and TimeStamp come from
 * BaseRequest. They are re-declared here only to attach JSON names and required-value rules.
 */
using ZalvaVik.AtolOnlineDataCashRegister.EnumConverters;
using ZalvaVik.AtolOnlineDataCashRegister.Models;
using Alnotor.Warehouse;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.DTO.Request
{
    [JsonObject()]
    public sealed class CheckCloseRequest : BaseRequest
    {
        public CheckCloseRequest(AtolOnline settings, Alnotor.Warehouse.Compact.OpenCheckParameters clientInfo)
        {
            Receipt = new Receipt(settings, clientInfo);
            // Copied from the open-check parameters and serialized as ism_optional; it is left out
            // of the JSON when null.
            ShouldBeRegisteredIfTheMarkingCodeNotVerified = clientInfo.IsmOptional;
        }

        [JsonProperty("external_id", Required = Required.Always)]
        public override string ExternalId => base.ExternalId;

        [JsonProperty("receipt", Required = Required.Always)]
        public Receipt Receipt { get; private set; }

        [JsonProperty("service", NullValueHandling = NullValueHandling.Ignore)]
        public override Service Service => base.Service;

        [JsonProperty("timestamp", Required = Required.Always)]
        public override string TimeStamp => base.TimeStamp;

        [JsonProperty("ism_optional", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShouldBeRegisteredIfTheMarkingCodeNotVerified { get; private set; }
    }
}
