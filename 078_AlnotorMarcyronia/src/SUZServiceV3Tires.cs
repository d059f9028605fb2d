using Alnotor.Marcyronia.SUZ.SUZV3;
using System.Collections.Generic;

namespace Alnotor.Marcyronia
{
	/// <summary>
	/// Client for the tyres product group. It differs from the other groups only in its path
	/// segment and in the DTO types it accepts.
	/// </summary>
	public class SUZServiceV3Tires : SUZServiceV3
	{
		/// <summary>
		/// Appended to the base suffix, so every request of this client goes under the tires branch
		/// of the service.
		/// </summary>
		private const string KindUriAddPostfix = "/tires";

		public SUZServiceV3Tires()
		{
		}

		public SUZServiceV3Tires(string url)
			: base(url)
		{
		}

		public SUZServiceV3Tires(string url, string clientToken)
			: base(url, clientToken)
		{
		}

		public SUZServiceV3Tires(ISUZAuthParamsProvider authProvider)
			: base(authProvider)
		{
		}

		public SUZServiceV3Tires(string url, ISUZAuthParamsProvider authProvider)
			: base(url, authProvider)
		{
		}

		public SUZServiceV3Tires(string url, string clientToken, ISUZAuthParamsProvider authProvider)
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
		/// Вход описан в AggregationReportDtoTires
		/// </summary>
		/// <param name="aggregationReportDto"></param>
		/// <returns></returns>
		public ReportResult SendAggregationReport(AggregationReportDtoTires aggregationReportDto)
		{
			// The DTO is serialized before the call, so a missing required field fails here,
			// before any request is sent.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/aggregation"), "POST", SUZServiceV3Tires.Serialize(aggregationReportDto));
			return reportResult;
		}

		/// <summary>
		/// Отправка отчета о выбытии
		/// Вход описан в DropoutReportDtoTires
		/// </summary>
		/// <param name="dropoutReportDto"></param>
		/// <returns></returns>
		public ReportResult SendDroppedReport(DropoutReportDtoTires dropoutReportDto)
		{
			// Dropout (withdrawal) report. It uses the same POST flow as the other reports and
			// differs only in its relative path.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/dropout"), "POST", SUZServiceV3Tires.Serialize(dropoutReportDto));
			return reportResult;
		}

		/// <summary>
		/// Заказ произодства. Входящая модель описана в OrderDtoTires
		/// </summary>
		/// <param name="orderDtoTobacco"></param>
		/// <param name="sign">Признак того, нужно ли ждать доп аргументов, для передачи подписи. Не реализовано в этой версии</param>
		/// <returns></returns>
		public OrderResult CreateOrder(OrderDtoTires orderDtoTobacco, bool sign = false)
		{
			// The header dictionary is always passed, even when empty. Without sign, no extra
			// header is sent.
			var addHeaders = new Dictionary<string, string>();
			if (sign)
				addHeaders.Add("X-Signature", "");

			// The order uses the Invoke overload that takes extra headers. The report methods use
			// the overload without them.
			var orderResult = this.Invoke<OrderResult>(PrepareUri("/orders"), "POST", addHeaders, SUZServiceV3Tires.Serialize(orderDtoTobacco));
			return orderResult;
		}

		/// <summary>
		/// Отправка отчета о нанесении КМ
		/// Вход описан в UtilisationReportDtoTires
		/// </summary>
		/// <param name="utilisationReportDto"></param>
		/// <returns></returns>
		public ReportResult SendUtilisationReport(UtilisationReportDtoTires utilisationReportDto)
		{
			// Utilisation (application) report, posted under the tires branch.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/utilisation"), "POST", SUZServiceV3Tires.Serialize(utilisationReportDto));
			return reportResult;
		}
	}
}
