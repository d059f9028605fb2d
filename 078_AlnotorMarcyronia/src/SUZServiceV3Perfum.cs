using Alnotor.Marcyronia.SUZ.SUZV3;
using System.Collections.Generic;

namespace Alnotor.Marcyronia
{
	/// <summary>
	/// Client for the perfume product group. It differs from the other groups only in its path
	/// segment and in the DTO types it accepts.
	/// </summary>
	public class SUZServiceV3Perfum : SUZServiceV3
	{
		/// <summary>
		/// Appended to the base suffix, so every request of this client goes under the perfume
		/// branch of the service.
		/// </summary>
		private const string KindUriAddPostfix = "/perfum";

		public SUZServiceV3Perfum()
		{
		}

		public SUZServiceV3Perfum(string url)
			: base(url)
		{
		}

		public SUZServiceV3Perfum(string url, string clientToken)
			: base(url, clientToken)
		{
		}

		public SUZServiceV3Perfum(ISUZAuthParamsProvider authProvider)
			: base(authProvider)
		{
		}

		public SUZServiceV3Perfum(string url, ISUZAuthParamsProvider authProvider)
			: base(url, authProvider)
		{
		}

		public SUZServiceV3Perfum(string url, string clientToken, ISUZAuthParamsProvider authProvider)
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
		/// Вход описан в AggregationReportDtoPerfum
		/// </summary>
		/// <param name="aggregationReportDto"></param>
		/// <returns></returns>
		public ReportResult SendAggregationReport(AggregationReportDtoPerfum aggregationReportDto)
		{
			// The DTO is serialized before the call, so a missing required field fails here,
			// before any request is sent.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/aggregation"), "POST", SUZServiceV3Perfum.Serialize(aggregationReportDto));
			return reportResult;
		}

		/// <summary>
		/// Отправка отчета о выбытии
		/// Вход описан в DropoutReportDtoPerfum
		/// </summary>
		/// <param name="dropoutReportDto"></param>
		/// <returns></returns>
		public ReportResult SendDroppedReport(DropoutReportDtoPerfum dropoutReportDto)
		{
			// Dropout (withdrawal) report. It uses the same POST flow as the other reports and
			// differs only in its relative path.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/dropout"), "POST", SUZServiceV3Perfum.Serialize(dropoutReportDto));
			return reportResult;
		}

		/// <summary>
		/// Заказ произодства. Входящая модель описана в OrderDtoPerfum
		/// </summary>
		/// <param name="orderDtoTobacco"></param>
		/// <param name="sign">Признак того, нужно ли ждать доп аргументов, для передачи подписи. Не реализовано в этой версии</param>
		/// <returns></returns>
		public OrderResult CreateOrder(OrderDtoPerfum orderDtoTobacco, bool sign = false)
		{
			// The header dictionary is always passed, even when empty. Without sign, no extra
			// header is sent.
			var addHeaders = new Dictionary<string, string>();
			if (sign)
				addHeaders.Add("X-Signature", "");

			// The order uses the Invoke overload that takes extra headers. The report methods use
			// the overload without them.
			var orderResult = this.Invoke<OrderResult>(PrepareUri("/orders"), "POST", addHeaders, SUZServiceV3Perfum.Serialize(orderDtoTobacco));
			return orderResult;
		}

		/// <summary>
		/// Отправка отчета о нанесении КМ
		/// Вход описан в UtilisationReportDtoPerfum
		/// </summary>
		/// <param name="utilisationReportDto"></param>
		/// <returns></returns>
		public ReportResult SendUtilisationReport(UtilisationReportDtoPerfum utilisationReportDto)
		{
			// Utilisation (application) report, posted under the perfume branch.
			var reportResult = this.Invoke<ReportResult>(PrepareUri("/utilisation"), "POST", SUZServiceV3Perfum.Serialize(utilisationReportDto));
			return reportResult;
		}
	}
}
