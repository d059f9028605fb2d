/*
 * Builds a utilisation report, typed only as IUtilisationReport, from the call arguments. It then
 * submits the report through Service.ReportUtilization and returns the identifier it yields as the
 * ReportId result.
 */
using Alnotor.Marcyronia.SUZ.SUZV3;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ОтчетОНанесении")]
    class InvokeReportUtilisation : InvokeCommon
    {
        [InvokeProperty(Name = "ReportId", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор отчета о нанесении")]
        public string ReportId { get; set; }

        /// <summary>
        /// No checks or retries happen here, so an exception from either call propagates and leaves
        /// ReportId unset.
        /// </summary>
        protected override void InvokeInternal(InvokeArgs args)
        {
            IUtilisationReport reportModel = MarcyroniaConnector.DocumentConverter.CreateUtilizationReport(args);
            ReportId = MarcyroniaConnector.Service.ReportUtilization(reportModel);
        }
    }
}
