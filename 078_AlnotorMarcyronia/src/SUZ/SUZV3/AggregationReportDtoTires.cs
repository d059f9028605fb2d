using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
	/// <summary>
	/// Aggregation report for tyres. Both properties are Required.Always, so ParticipantId must be
	/// set before serialization.
	/// </summary>
	public class AggregationReportDtoTires
	{
		/// <summary>
		/// Коллекция агрегационных единиц
		/// </summary>
		[JsonProperty("aggregationUnits", Required = Required.Always)]
		public ICollection<AggregationUnit> AggregationUnits { get; set; }

		/// <summary>
		/// Id участника
		/// UUID идентификатор участника, который задан при регистрации в ИС МК
		/// </summary>
		[JsonProperty("participantId", Required = Required.Always)]
		public string ParticipantId { get; set; }

		/// <summary>
		/// Creates an empty collection so that the required aggregationUnits field is never null.
		/// Newtonsoft.Json would reject a null value for a Required.Always member.
		/// </summary>
		public AggregationReportDtoTires()
		{
			this.AggregationUnits = new Collection<AggregationUnit>();
		}
	}
}
