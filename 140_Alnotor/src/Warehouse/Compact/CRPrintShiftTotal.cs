/*
 * Prints the totals of one shift, chosen by number, from a cash register. BeginImpl resolves the
 * register, initializes it, and keeps the admin password. It converts the session value named by
 * ShiftNumber to an int and narrows it to short for PrintShiftTotal. Any false result or exception
 * ends in ProcessCommonCRActionException, and OnFinished is called only after the print succeeds.
 */
using Alnotor.DataCollection;
using System;

namespace Alnotor.Warehouse.Compact
{
    internal class CRPrintShiftTotal : CRNonVisualActionBase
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
        /// Resolved through Session.FindTemplateValue when the action runs; its default is empty,
        /// not null.
        /// </summary>
        public string ShiftNumber
        {
            get { return shiftNumber; }
            set { shiftNumber = value; }
        }

        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";
        private string shiftNumber = "";

        private CashRegister cashRegister;

        public CRPrintShiftTotal()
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
                // On false the method returns; finally still hides the wait message, and
                // OnFinished is not reached.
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

                int shiftNumberValue = Convertion.ToInt32(Session.FindTemplateValue(shiftNumber));

                // The cast keeps the low 16 bits in the default unchecked context, so a value of
                // 70000 would arrive as 4464.
                if (!cashRegister.PrintShiftTotal((short)shiftNumberValue))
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
                // Runs on success, failure and early return alike, so the wait message is removed
                // on each path.
                ActionSession.ActiveSession.WorkspaceForm.HideWaitMessage(this);
            }

            this.OnFinished();
        }

        protected override void DisposeInternalResources()
        {
        }
    }
}
