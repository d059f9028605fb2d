namespace ZintNet
{
    /// <summary>
    /// Specify Separator character to use
    /// Note: GS used to be named NonCompliantCharacter/Separator character
    /// </summary>
    public enum GS1Separator
    {
        /// <summary>
        /// FNC1 is 0, so an unset separator value means FNC1.
        /// </summary>
        FNC1 = 0,
        GS = 1,
        // The name 131's DataMatrixGS1BarcodeCreator gives the default separator
        CHAR_29 = FNC1
    }
}
