using Alnotor.Marcyronia.SUZ.SUZV3;
using System.Collections.Generic;

namespace Alnotor.Marcyronia
{
	/// <summary>
	/// Client for the pharmaceuticals product group. It differs from the other groups only in its
	/// path segment and in the DTO types it accepts.
	/// </summary>
	public class SUZServiceV3Pharma : SUZServiceV3
	{
		/// <summary>
		/// Appended to the base suffix, so every request of this client goes under the pharma
		/// branch of the service.
		/// </summary>
		private const string KindUriAddPostfix = "/pharma";

		public SUZServiceV3Pharma()
		{
		}

		public SUZServiceV3Pharma(string url)
			: base(url)
		{
		}

		public SUZServiceV3Pharma(string url, string clientToken)
			: base(url, clientToken)
		{
		}

		public SUZServiceV3Pharma(ISUZAuthParamsProvider authProvider)
			: base(authProvider)
		{
		}

		public SUZServiceV3Pharma(string url, ISUZAuthParamsProvider authProvider)
			: base(url, authProvider)
		{
		}

		public SUZServiceV3Pharma(string url, string clientToken, ISUZAuthParamsProvider authProvider)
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
		/// Вход описан в AggregationReportDtoPharma
		/// </summary>
		/// <param name="aggregationReportDto"></param>
		/// <returns></returns>
		public ReportResult SendAggregationReport(AggregationReportDtoPharma aggregationReportDto)
		{
			// The DTO is serialized before the call, so a missing required field fails here,
			// before any request is sent.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/aggregation"), "POST", SUZServiceV3Pharma.Serialize(aggregationReportDto));
			return reportResult;
		}

		/// <summary>
		/// Отправка отчета о выбытии
		/// Вход описан в DropoutReportDtoPharma
		/// </summary>
		/// <param name="dropoutReportDto"></param>
		/// <returns></returns>
		public ReportResult SendDroppedReport(DropoutReportDtoPharma dropoutReportDto)
		{
			// Dropout (withdrawal) report. It uses the same POST flow as the other reports and
			// differs only in its relative path.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/dropout"), "POST", SUZServiceV3Pharma.Serialize(dropoutReportDto));
			return reportResult;
		}

		/// <summary>
		/// Заказ произодства. Входящая модель описана в OrderDtoPharma
		/// </summary>
		/// <param name="orderDtoTobacco"></param>
		/// <param name="sign">Признак того, нужно ли ждать доп аргументов, для передачи подписи. Не реализовано в этой версии</param>
		/// <returns></returns>
		public OrderResult CreateOrder(OrderDtoPharma orderDtoTobacco, bool sign = false)
		{
			// The header dictionary is always passed, even when empty. Without sign, no extra
			// header is sent.
			var addHeaders = new Dictionary<string, string>();
			if (sign)
				addHeaders.Add("X-Signature", "");

			// The order uses the Invoke overload that takes extra headers. The report methods use
			// the overload without them.
			var orderResult = this.Invoke<OrderResult>(PrepareUri("/orders"), "POST", addHeaders, SUZServiceV3Pharma.Serialize(orderDtoTobacco));
			return orderResult;
		}

		/// <summary>
		/// Отправка отчета о нанесении КМ
		/// Вход описан в UtilisationReportDtoPharma
		/// </summary>
		/// <param name="utilisationReportDto"></param>
		/// <returns></returns>
		public ReportResult SendUtilisationReport(UtilisationReportDtoPharma utilisationReportDto)
		{
			// Utilisation (application) report, posted under the pharma branch.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/utilisation"), "POST", SUZServiceV3Pharma.Serialize(utilisationReportDto));
			return reportResult;
		}
	}
}
