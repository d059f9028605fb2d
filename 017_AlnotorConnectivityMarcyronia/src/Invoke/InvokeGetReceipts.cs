/*
 * Returns the receipts of a report, as JSON text from the connector service, for the ReportId
 * argument.
 */
using System;

using Alnotor.Marcyronia;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПолучитьКвитанции")]
    class InvokeGetReceipts : InvokeCommon
    {
        const string ReportId = "ReportId";

        [InvokeProperty(Name = "Receipt", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Квитанции отчета о нанесении в формате json")]
        public string Receipt { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            // This check throws before any service call when ReportId is missing.
            if (!args.Contains(ReportId))
            {
                throw new ArgumentNullException(ReportId);
            }

            var reportId = args.GetString(ReportId);
            Receipt = MarcyroniaConnector.Service.GetJsonReceipts(reportId);
        }
    }
}
