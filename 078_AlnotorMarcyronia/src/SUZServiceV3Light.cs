using Alnotor.Marcyronia.SUZ.SUZV3;
using System.Collections.Generic;

namespace Alnotor.Marcyronia
{
	/// <summary>
	/// Client for the light industry product group. It differs from the other groups only in its
	/// path segment and in the DTO types it accepts.
	/// </summary>
	public class SUZServiceV3Light : SUZServiceV3
	{
		/// <summary>
		/// Appended to the base suffix, so every request of this client goes under the light branch
		/// of the service.
		/// </summary>
		private const string KindUriAddPostfix = "/light";

		public SUZServiceV3Light()
		{
		}

		public SUZServiceV3Light(string url)
			: base(url)
		{
		}

		public SUZServiceV3Light(string url, string clientToken)
			: base(url, clientToken)
		{
		}

		public SUZServiceV3Light(ISUZAuthParamsProvider authProvider)
			: base(authProvider)
		{
		}

		public SUZServiceV3Light(string url, ISUZAuthParamsProvider authProvider)
			: base(url, authProvider)
		{
		}

		public SUZServiceV3Light(string url, string clientToken, ISUZAuthParamsProvider authProvider)
			: base(url, clientToken, authProvider)
		{
		}

		/// <summary>
		/// This must stay an append to base.DefaultUrlSuffix. Replacing it would drop the common
		/// prefix that the base class builds.
		/// </summary>
		protected override string DefaultUrlSuffix
		{
			get { return base.DefaultUrlSuffix + KindUriAddPostfix; }
		}

		/// <summary>
		/// Отправка отчета об агрегации
		/// Вход описан в AggregationReportDtoLight
		/// </summary>
		/// <param name="aggregationReportDto"></param>
		/// <returns></returns>
		public ReportResult SendAggregationReport(AggregationReportDtoLight aggregationReportDto)
		{
			// The DTO is serialized before the call, so a missing required field fails here,
			// before any request is sent.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/aggregation"), "POST", SUZServiceV3Light.Serialize(aggregationReportDto));
			return reportResult;
		}

		/// <summary>
		/// Отправка отчета о выбытии
		/// Вход описан в DropoutReportDtoLight
		/// </summary>
		/// <param name="dropoutReportDto"></param>
		/// <returns></returns>
		public ReportResult SendDroppedReport(DropoutReportDtoLight dropoutReportDto)
		{
			// Dropout (withdrawal) report. It uses the same POST flow as the other reports and
			// differs only in its relative path.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/dropout"), "POST", SUZServiceV3Light.Serialize(dropoutReportDto));
			return reportResult;
		}

		/// <summary>
		/// Создание заказа в ИС МК о продаже кодов товаров
		/// Входящая модель описана в OrderDtoLight
		/// </summary>
		/// <param name="orderDtoTobacco"></param>
		/// <param name="sign">Признак того, нужно ли ждать доп аргументов, для передачи подписи. Не реализовано в этой версии</param>
		/// <returns></returns>
		public OrderResult CreateOrder(OrderDtoLight orderDtoTobacco, bool sign = false)
		{
			// The header dictionary is always passed, even when empty. Without sign, no extra
			// header is sent.
			var addHeaders = new Dictionary<string, string>();
			if (sign)
				addHeaders.Add("X-Signature", "");

			// The order uses the Invoke overload that takes extra headers. The report methods use
			// the overload without them.
			var orderResult = this.Invoke<OrderResult>(PrepareUri("/orders"), "POST", addHeaders, SUZServiceV3Light.Serialize(orderDtoTobacco));
			return orderResult;
		}

		/// <summary>
		/// Отправка отчета о нанесении КМ
		/// Вход описан в UtilisationReportDtoLight
		/// </summary>
		/// <param name="utilisationReportDto"></param>
		/// <returns></returns>
		public ReportResult SendUtilisationReport(UtilisationReportDtoLight utilisationReportDto)
		{
			// Utilisation (application) report, posted under the light branch.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/utilisation"), "POST", SUZServiceV3Light.Serialize(utilisationReportDto));
			return reportResult;
		}
	}
}
