using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using Alnotor.Marcyronia.SUZModel;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// Подробная информация о напечатанных кодах маркировки – отчет по заказу печати (форма PRODUCED)
    /// </summary>
    public class PrintedReport
    {
        

        /// <summary>
        /// Reuses ProductMetaData as the report details shape; omitted when null.
        /// </summary>
        [JsonProperty("reportDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ProductMetaData ReportDetails { get; set; }

        /// <summary>
        /// коды маркировки (СНТИН) напечатанные по заказу
        /// </summary>
        [JsonProperty("sntins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> Sntins { get; set; }
    }
}
