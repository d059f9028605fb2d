namespace Gma.QrCodeNet.Encoding
{
    /// <summary>
    /// Values 0 to 3 run from least to most recoverable codewords.
    /// </summary>
    public enum ErrorCorrectionLevel
    {
        L = 0,  //7% of code words can be restored
        M = 1,  //15% of code words can be restored
        Q = 2,  //25% of code words can be restored
        H = 3   //30% of code words can be restored
    }
}
