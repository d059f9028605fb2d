namespace Alnotor.Warehouse.Compact.Pinpad
{
    /// <summary>
    /// A card payment's result as the pinpad services report it to the pinpad action (in no part; written from its
    /// callers, 054's AzurPinpad): the bank's reference and transaction ids, the amount, the card and terminal, the
    /// date, and whether the slip needs the customer's signature.
    /// </summary>
    public class PinpadPurchaseResult
    {
        public bool IsSuccess { get; set; }
        public string Rrn { get; set; }
        public decimal Amount { get; set; }
        public bool RequiredSign { get; set; }
        public bool WasScreenSign { get; set; }
        public string ActionName { get; set; }
        public string Date { get; set; }
        public string Terminal { get; set; }
        public string TransId { get; set; }
        public string Id { get; set; }
        public string Card { get; set; }
    }
}
