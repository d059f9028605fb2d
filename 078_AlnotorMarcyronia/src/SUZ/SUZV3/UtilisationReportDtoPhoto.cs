/*
 * Has the same shape as UtilisationReportDtoPerfum, with its own usage type enum. UsageType is a
 * non-nullable enum, so if never set it equals USED_FOR_PRODUCTION, the zero member. It is written
 * as the member name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class UtilisationReportDtoPhoto
    {
        [JsonProperty("usageType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public UtilisationReportDtoPhotoUsageType UsageType { get; set; }

        [JsonProperty("sntins", Required = Required.Always)]
        public ICollection<string> Sntins { get; set; } = new Collection<string>();
    }

    public enum UtilisationReportDtoPhotoUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }
}
