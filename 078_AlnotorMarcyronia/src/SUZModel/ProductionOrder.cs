/*
 * Links a production order id to its list of BusinessOrderReport entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    public class ProductionOrder
    {
        [JsonProperty(PropertyName = "productionOrderId")]
        public string ProductionOrderId { get; set; }
        /// <summary>
        /// Nothing here creates the list, so it is null until assigned.
        /// </summary>
        [JsonProperty(PropertyName = "businessOrderReports")]
        public List<BusinessOrderReport> BusinessOrderReports { get; set; }
    }
}
