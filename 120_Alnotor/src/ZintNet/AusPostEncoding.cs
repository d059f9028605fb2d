namespace ZintNet
{
    /// <summary>
    /// Australia Post encoding modes
    /// Only applies to Australia Post (symbology 29)
    /// </summary>
    public enum AusPostEncoding
    {
        /// <summary>
        /// Numeric is 0, so default(AusPostEncoding) selects the numeric mode.
        /// </summary>
        Numeric = 0,
        Character = 1,
    }
}
