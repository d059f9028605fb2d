/*
 * Pinpad operation contract: callers set device, amount, description and client contact fields,
 * the implementer shows progress through ShowState and ends through one of the Finish methods for
 * purchase, error or payment reversal.
 */
using Alnotor.Security;
using Alnotor.Warehouse.Compact.Pinpad;



namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// Purchase is listed first, so it is the zero default.
  /// </summary>
  public enum PinpadOperationType
  {
    Purchase,
    PaymentReversal,
    Reconciliation
  }

  public interface IPinpadAction
  {
    string BluetoothDevice { get; set; }

    string Amount { get; set; }

    string Description { get; set; }

    string ClientEmail { get; set; }

    string ClientPhone { get; set; }

    bool RequestScreenSignature { get; set; }

    /// <summary>
    /// cancel defaults to null, so a state can be shown with no cancel handler.
    /// </summary>
    void ShowState(string state, System.Action cancel = null);

    void Finish(PinpadPurchaseResult result);

    void Finish(bool OK, string errorMessage);

    PinpadPurchaseResult FinishByError(string errorMessage, bool needChip, int code);

    void FinishPaymentReversal(bool success, string errorMessage);

    ActionSession Session { get; }

    /// <summary>
    /// Gives the amount as a decimal, while Amount holds it as a string.
    /// </summary>
    decimal GetAmount();

    string GetDescription();

    object GetPinpadProvider();

    void SetSlipText(string txt);
  }
}
