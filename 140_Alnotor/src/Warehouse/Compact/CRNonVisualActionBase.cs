// Written from its callers (the CR* actions: shifts, cash box, reports, document by number); in no part.
using System;
using System.Drawing;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The base of the cash register actions that show no screen of their own: the register of the action's device view
	/// and settings (the wait message shown meanwhile), the device view's last error, and a failed step ended on the
	/// action's error direction with the register's message.
	/// </summary>
	public abstract class CRNonVisualActionBase : Action
	{
		/// <summary>
		/// The settings (registerSettings, or the only ones configured) and the register of the device view the template
		/// register names; false, the action finished on errorDirection with the message given for what is missing.
		/// </summary>
		protected bool GetCashRegisterInt(string register, string registerSettings, string errorCRNotSelected, string errorCRSettingsNotSelected,
			string errorDirection, string waitMessage, out CashRegister cashRegister, out ICashRegister settings)
		{
			cashRegister = null;
			settings = CashRegister.GetRegisterSettings(registerSettings);
			if (settings == null)
			{
				Fail(string.IsNullOrEmpty(errorCRSettingsNotSelected) ? LR.Get("KKT settings are not selected") : Session.ProcessTemplateToString(errorCRSettingsNotSelected), errorDirection);
				return false;
			}
			Session.WorkspaceForm.ShowWaitMessage(waitMessage, Color.Black, this);
			cashRegister = CashRegister.LoadCashRegisterDll(register, settings);
			if (cashRegister == null)
			{
				Fail(string.IsNullOrEmpty(errorCRNotSelected) ? LR.Get("CCT not selected") : Session.ProcessTemplateToString(errorCRNotSelected), errorDirection);
				return false;
			}
			return true;
		}

		/// <summary> The error kept on the register's device view (what its status reads back). </summary>
		protected void SetCashRegisterWirelessDeviceLastError(CashRegister cashRegister, int errorCode, string errorDescription)
		{
			if (cashRegister != null && cashRegister.WirelessView != null)
				cashRegister.WirelessView.SetLastError(errorCode, errorDescription);
		}

		/// <summary>
		/// A failed step: the register's last error (a CRException) or the exception's message, logged, kept on the device
		/// view, shown, and the action finished on errorDirection.
		/// </summary>
		protected void ProcessCommonCRActionException(CashRegister cashRegister, Exception ex, string errorDirection)
		{
			Log.Write(GetType().Name, ex);
			string message = ex.Message;
			int code = -1;
			if (ex is CRException && cashRegister != null)
			{
				message = cashRegister.GetLastErrorMessage();
				code = cashRegister.GetLastErrorCode();
			}
			SetCashRegisterWirelessDeviceLastError(cashRegister, code, message);
			Fail(message, errorDirection);
		}

		/// <summary> A step the register may not do (error): its description kept on the device view and shown, the action finished on errorDirection. </summary>
		protected void ReturnByError(CashRegister cashRegister, CashRegisterError error, string errorDirection)
		{
			SetCashRegisterWirelessDeviceLastError(cashRegister, (int)error, error.GetErrorDescription());
			Fail(error.GetErrorDescription(), errorDirection);
		}

		private void Fail(string message, string errorDirection)
		{
			Session.WorkspaceForm.HideWaitMessage(this);
			Session["ErrorMessage"] = message;
			AudioPlayer.PlayError();
			Baloon.ShowErrorAnyway(message);
			OnFinished(errorDirection);
		}
	}
}
