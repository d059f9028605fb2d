using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZ.SUZV3
{
	/// <summary>
	/// Ответ сообщения о закрытии дивайса
	/// </summary>
	public class DataCloseResponse
	{
		/// <summary>
		/// Id сдачи
		/// </summary>
		/// <value>
		/// Id сдачи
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
	}
}
