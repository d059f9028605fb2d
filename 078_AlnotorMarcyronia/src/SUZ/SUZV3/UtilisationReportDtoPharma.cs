/*
 * Pharma utilisation report for Newtonsoft.Json. Expiration date, series number, subject id,
 * sntins and usage type are required. Control id, customs receiver id, order type, owner id,
 * packing id and production date may be null, and are then omitted on write. Dates are kept as
 * plain strings, so their format is whatever the caller puts in.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class UtilisationReportDtoPharma : IUtilisationReport
    {
        public UtilisationReportDtoPharma()
        {
            // Sntins starts empty, so a fresh report serializes as an empty array instead of
            // hitting the null check that Required.Always applies.
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        [Newtonsoft.Json.JsonProperty("controlId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ControlId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("customsReceiverId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string CustomsReceiverId { get; set; }
    
        /// <summary>
        /// A string with no parsing or format check; a null value makes serialization throw under
        /// Required.Always.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("expirationDate", Required = Newtonsoft.Json.Required.Always)]
        
        public string ExpirationDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("orderType", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string OrderType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ownerId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string OwnerId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("packingId", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string PackingId { get; set; }
    
        /// <summary>
        /// Unlike ExpirationDate, this date may be null and is then dropped from the written JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionDate", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        
        public string ProductionDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("seriesNumber", Required = Newtonsoft.Json.Required.Always)]
        
        public string SeriesNumber { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    
        [Newtonsoft.Json.JsonProperty("subjectId", Required = Newtonsoft.Json.Required.Always)]
        public string SubjectId { get; set; }
    
        /// <summary>
        /// Written as the enum name; reading an unknown name fails inside StringEnumConverter.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UtilisationReportDtoPharmaUsageType UsageType { get; set; }
    }

}
