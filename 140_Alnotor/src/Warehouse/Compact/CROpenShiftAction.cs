/*
 * Makes sure a cash register has an open shift, asking the user where the code calls for it. After
 * resolving the register and initializing it with the admin password, BeginImpl switches to the
 * user password for the state query and the shift commands. A closed shift is opened, while an
 * expired shift is first closed and then reopened after two separate confirmations. An open shift
 * is left as is, and an unknown state is logged and treated as a failure. Any refusal ends with
 * OnFinished("return"), and failures go to ProcessCommonCRActionException.
 */
using Alnotor.CompactForms;
using System;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
    internal class CROpenShiftAction : CRNonVisualActionBase
    {
        /// <summary>
        /// Skips the confirmation only for a closed shift; the two prompts for an expired shift are
        /// shown regardless of this flag.
        /// </summary>
        public bool AutoOpenShift
        {
            get { return autoOpenShift; }
            set { autoOpenShift = value; }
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

        private bool autoOpenShift;
        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";
        private CashRegister cashRegister;

        public CROpenShiftAction()
        {
        }

        protected override void BeginImpl()
        {
            // call base impl comes first
            base.BeginImpl();

            try
            {
                ICashRegister cr;
                // When this returns false the method leaves at once; finally hides the wait
                // message, but OnFinished is not called.
                if (!GetCashRegisterInt(register, registerSettings, errorCRNotSelected, errorCRSettingsNotSelected, errorDirection
                                        , LR.Get("...Opening a shift..."), out cashRegister, out cr))
                {
                    return;
                }

                string adminPassword = Convertion.ToString(Session.FindTemplateValue(cr.AdminPassword));
                if (!cashRegister.InitializeAdminDependedParams(cr, adminPassword))
                {
                    throw new CRException();
                }

                SetCashRegisterWirelessDeviceLastError(cashRegister, 0, "");

                // State query, CloseShift and OpenShift here all run under the user password; the
                // admin password is used only for initialization.
                cashRegister.Password = Convertion.ToString(Session.FindTemplateValue(cr.UserPassword));
                var regMode = cashRegister.GetState();
                switch (regMode)
                {
                    case CashRegister.ShiftMode.OpenedShift24: //The cash shift has expired: it must be closed before a new one is opened
                        if (MessageBox.ShowYesNo(Convertion.ToString(Session.FindTemplateValue(cr.MessageOpenShift24)), LR.Get("Change")))
                        {
                            if (!cashRegister.CloseShift())
                            {
                                throw new CRException();
                            }
                            // The close has already happened when this balloon shows, so a refusal
                            // at the next prompt leaves the register with no open shift and ends
                            // with OnFinished("return").
                            Baloon.ShowAnyway(LR.Get("The cash register shift is closed"));
                            if (MessageBox.ShowYesNo(Convertion.ToString(Session.FindTemplateValue(cr.MessageOpenShift)), LR.Get("Change")))
                            {
                                if (!cashRegister.OpenShift())
                                {
                                    throw new CRException();
                                }
                            }
                            else
                            {
                                this.OnFinished("return");
                                return;
                            }
                        }
                        else
                        {
                            // Refusing to close the expired shift leaves the register unchanged.
                            this.OnFinished("return");
                            return;
                        }
                        break;
                    case CashRegister.ShiftMode.ClosedShift: //Shift is closed
                        if (!autoOpenShift)
                        {
                            if (!MessageBox.ShowYesNo(Convertion.ToString(Session.FindTemplateValue(cr.MessageOpenShift)), LR.Get("Change")))
                            {
                                this.OnFinished("return");
                                return;
                            }
                        }
                        // Reached either after confirmation or directly when AutoOpenShift is set;
                        // a false result becomes a CRException for the common handler.
                        if (!cashRegister.OpenShift())
                        {
                            throw new CRException();
                        }
                        Baloon.ShowAnyway(LR.Get("The cash shift is open"));
                        break;
                    // Nothing is sent to the register; like any state without a case, this falls
                    // through to the plain OnFinished().
                    case CashRegister.ShiftMode.OpenedShift: //The cash shift is open: there is nothing to do
                        break;
                    case CashRegister.ShiftMode.Unknown: //Errors at getting the status of a shift
                        Log.Write(LR.Get("Unknown CMC status"));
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
