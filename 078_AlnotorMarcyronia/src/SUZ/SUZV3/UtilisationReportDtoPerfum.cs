/*
 * Describes a utilisation report as a usage type plus the codes it applies to. Both fields use
 * Required.Always, so deserializing JSON that lacks either one, or gives null for it, throws.
 * Sntins starts as an empty collection, so a new instance already holds a non-null list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class UtilisationReportDtoPerfum
    {
        [JsonProperty("usageType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public UtilisationReportDtoPerfumUsageType UsageType { get; set; }

        [JsonProperty("sntins", Required = Required.Always)]
        public ICollection<string> Sntins { get; set; } = new Collection<string>();
    }

    public enum UtilisationReportDtoPerfumUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }
}
