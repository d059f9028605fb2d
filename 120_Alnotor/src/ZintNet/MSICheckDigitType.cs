namespace ZintNet
{
    /// <summary>
    /// MSI check digit types
    /// Combining integer constant with method (see manual )
    /// </summary>
    public enum MSICheckDigitType
    {
        /// <summary>
        /// Values 0 to 4 are explicit; None, at 0, is the default.
        /// </summary>
        None = 0,
        Mod10 = 1,
        Mod10Mod10 = 2,
        Mod11 = 3,
        Mod11Mod10 = 4,
    }
}
