using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alnotor.Marcyronia.SUZModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// The product group must be given when the object is built. Attributes starts as an empty
    /// instance, so it is always sent unless it is set to null.
    /// </summary>
    public class AggregationReportDto: IAggregationReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AggregationReportDto" /> class.
        /// </summary>
        public AggregationReportDto(string productGroup)
        {
            // AggregationUnits is DisallowNull, so it starts as an empty collection rather than
            // null.
            this.AggregationUnits = new Collection<AggregationUnit>();
            ProductGroup = productGroup;
            Attributes = new Attributes();
        }

        /// <summary>
        /// Массив агрегированных единиц
        /// </summary>
        /// <value>Массив агрегированных единиц</value>
        [JsonProperty("aggregationUnits", Required=Required.DisallowNull)]
        public ICollection<AggregationUnit> AggregationUnits { get; set; }

        /// <summary>
        /// Идентификатор участника
        /// </summary>
        /// <value>Идентификатор участника</value>
        [JsonProperty("participantId", Required=Required.DisallowNull)]
        public string ParticipantId { get; set; }

        /// <summary>
        /// Товарная группа
        /// </summary>
        /// <value>Товарная группа</value>
        [JsonProperty("productGroup")]
        public string ProductGroup { get; set; }

        /// <summary>
        /// Attributes is left out of the JSON only when it is set to null.
        /// </summary>
        [JsonProperty("attributes", NullValueHandling=NullValueHandling.Ignore)]
        public Attributes Attributes { get; set; }
    }
}
