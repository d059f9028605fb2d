/*
 * Prints a report for a range of shift numbers from a cash register. BeginImpl resolves the
 * register, initializes it, and keeps the admin password for the print. It reads the two shift
 * numbers from the session as 16-bit values and passes them to PrintByShift together with the
 * FullReport and BySectionOrShift flags. A false result or an exception goes to
 * ProcessCommonCRActionException, and OnFinished runs only after a successful print.
 */
using Alnotor.DataCollection;
using System;
using System.Xml.Serialization;

namespace Alnotor.Warehouse.Compact
{
    internal class CRPrintByShift : CRNonVisualActionBase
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
        /// Looked up through Session.FindTemplateValue at run time; the field starts null, while
        /// the error and register strings start empty.
        /// </summary>
        public string ShiftFrom
        {
            get { return shiftFrom; }
            set { shiftFrom = value; }
        }

        public string ShiftTo
        {
            get { return shiftTo; }
            set { shiftTo = value; }
        }

        private bool fullReport;
        private bool bySectionOrShift;
        private string shiftFrom;
        private string shiftTo;

        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";

        private CashRegister cashRegister;

        public CRPrintByShift()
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
                // A false result returns immediately; finally hides the wait message, but
                // OnFinished is not called.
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

                // The int is narrowed to short: in the default unchecked context a number above
                // 32767 wraps, for example 40000 becomes -25536, while a conversion failure throws
                // into the catch below.
                short shiftFromValue = (short)Convertion.ToInt32(Session.FindTemplateValue(shiftFrom));
                short shiftToValue = (short)Convertion.ToInt32(Session.FindTemplateValue(shiftTo));

                // Both bounds are passed as read, without checking that the first is not above the
                // second.
                if (!cashRegister.PrintByShift(shiftFromValue, shiftToValue, fullReport, bySectionOrShift))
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
