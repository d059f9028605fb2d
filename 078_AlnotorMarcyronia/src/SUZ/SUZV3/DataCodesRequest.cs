using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
	/// <summary>
	/// Запрос на код маркировки для дивайса
	/// </summary>
	public class DataCodesRequest
	{
		/// <summary>
		/// Id держателя, осуществляющего обращение
		/// </summary>
		/// <value>
		/// Id держателя, осуществляющего обращение
		/// </value>
		[JsonProperty("deviceId", NullValueHandling = NullValueHandling.Ignore)]
		public string DeviceId { get; set; }

		/// <summary>
		/// Id заказа
		/// </summary>
		/// <value>
		/// Id заказа
		/// </value>
		[JsonProperty("orderId", NullValueHandling = NullValueHandling.Ignore)]
		public long? OrderId { get; set; }

		/// <summary>
		/// количество запрашиваемых кодов
		/// </summary>
		/// <value>
		/// количество запрашиваемых кодов
		/// </value>
		[JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
		public int? Quantity { get; set; }

		/// <summary>
		/// number of previously received codes
		/// </summary>
		/// <value>
		/// number of previously received codes
		/// </value>
		[JsonProperty("since", NullValueHandling = NullValueHandling.Ignore)]
		public int? Since { get; set; }
	}
}
