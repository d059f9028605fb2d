/*
 * Binder-callable pinpad contract: initialize, activate a terminal, purchase, and reverse a
 * payment by transaction id.
 */
namespace Com.Alnotor.Pinpad;

public interface IPinpadInterface : global::Android.OS.IInterface
{
    void Init();

    void ActivateTerminal(string? address);

    IPinpadResult? Purchase(string amount);

    IPinpadResult PaymentReversal(string transId, string amount);

}
