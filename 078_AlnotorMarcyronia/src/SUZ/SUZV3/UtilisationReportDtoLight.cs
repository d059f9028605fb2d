/*
 * Utilisation report of the Light variant for Newtonsoft.Json: the sntins strings and a usage type
 * written as its enum name, both required.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class UtilisationReportDtoLight : IUtilisationReport
    {
        public UtilisationReportDtoLight()
        {
            // Starts empty, so serializing before adding items writes an empty array instead of
            // failing on null.
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    
        [Newtonsoft.Json.JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UtilisationReportDtoLightUsageType UsageType { get; set; }
    }

}
