/*
 * Utilisation report body, exposed as IUtilisationReport, that lists marking codes together with a
 * usage type.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public class UtilisationReportDtoGeneral : IUtilisationReport
    {
        public UtilisationReportDtoGeneral()
        {
            // Starts empty so codes can be added directly, and "sntins", which is Required.Always,
            // is written even before any code is added.
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }
        
        [JsonProperty("sntins", Required = Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    
        /// <summary>
        /// Read and written by member name through StringEnumConverter.
        /// </summary>
        [JsonProperty("usageType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public UtilisationReportDtoUsageType UsageType { get; set; }
    
    }
}
