/*
 * Runs a pinpad payment or reversal through the injected pinpad interface and reports the outcome
 * to the base service. Each operation activates the terminal first: it shows a status, calls Init,
 * then binds to the address read from the session. Then it sends the amount as a two-decimal
 * string in the current culture and turns the returned result into a PinpadPurchaseResult. It
 * finishes with OK or with the error message, and any exception is logged and finishes with its
 * message.
 */
using System;
using Alnotor;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Pinpad;
using Com.Alnotor.Pinpad;

public class IngenicoActionHandler : PinpadServiceBase
{
	readonly IPinpadInterface _pinpad;

	public IngenicoActionHandler(IPinpadAction pinpadAction, IPinpadInterface pinpad) : base(pinpadAction)
	{
		_pinpad = pinpad;
	}

	public override void PaymentReversal(PinpadPaymentReversalArgs args)
	{
		try
		{
			ActivateTerminal();
			ShowStatus(LR.Get("Cancellation of payment..."));

			string money = args?.Amount.ToString("0.00");
			var result = _pinpad.PaymentReversal(args.TransId, money);
			var purResult = GetPurchaseResult(result);

			if (purResult.IsSuccess)
				FinishByOk(purResult);
			else
				FinishByError(purResult.ErrorMessage);
		}
		catch (Exception ex)
		{
			Log.Write(ex);
			FinishByError(ex.Message);
		}
	}

	public override void Purchase()
	{
		try
		{
			ActivateTerminal();
			ShowStatus(LR.Get("Payment..."));

			var result = _pinpad.Purchase(GetAmount().ToString("0.00"));
			var pur = GetPurchaseResult(result);

			if (pur.IsSuccess)
				FinishByOk(pur);
			else
				FinishByError(pur.ErrorMessage);
		}
		catch (Exception ex)
		{
			Log.Write(ex);
			FinishByError(ex.Message);
		}
	}

	private void ActivateTerminal()
	{
		ShowStatus(LR.Get("Activation of the terminal..."));
		_pinpad.Init();
		SetTerminal();
	}

	private void SetState(string state)
	{
		ShowStatus(state);
	}

	private void SetTerminal()
	{
		// The template value may be a WirelessDeviceView, whose Address is used, or a plain string
		// used as is; any other value leaves the address empty.
		var desc = _pinpadAction.Session.FindTemplateValue(_pinpadAction.BluetoothDevice);
		string address = "";

		if (desc is WirelessDeviceView)
			address = (desc as WirelessDeviceView).Address;
		else if (desc is string)
			address = desc as string;

		_pinpad.ActivateTerminal(address);
	}

	PinpadPurchaseResult GetPurchaseResult(IPinpadResult ppr)
	{
		if (ppr == null)
			return null;

		PinpadPurchaseResult purResult;
		try
		{
			purResult = new PinpadPurchaseResult();

			purResult.ActionName = ppr.GetActionName();
			purResult.Aid = ppr.GetAid();
			// The terminal reports the amount in minor units, so "12345" becomes 123.45; an
			// unparseable or null amount becomes 0.
			if (!decimal.TryParse(ppr.GetAmount(), out var amount))
				amount = decimal.Zero;
			amount = decimal.Divide(amount, new decimal(100));
			purResult.Amount = amount;
			purResult.ApplicationName = ppr.GetApplicationName();
			purResult.Card = ppr.GetCard();
			purResult.Cardholder = ppr.GetCardHolder();
			purResult.Date = ppr.GetDate();
			purResult.ErrorMessage = ppr.GetErrorMessage();
			purResult.Terminal = ppr.GetTerminalId();
			purResult.TransId = ppr.GetTransId();
			purResult.ReceiptNumber = ppr.GetReceiptNumber();
			purResult.IsSuccess = ppr.GetIsSuccess();
		}
		catch (Exception e)
		{
			// A failure in any getter discards the fields read so far and returns a fresh result
			// carrying only a localized error message.
			Log.Write(e);
			purResult = new PinpadPurchaseResult
			{
				ErrorMessage = LR.Get("Result conversion error")
			};
		}

		return purResult;
	}

}
