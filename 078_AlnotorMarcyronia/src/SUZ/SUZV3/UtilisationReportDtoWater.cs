/*
 * Water utilisation report: a required sntins list and usage type, plus an optional
 * used-in-production number.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class UtilisationReportDtoWater : IUtilisationReport
    {
        /// <summary>
        /// A public field rather than a property, initialized inline; the JsonProperty attribute
        /// still makes Newtonsoft.Json read and write it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins = new System.Collections.ObjectModel.Collection<string>();

        [Newtonsoft.Json.JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UtilisationReportDtoUsageType UsageType { get; set; }
    
        /// <summary>
        /// No range check here; any int is stored, and null drops the key on write.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("usedInProduction", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UsedInProduction { get; set; }
    }

}
