using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
	/// <summary>
	/// Информация об GS1 упаковке
	/// </summary>
	public class AggregationPack
	{
		/// <summary>
		/// Количество всех вложенных в поддон упаковок (кроме размещенных в других упаковках)
		/// </summary>
		/// <value>
		/// Количество всех вложенных в поддон упаковок (кроме размещенных в других упаковках)
		/// </value>
		[JsonProperty("aggregationCount", NullValueHandling = NullValueHandling.Ignore)]
		public int? AggregationCount { get; set; }

		/// <summary>
		/// Агрегационный состав прямо вложенных в поддон упаковок
		/// </summary>
		/// <value>
		/// Агрегационный состав прямо вложенных в поддон упаковок
		/// </value>
		[JsonProperty("aggregationPacks", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<AggregationPack> AggregationPacks { get; set; }

		/// <summary>
		/// Тип агрегации
		/// </summary>
		/// <value>
		/// Тип агрегации
		/// </value>
		[JsonProperty("aggregationType", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(StringEnumConverter))]
		public AggregationPackAggregationType? AggregationType { get; set; }

		/// <summary>
		/// Количество единиц потребительской упаковки, вложенных в поддон
		/// </summary>
		/// <value>
		/// Количество единиц потребительской упаковки, вложенных в поддон
		/// </value>
		[JsonProperty("aggregationUnitCount", NullValueHandling = NullValueHandling.Ignore)]
		public int? AggregationUnitCount { get; set; }

		/// <summary>
		/// Серия НТИН упаковок, размещенных в данной упаковке
		/// </summary>
		/// <value>
		/// Серия НТИН упаковок, размещенных в данной упаковке
		/// </value>
		[JsonProperty("packSerialNumber", NullValueHandling = NullValueHandling.Ignore)]
		public string PackSerialNumber { get; set; }

		/// <summary>
		/// Список SNTIN единиц УСКОРЕННОЙ идентификации потребительских упаковок
		/// </summary>
		/// <value>
		/// Список SNTIN единиц УСКОРЕННОЙ идентификации потребительских упаковок
		/// </value>
		[JsonProperty("sntins", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<string> Sntins { get; set; }
	}
}
