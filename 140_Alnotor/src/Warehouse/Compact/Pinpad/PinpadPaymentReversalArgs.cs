namespace Alnotor.Warehouse.Compact.Pinpad
{
    /// <summary>
    /// What a refund reverses (in no part; written from its callers, PinpadAction and 054's AzurPinpad): the
    /// payment's transaction id and the amount.
    /// </summary>
    public class PinpadPaymentReversalArgs
    {
        public string TransId { get; set; }
        public decimal Amount { get; set; }
    }
}
