using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
	/// <summary>
	/// The collection is created up front because Required.Always makes Newtonsoft.Json reject a
	/// null value. An empty collection still passes that check.
	/// </summary>
	public class AggregationReportDtoPharma
	{
		/// <summary>
		/// Коллекция агрегационных единиц
		/// </summary>
		[JsonProperty("aggregationUnits", Required = Required.Always)]
		public ICollection<AggregationUnit> AggregationUnits { get; set; } = new Collection<AggregationUnit>()
		;

		/// <summary>
		/// Id участника
		/// UUID идентификатор участника, который задан при регистрации в ИС МК
		/// </summary>
		[JsonProperty("participantId", Required = Required.Always)]
		public string ParticipantId { get; set; }
	}
}
