using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
	/// <summary>
	/// Every member is optional, and null members are left out of the JSON. AggregationType is
	/// written as the enum member name, not its number, because of StringEnumConverter.
	/// </summary>
	public class AggregationReportDtoV1
	{
		/// <summary>
		/// Код агрегата
		/// </summary>
		[JsonProperty("aggregationSntin", NullValueHandling = NullValueHandling.Ignore)]
		public string AggregationSntin { get; set; }

		/// <summary>
		/// Код вида агрегации
		/// </summary>
		[JsonProperty("aggregationType", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(StringEnumConverter))]
		public AggregationReportDtoV1AggregationType? AggregationType { get; set; }

		/// <summary>
		/// Информация для печати на бумажном носителе
		/// </summary>
		[JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
		public string Details { get; set; }
		/// <summary>
		/// Массив кодов товаров в формате SNTIN_SERNUM\u0029
		/// </summary>
		[JsonProperty("sntins", NullValueHandling = NullValueHandling.Ignore)]
		public ICollection<string> Sntins { get; set; }

		/// <summary>
		/// Дата документа из которого получен отчет
		/// </summary>
		[JsonProperty("sourceDocDate", NullValueHandling = NullValueHandling.Ignore)]
		public string SourceDocDate { get; set; }

		/// <summary>
		/// Номер документа из которого получен отчет
		/// </summary>
		[JsonProperty("sourceDocNum", NullValueHandling = NullValueHandling.Ignore)]
		public string SourceDocNum { get; set; }
	}
}
