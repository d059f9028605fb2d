/*
 * Holds a utilisation report for IUtilisationReport with required sntins strings and a usage type
 * that StringEnumConverter writes by name.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    public class UtilisationReportDtoBicycle : IUtilisationReport
    {
        public UtilisationReportDtoBicycle()
        {
            // Starts empty so codes can be added one by one. A null value would break the
            // Required.Always key.
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }

        /// <summary>
        /// A non-nullable enum, so an unset value of 0 is still sent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("usageType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UtilisationReportDtoBicycleUsageType UsageType { get; set; }
    }
}
