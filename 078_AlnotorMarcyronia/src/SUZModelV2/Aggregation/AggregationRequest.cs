/*
 * Aggregation request for one pack: the pack serial number, the codes packed into it, two counts,
 * the pack type and details.
 */
using Newtonsoft.Json;
using Alnotor.Marcyronia.SUZModel;


namespace Alnotor.Marcyronia.SUZModelV2.Aggregation
{
	public class AggregationRequest
	{
		[JsonProperty(PropertyName = "sntins")]
		public System.Collections.Generic.List<string> Sntins { get; set; }

		[JsonProperty(PropertyName = "packSerialNumber")]
		public string PackSerialNumber { get; set; }

		/// <summary>
		/// Plain ints, so an unset count is 0. The matching counts in ReportAggregationPack are
		/// nullable instead.
		/// </summary>
		[JsonProperty(PropertyName = "aggregationUnitCount")]
		public int AggregationUnitCount { get; set; }

		[JsonProperty(PropertyName = "aggregationCount")]
		public int AggregationCount { get; set; }

		/// <summary>
		/// This property has no converter attribute, so its JSON form depends on the enum type and
		/// the serializer settings.
		/// </summary>
		[JsonProperty(PropertyName = "aggregationType")]
		public AggregationTypeEnum AggregationType { get; set; }

		[JsonProperty(PropertyName = "details")]
		public string Details { get; set; }
	}
}
