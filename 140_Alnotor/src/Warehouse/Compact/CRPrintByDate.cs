/*
 * Prints a report for a date range from a cash register. BeginImpl resolves the register,
 * initializes it, and keeps the admin password for the print. It reads the two dates from the
 * session and passes them to PrintByDate together with the FullReport and BySectionOrShift flags.
 * A false result or any exception, including a date that cannot be parsed, goes to
 * ProcessCommonCRActionException, and OnFinished is called only after a successful print.
 */
using Alnotor.DataCollection;
using System;

namespace Alnotor.Warehouse.Compact
{
    internal class CRPrintByDate : CRNonVisualActionBase
    {
        public string ErrorDirection
        {
            get { return errorDirection; }
            set { errorDirection = value; }
        }

        public string ErrorCRNotSelected
        {
            get { return errorCRNotSelected; }
            set { errorCRNotSelected = value; }
        }

        public string ErrorCRSettingsNotSelected
        {
            get { return errorCRSettingsNotSelected; }
            set { errorCRSettingsNotSelected = value; }
        }

        public string Register
        {
            get { return register; }
            set { register = value; }
        }

        public string RegisterSettings
        {
            get { return registerSettings; }
            set { registerSettings = value; }
        }

        /// <summary>
        /// Passed unchanged to PrintByDate together with BySectionOrShift; this class gives neither
        /// flag any other meaning.
        /// </summary>
        public bool FullReport
        {
            get { return fullReport; }
            set { fullReport = value; }
        }

        public bool BySectionOrShift
        {
            get { return bySectionOrShift; }
            set { bySectionOrShift = value; }
        }

        /// <summary>
        /// Holds what is looked up through Session.FindTemplateValue, not a date; the field starts
        /// null, unlike the error and register strings, which start empty.
        /// </summary>
        public string DateFrom
        {
            get { return dateFrom; }
            set { dateFrom = value; }
        }

        public string DateTo
        {
            get { return dateTo; }
            set { dateTo = value; }
        }

        private bool fullReport;
        private bool bySectionOrShift;
        private string dateFrom;
        private string dateTo;

        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";

        private CashRegister cashRegister;

        public CRPrintByDate()
            : base()
        {
        }

        protected override void BeginImpl()
        {
            // call base impl comes first
            base.BeginImpl();

            try
            {
                ICashRegister cr;
                // A false result returns at once; finally still hides the wait message, but
                // OnFinished is skipped.
                if (!GetCashRegisterInt(register, registerSettings, errorCRNotSelected, errorCRSettingsNotSelected, errorDirection
                                        , LR.Get("...Print the report..."), out cashRegister, out cr))
                {
                    return;
                }

                string adminPassword = Convertion.ToString(Session.FindTemplateValue(cr.AdminPassword));
                if (!cashRegister.InitializeAdminDependedParams(cr, adminPassword))
                {
                    throw new CRException();
                }

                SetCashRegisterWirelessDeviceLastError(cashRegister, 0, "");

                cashRegister.Password = adminPassword;

                // DateTime.Parse uses the current culture and throws FormatException on text it
                // cannot read, which the catch below hands to the common handler.
                DateTime dateFromValue = DateTime.Parse(Convertion.ToString(Session.FindTemplateValue(dateFrom)));
                DateTime dateToValue = DateTime.Parse(Convertion.ToString(Session.FindTemplateValue(dateTo)));

                // The two dates are passed as parsed; the code does not compare them before the
                // call.
                if (!cashRegister.PrintByDate(dateFromValue, dateToValue, fullReport, bySectionOrShift))
                {
                    throw new CRException();
                }

            }
            catch (Exception ex)
            {
                ProcessCommonCRActionException(cashRegister, ex, ErrorDirection);
                return;
            }
            finally
            {
                ActionSession.ActiveSession.WorkspaceForm.HideWaitMessage(this);
            }

            this.OnFinished();
        }

        protected override void DisposeInternalResources()
        {
        }
    }
}
