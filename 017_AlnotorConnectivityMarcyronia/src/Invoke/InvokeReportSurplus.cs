/*
 * Turns the call arguments into a SurplusReportDto through DocumentConverter.CreateSurplusReport,
 * submits it with Service.ReportSurplus and exposes the returned identifier as the ReportId
 * result.
 */
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "УведомлениеПринятия")]
    public class InvokeReportSurplus : InvokeCommon
    {
        [InvokeProperty(Name = "ReportId", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор отчета")]
        public string ReportId { get; set; }

        /// <summary>
        /// Exceptions from conversion or submission are not caught, so ReportId stays unset when
        /// either fails.
        /// </summary>
        protected override void InvokeInternal(InvokeArgs args)
        {
            SurplusReportDto reportModel = MarcyroniaConnector.DocumentConverter.CreateSurplusReport(args);
            ReportId = MarcyroniaConnector.Service.ReportSurplus(reportModel);
        }
    }
}
