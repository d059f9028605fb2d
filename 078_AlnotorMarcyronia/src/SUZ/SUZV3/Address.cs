using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
	/// <summary>
	/// Адрес
	/// </summary>
	public class Address
	{
		/// <summary>
		/// номер дома
		/// </summary>
		/// <value>
		/// номер дома
		/// </value>
		[JsonProperty("building", NullValueHandling = NullValueHandling.Ignore)]
		public string Building { get; set; }

		/// <summary>
		/// город
		/// </summary>
		/// <value>
		/// город
		/// </value>
		[JsonProperty("city", NullValueHandling = NullValueHandling.Ignore)]
		public string City { get; set; }

		/// <summary>
		/// дополнительная информация
		/// </summary>
		/// <value>
		/// дополнительная информация
		/// </value>
		[JsonProperty("note", NullValueHandling = NullValueHandling.Ignore)]
		public string Note { get; set; }

		/// <summary>
		/// номер квартиры
		/// </summary>
		/// <value>
		/// номер квартиры
		/// </value>
		[JsonProperty("office", NullValueHandling = NullValueHandling.Ignore)]
		public string Office { get; set; }

		/// <summary>
		/// улица
		/// </summary>
		/// <value>
		/// улица
		/// </value>
		[JsonProperty("street", NullValueHandling = NullValueHandling.Ignore)]
		public string Street { get; set; }
	}
}
