/*
 * Mirrors UtilisationReportDtoPerfum with its own usage type enum. Here the constructor, not a
 * property initialiser, gives Sntins an empty collection, and both fields are required by the JSON
 * mapping.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class UtilisationReportDtoTires
    {
        public UtilisationReportDtoTires()
        {
        // Without this line a new instance would hold a null Sntins, which breaks the Always
        // requirement on sntins until a caller assigns a list.
        Sntins = new Collection<string>();
        }

        [JsonProperty("sntins", Required = Required.Always)]
        public ICollection<string> Sntins { get; set; }

        [JsonProperty("usageType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public UtilisationReportDtoTiresUsageType UsageType { get; set; }
    }

    public enum UtilisationReportDtoTiresUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }
}
