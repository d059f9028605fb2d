/*
 * Wheelchairs utilisation report for Newtonsoft.Json: required sntins strings and usage type, the
 * latter written as its enum name.
 */
using System.Collections.Generic;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class UtilisationReportDtoWheelchairs : IUtilisationReport
    {
        public UtilisationReportDtoWheelchairs()
        {
            // Starts empty so a report with no items still writes an empty array rather than
            // failing the required-value check.
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }
        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        
        public ICollection<string> Sntins { get; set; }
    
        [Newtonsoft.Json.JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UtilisationReportDtoWheelchairsUsageType UsageType { get; set; }
    }

}
