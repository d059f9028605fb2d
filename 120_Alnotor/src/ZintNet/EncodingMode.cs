namespace ZintNet
{
    /// <summary>
    /// Standard is 0, so default(EncodingMode) selects the standard encoding.
    /// </summary>
    public enum EncodingMode
    {
        Standard,
        GS1,
        HIBC,
    }
}
