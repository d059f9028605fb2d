namespace ZintNet
{
    /// <summary>
    /// Error correction levels for QR Codes
    /// </summary>
    public enum QRCodeErrorLevel
    {
        /// <summary>
        /// Values 0 to 3 match ErrorCorrectionLevel L, M, Q, H numerically.
        /// </summary>
        Low = 0,
        Medium = 1,
        Quartile = 2,
        High = 3
    }
}
