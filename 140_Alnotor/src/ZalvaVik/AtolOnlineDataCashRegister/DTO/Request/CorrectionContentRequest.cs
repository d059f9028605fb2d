/*
 * JSON request body for a correction document. It holds a Correction built from the register
 * settings, plus the identifier, optional service block and timestamp inherited from BaseRequest,
 * which are re-declared here only to give them JSON names.
 */
using ZalvaVik.AtolOnlineDataCashRegister.Enums;
using ZalvaVik.AtolOnlineDataCashRegister.EnumConverters;
using ZalvaVik.AtolOnlineDataCashRegister.Models;
using Newtonsoft.Json;
using Alnotor.Warehouse;

namespace ZalvaVik.AtolOnlineDataCashRegister.DTO.Request
{
    /// <inheritdoc/>
    [JsonObject()]
    public sealed class CorrectionContentRequest : BaseRequest
    {
        /// <summary>
        /// correction of checks
        /// </summary>
        public CorrectionContentRequest(AtolOnline settings)
        {
            Correction = new Correction(settings);
        }

        [JsonProperty("external_id", Required = Required.Always)]
        public override string ExternalId => base.ExternalId;

        /// <summary>
        /// Service is omitted when null. external_id, correction and timestamp are marked Always,
        /// so Newtonsoft throws during serialization if any of them is null.
        /// </summary>
        [JsonProperty("service", NullValueHandling = NullValueHandling.Ignore)]
        public override Service Service => base.Service;

        [JsonProperty("correction", Required = Required.Always)]
        public Correction Correction { get; set; }

        [JsonProperty("timestamp", Required = Required.Always)]
        public override string TimeStamp => base.TimeStamp;
    }
}
