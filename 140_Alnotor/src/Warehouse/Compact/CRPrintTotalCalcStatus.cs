/*
 * Cash-register action that prints the total calculation status receipt. BeginImpl resolves the
 * register and its type settings, initializes admin parameters with the admin password from its
 * template value, records a last error of code 0 with empty text and prints. Exceptions go to the
 * shared CR error handler, and the wait message is hidden in finally.
 */
using System;
using System.Windows.Forms;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
    public class CRPrintTotalCalcStatus : CRNonVisualActionBase
    {
        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";

        private CashRegister cashRegister;

        public string ErrorDirection
        {
            get { return this.errorDirection; }
            set { this.errorDirection = value; }
        }

        public string ErrorCRNotSelected
        {
            get { return this.errorCRNotSelected; }
            set { this.errorCRNotSelected = value; }
        }

        public string ErrorCRSettingsNotSelected
        {
            get { return this.errorCRSettingsNotSelected; }
            set { this.errorCRSettingsNotSelected = value; }
        }

        public string Register
        {
            get { return this.register; }
            set { this.register = value; }
        }

        public string RegisterSettings
        {
            get { return this.registerSettings; }
            set { this.registerSettings = value; }
        }
        #region CRNonVisualActionBase override

        public CRPrintTotalCalcStatus() : base() { }

        protected override void BeginImpl()
        {
            base.BeginImpl();

            try
            {
                ICashRegister curTypeSettings = null;
                // On false the action returns without calling OnFinished, though the finally block
                // still hides the wait message.
                if (!GetCashRegisterInt(this.register, this.registerSettings,
                    this.errorCRNotSelected, this.errorCRSettingsNotSelected, this.errorDirection, LR.Get("...Print the report..."),
                    out this.cashRegister, out curTypeSettings)) return;
                string adminPassword = Convertion.ToString(Session.FindTemplateValue(curTypeSettings.AdminPassword));
                // The settings are initialized with the password before it is also assigned to
                // Password for the print call.
                if (!this.cashRegister.InitializeAdminDependedParams(curTypeSettings, adminPassword))
                    throw new CRException();

                SetCashRegisterWirelessDeviceLastError(cashRegister, 0, "");

                this.cashRegister.Password = adminPassword;
                // A false print result becomes a CRException so the catch block reports it like
                // any other failure.
                if (!this.cashRegister.PrintTotalCalcStatusReciept())
                    throw new CRException();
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
            // Not reached after a handled error, which has already finished the action.
            this.OnFinished();
        }


        /// <summary>
        /// The register obtained in BeginImpl is not disposed here.
        /// </summary>
        protected override void DisposeInternalResources()
        { }


        #endregion
    }
}
