namespace ZintNet
{
    /// <summary>
    /// How to calculate I2of5 check digit
    /// (Reserved for future versions)
    /// </summary>
    public enum I2of5CheckDigitType
    {
        /// <summary>
        /// USS is implicitly 0, making it the default check digit type.
        /// </summary>
        USS,
        OPCC
    }
}
