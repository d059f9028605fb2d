/*
 * Looks up the state of a utilisation report by the ReportId argument through
 * Service.GetReportStateOrTicket. The returned pair is copied into the State and ErrorReason
 * results.
 */
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Warehouse;
using System;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "СтатусОтчетаОНанесении")]
    class InvokeUtilisationReportState : InvokeCommon
    {
        /// <summary>
        /// Key of the input argument, also used as the parameter name in the exception raised when
        /// that argument is missing.
        /// </summary>
        private const string ReportId = "ReportId";

        [InvokeProperty(Name = "State", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Статус")]
        public string State { get; set; }

        [InvokeProperty(Name = "ErrorReason", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Причина ошибки")]
        public string ErrorReason { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            if (!args.Contains(ReportId))
                throw new ArgumentNullException(ReportId);

            string reportId = args.GetString(ReportId);
            // The service returns both values as one tuple. The assignments below depend on its
            // order: state first, then reason.
            Tuple<string, string> result = MarcyroniaConnector.Service.GetReportStateOrTicket(reportId);
            
            State = result.Item1;
            ErrorReason = result.Item2;
        }
    }
}
