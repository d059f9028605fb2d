/*
 * Tobacco utilisation report for Newtonsoft.Json. Production line id, sntins and usage type are
 * required. Brandcode, production order id and source report id may be null, and are then left out
 * of the written JSON.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class UtilisationReportDtoTobacco : IUtilisationReport
    {
        public UtilisationReportDtoTobacco()
        {
            // Starts empty, so the required sntins key is written as an empty array until strings
            // are added.
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        [Newtonsoft.Json.JsonProperty("brandcode", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string Brandcode { get; set; }
    
        /// <summary>
        /// Must be set before writing: a null value here makes serialization throw.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionLineId", Required = Newtonsoft.Json.Required.Always)]
        
        public string ProductionLineId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sourceReportId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string SourceReportId { get; set; }
    
        /// <summary>
        /// Serialized by StringEnumConverter as the member name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UtilisationReportDtoTobaccoUsageType UsageType { get; set; }
    }

}
