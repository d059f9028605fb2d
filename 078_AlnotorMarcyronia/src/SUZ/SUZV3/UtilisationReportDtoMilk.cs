/*
 * Milk utilisation report for Newtonsoft.Json. Accompanying document, sntins and usage type are
 * required; capacity and expiry dates are optional. It also carries a cis type and a
 * used-in-production flag held in a checked backing field.
 */
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;
    using Newtonsoft.Json;

    public class UtilisationReportDtoMilk : IUtilisationReport
    {
        public UtilisationReportDtoMilk()
        {
            // Sntins starts as an empty list, so the required key never holds null on a fresh
            // report.
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        [JsonProperty("accompanyingDocument", Required = Newtonsoft.Json.Required.Always)]
        public string AccompanyingDocument { get; set; }
    
        [JsonProperty("capacity", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Capacity { get; set; }
    
        [JsonProperty("expDate", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExpDate { get; set; }
    
        [JsonProperty("expDate72", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExpDate72 { get; set; }
    
        [JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }

        /// <summary>
        /// Backing field for UsedInProduction; only the setter below writes it, so it holds 0, 1 or
        /// null.
        /// </summary>
        private int? _usedInProduction;

        [JsonProperty("usedInProduction", Required = Newtonsoft.Json.Required.AllowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    
        public int? UsedInProduction
        {
            get => _usedInProduction;
            set
            {
                // Accepts only 0, 1 or null. For example, 1 is stored, while 2 throws
                // ArgumentException, and a JSON value of 2 makes the read fail.
                if (value == 0 || value == 1 || value == null)
                    _usedInProduction = value;
                else
                    throw new System.ArgumentException(@"Value of UsedInProduction must be 0 or 1");
            }
        }
        [JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UtilisationReportDtoUsageType UsageType { get; set; }

        /// <summary>
        /// Only a key name is given: no Required, null handling or StringEnumConverter here, so
        /// this enum follows the serializer's defaults, unlike UsageType.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "cisType")]
        public OrderProductCisType CisType { get; set; }
    }

}
