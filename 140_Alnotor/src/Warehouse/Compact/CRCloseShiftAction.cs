/*
 * Closes the current shift on a cash register, optionally asking first and optionally saving the
 * Z-report into a session variable. BeginImpl resolves the register, initializes it with the admin
 * password, and keeps that password for the state query and the close. It then branches on
 * GetState: an open or expired shift is closed, an already closed shift leaves the register
 * untouched, and an unknown state is treated as a failure. Declining the prompt ends with
 * OnFinished("return") instead of OnFinished(), and failures go to ProcessCommonCRActionException.
 */
using System;
using System.Drawing;
using Alnotor.CompactForms;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
    internal class CRCloseShiftAction : CRNonVisualActionBase
    {
        /// <summary>
        /// When true, an open or expired shift is closed without the yes/no prompt.
        /// </summary>
        public bool AutoCloseShift
        {
            get { return autoCloseShift; }
            set { autoCloseShift = value; }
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

        /// <summary>
        /// Names the session variable that receives the Z-report; the field starts null, and null
        /// or empty skips fetching the report entirely.
        /// </summary>
        public string DataZReport
        {
            get { return dataZReport; }
            set { dataZReport = value; }
        }

        private bool autoCloseShift;

        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";
        private string dataZReport;

        private CashRegister cashRegister;

        public CRCloseShiftAction()
        {
        }

        protected override void BeginImpl()
        {
            // call base impl comes first
            base.BeginImpl();

            try
            {
                ICashRegister cr;
                // A false result returns at once: finally still hides the wait message, but
                // OnFinished is not called.
                if (!GetCashRegisterInt(register, registerSettings, errorCRNotSelected, errorCRSettingsNotSelected, errorDirection
                                        , LR.Get("...Closing a shift..."), out cashRegister, out cr))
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
                var regMode = cashRegister.GetState();
                switch (regMode)
                {
                    case CashRegister.ShiftMode.Unknown:
                        // Throwing sends the unknown state through the same catch as failed
                        // register calls.
                        throw new CRException();
                    case CashRegister.ShiftMode.OpenedShift: //The cash shift is open: it may be necessary to carry out Z report
                    case CashRegister.ShiftMode.OpenedShift24: //cash register state "shift expired", carry out Z report
                        if (!autoCloseShift)
                        {
                            if (!MessageBox.ShowYesNo(Convertion.ToString(Session.FindTemplateValue(cr.MessageCloseShift)), LR.Get("Change")))
                            {
                                // The separate "return" outcome marks a user refusal apart from a
                                // completed close; finally still runs on this return.
                                this.OnFinished("return");
                                return;
                            }
                        }
                        //set values 
                        if (!string.IsNullOrEmpty(dataZReport))
                        {
                            AssignChange change;
                            //Z-report formation
                            var zReport = cashRegister.GetZReport();
                            try
                            {
                                Session.SetTemplateValue(dataZReport, zReport, out change);
                            }
                            catch (Exception ex)
                            {
                                // A failed assignment is only logged, so the shift is still closed
                                // and the report value is not stored.
                                Log.Write(string.Format(LR.Get("Couldn't set the Z-report to the variable: '{0}'"), dataZReport), ex);
                            }
                        }
                        //closing a shift
                        if (!cashRegister.CloseShift())
                        {
                            // Reached when CloseShift returns false; the balloon announcing the
                            // closed shift is then skipped.
                            throw new CRException();
                        }
                        //notification about closing the shift
                        Baloon.ShowBaloon(LR.Get("The shift is closed!"), 3000, Color.LemonChiffon, Color.Black);
                        break;
                    // An already closed shift, and any state without its own case, go straight to
                    // the plain OnFinished().
                    case CashRegister.ShiftMode.ClosedShift: //Shift is already closed - nothing to do
                        break;
                    default:
                        break;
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
