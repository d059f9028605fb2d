/*
 * Runs an X report on a selected cash register as a non-visual action. It resolves the register
 * and its settings, then initializes admin parameters with a password taken from a template value.
 * It then optionally prints the report and optionally stores the report data in a session template
 * variable. The string properties carry the register, settings and error texts passed to the
 * shared helpers, while NeedPrint and ReportData choose which steps run.
 */
using System;

using Alnotor.Common;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.FiscalDataObjects;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.Compact
{
    public class CRPrintXReport : CRNonVisualActionBase
    {
        private string errorDirection = "";
        public string ErrorDirection
        {
            get { return errorDirection; }
            set { errorDirection = value; }
        }

        private string errorCRNotSelected = "";
        public string ErrorCRNotSelected
        {
            get { return errorCRNotSelected; }
            set { errorCRNotSelected = value; }
        }

        private string errorCRSettingsNotSelected = "";
        public string ErrorCRSettingsNotSelected
        {
            get { return errorCRSettingsNotSelected; }
            set { errorCRSettingsNotSelected = value; }
        }

        private string register = "";
        public string Register
        {
            get { return register; }
            set { register = value; }
        }

        private string registerSettings = "";
        public string RegisterSettings
        {
            get { return registerSettings; }
            set { registerSettings = value; }
        }

        /// <summary>
        /// Defaults to true; when false the register is not asked to print, and the wait message
        /// says that data is being fetched instead.
        /// </summary>
        private bool needPrint = true;
        public bool NeedPrint
        {
            get { return needPrint; }
            set { needPrint = value; }
        }

        /// <summary>
        /// Name of the template variable that receives the filled ZXReport; left empty, no report
        /// data is requested.
        /// </summary>
        private string reportData = "";
        public string ReportData
    	{
    		get { return reportData; }
    		set { reportData = value; }
    	}

        /// <summary>
        /// Set through the out parameter of GetCashRegisterInt and kept as a field, so the
        /// exception handler gets the same register.
        /// </summary>
        private CashRegister cashRegister;

        /// <summary>
        /// Action message
        /// </summary>
        /// <returns></returns>
        private string GetMessageString()
        {
            if (this.NeedPrint)
                return LR.Get("...Print the report...");
            return LR.Get("...Getting report data...");
        }

        protected override void BeginImpl()
        {
            base.BeginImpl();

            try
            {
                ICashRegister cashRegisterSettings = null;
                // When no register or settings are resolved the method returns here; the finally
                // block still hides the wait message, but OnFinished is not called.
                if (!GetCashRegisterInt(
                    this.Register,
                    this.RegisterSettings,
                    this.ErrorCRNotSelected,
                    this.ErrorCRSettingsNotSelected,
                    this.ErrorDirection,
                    GetMessageString(),
                    out cashRegister,
                    out cashRegisterSettings))
                    return;

                // The settings' AdminPassword is resolved through the session's template values
                // and converted to a string before use.
                string password = DataCollection.Convertion.ToString(Session.FindTemplateValue(cashRegisterSettings.AdminPassword));

                // Admin parameters must be initialized before any report call; a false result
                // becomes a CRException for the shared handler.
                if (!cashRegister.InitializeAdminDependedParams(cashRegisterSettings, password))
                    throw new CRException();

                // Clears the device's last error to code 0 and empty text before the register is
                // used.
                SetCashRegisterWirelessDeviceLastError(cashRegister, 0, "");

                cashRegister.Password = password;

                if (NeedPrint == true)
                {
                    if (!cashRegister.XReport())
                        throw new CRException();
                }

                if (!String.IsNullOrEmpty(ReportData))
                {
                    ZXReport report = new ZXReport();

                    // Printing and data retrieval are independent, so one run can do both, either
                    // one, or neither.
                    if (!cashRegister.GetXReportData(report))
                        throw new CRException();

                    AssignChange change;
                    Session.SetTemplateValue(ReportData, report, out change);
                }
            }
            catch (Exception exc)
            {
                // CRException and any other exception go to the shared handler. Execution then
                // returns without reaching OnFinished.
                ProcessCommonCRActionException(this.cashRegister, exc, this.ErrorDirection);
                return;
            }
            finally
            {
                ActionSession.ActiveSession.WorkspaceForm.HideWaitMessage(this);
            }
            OnFinished();
        }

        protected override void DisposeInternalResources() {}
    }
}
