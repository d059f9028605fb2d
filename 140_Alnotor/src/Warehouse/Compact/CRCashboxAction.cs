/*
 * Runs a cash-in or cash-out operation on a cash register as a non-visual action. BeginImpl
 * resolves the register through GetCashRegisterInt and initializes it with the admin password. It
 * then checks that the shift has not run past its limit, switches to the user password, and calls
 * Deposit or Payout with a sum read from the session. Every failure goes to
 * ProcessCommonCRActionException, whether it is a false return from the register or an exception.
 * The wait message is hidden on every exit, and OnFinished is called only when the try block
 * completes without returning.
 */
using System;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
    internal class CRCashboxAction : CRNonVisualActionBase
    {
        /// <summary>
        /// Selects which register call runs; the field default is Deposit, because Deposit is the
        /// enum's zero value.
        /// </summary>
        public CBOperationType OperationType
        {
            get { return operationType; }
            set { operationType = value; }
        }

        public string OperationSum
        {
            get { return operationSum; }
            set { operationSum = value; }
        }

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

        private CBOperationType operationType;

        private string operationSum = "";
        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";

        private CashRegister cashRegister;

        public CRCashboxAction()
        {
        }

        protected override void BeginImpl()
        {
            // call base impl comes first
            base.BeginImpl();

            try
            {
                ICashRegister cr;
                // On false the method returns inside the try, so finally still hides the wait
                // message but OnFinished is not called.
                if (!GetCashRegisterInt(register, registerSettings, errorCRNotSelected, errorCRSettingsNotSelected, errorDirection
                                        , LR.Get("...Operation with Yandex. Checkout..."), out cashRegister, out cr))
                {
                    return;
                }

                string adminPassword = Convertion.ToString(Session.FindTemplateValue(cr.AdminPassword));
                if (!cashRegister.InitializeAdminDependedParams(cr, adminPassword))
                {
                    throw new CRException();
                }

                SetCashRegisterWirelessDeviceLastError(cashRegister, 0, "");

                // The shift check runs under the admin password; the user password replaces it
                // only afterwards, for the money operation.
                cashRegister.Password = adminPassword;
                if (!cashRegister.VerifyShiftNotExpired(cr, Session))
                {
                    // This path does not throw, so the reason reported is the shift-limit error
                    // rather than the one a CRException would give.
                    ReturnByError(cashRegister, CashRegisterError.UnableExecuteOperationShift24, ErrorDirection);
                    return;
                }

                cashRegister.Password = Convertion.ToString(Session.FindTemplateValue(cr.UserPassword));

                double sum = Convertion.ToDouble(Session.FindTemplateValue(operationSum));

                // A value other than Deposit or Payout matches no case, so nothing is sent to the
                // register and OnFinished still runs.
                switch (operationType)
                {
                    case CBOperationType.Deposit:
                        if (!cashRegister.Deposit(sum))
                        {
                            throw new CRException();
                        }
                        break;
                    case CBOperationType.Payout:
                        if (!cashRegister.Payout(sum))
                        {
                            throw new CRException();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures from the register calls and from conversion all end up here. Execution
                // then returns without reaching OnFinished.
                ProcessCommonCRActionException(cashRegister, ex, ErrorDirection);
                return;
            }
            finally
            {
                // Runs after early returns, failures and success alike, so the wait message is
                // taken down on each path.
                ActionSession.ActiveSession.WorkspaceForm.HideWaitMessage(this);
            }

            this.OnFinished();
        }

        protected override void DisposeInternalResources()
        {
        }

        #region Enums
        public enum CBOperationType
        {
            Deposit = 0,
            Payout = 1
        }
        #endregion Enums
    }
}
