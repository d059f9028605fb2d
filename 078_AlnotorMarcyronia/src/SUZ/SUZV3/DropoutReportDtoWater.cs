/*
 * Holds a water dropout report for Newtonsoft.Json: one dropout reason, written as its enum name
 * by StringEnumConverter, and the sntins strings the report covers.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class DropoutReportDtoWater : IDropoutReport
    {
        public DropoutReportDtoWater()
        {
            // The sntins list starts empty rather than null, because Required.Always makes writing
            // a null value throw.
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        [Newtonsoft.Json.JsonProperty("dropoutReason", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DropoutReportDtoWaterDropoutReason DropoutReason { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    }

}
