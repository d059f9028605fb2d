/*
 * Cash-register action that prints a document chosen by number. BeginImpl resolves the register
 * and its type settings from Register and RegisterSettings, initializes admin parameters, sets the
 * password from the admin password template value, converts the DocumentNumber template value to a
 * number and asks the register to print it. Any exception goes to the shared CR error handler, and
 * the finally block hides the wait message on every path.
 */
using System;
using System.Windows.Forms;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
    public class CRPrintDocumentByNumber : CRNonVisualActionBase
    {
        /// <summary>
        /// Error texts passed to GetCashRegisterInt for a missing register or missing settings;
        /// errorDirection also goes to the exception handler.
        /// </summary>
        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";
        private string documentNumber;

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

        public string DocumentNumber
        {
            get { return this.documentNumber; }
            set { this.documentNumber = value; }
        }
        #region CRNonVisualActionBase override

        public CRPrintDocumentByNumber() : base() { }

        protected override void BeginImpl()
        {
            base.BeginImpl();

            try
            {
                ICashRegister curTypeSettings = null;
                // A false result returns at once: the finally block still hides the wait message,
                // but OnFinished is not called here.
                if (!GetCashRegisterInt(this.register, this.registerSettings,
                    this.errorCRNotSelected, this.errorCRSettingsNotSelected, this.errorDirection, LR.Get("...Print the document..."),
                    out this.cashRegister, out curTypeSettings)) return;
                string adminPassword = Convertion.ToString(Session.FindTemplateValue(curTypeSettings.AdminPassword));
                if (!this.cashRegister.InitializeAdminDependedParams(curTypeSettings, adminPassword))
                    throw new CRException();

                // The local shadows the documentNumber field, which is read through the
                // DocumentNumber property and resolved as a template value before conversion.
                long documentNumber = Convertion.ToInt32(Session.FindTemplateValue(this.DocumentNumber));

                SetCashRegisterWirelessDeviceLastError(cashRegister, 0, "");

                this.cashRegister.Password = adminPassword;
                // A false result is turned into a CRException so it takes the same handling path
                // as a thrown error.
                if (!this.cashRegister.PrintDocumentByNumber(documentNumber))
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


        protected override void DisposeInternalResources()
        { }


        #endregion
    }
}
