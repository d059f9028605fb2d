namespace ZintNet
{
    /// <summary>
    /// Composite component types for GS1 types composite symbols
    /// </summary>
    public enum CompositeMode
    {
        /// <summary>
        /// CCA is 0 and the default; CCB and CCC follow in order.
        /// </summary>
        CCA,
        CCB,
        CCC
    }
}
