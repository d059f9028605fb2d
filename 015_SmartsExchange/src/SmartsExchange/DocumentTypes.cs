namespace SmartsExchange
{
    /// <summary>
    /// Kinds of warehouse documents exchanged with EGAIS; see ExchangeForSmarts.StringToDocType.
    /// </summary>
    public enum DocumentTypes
    {
        General,
        Arrival,
        Picking,
        Aggregation
    }
}
