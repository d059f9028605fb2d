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
        // The name 131's DataMatrixGS1BarcodeCreator gives the plain mode (text encoded as it is)
        AUTO = Standard,
    }
}
