/*
 * Payment outcome read through Binder: a success flag plus nullable strings for error, amount,
 * ids, card, action, date and receipt.
 */
namespace Com.Alnotor.Pinpad;

public interface IPinpadResult : global::Android.OS.IInterface
{
	bool GetIsSuccess ();

	string? GetErrorMessage ();

	string? GetAmount ();

	string? GetTransId ();

	string? GetTerminalId ();

	string? GetAid ();
	string? GetApplicationName ();

	string? GetCardHolder ();

	string? GetCard ();

	string? GetActionName ();

	string? GetDate ();

	string? GetReceiptNumber ();
}
