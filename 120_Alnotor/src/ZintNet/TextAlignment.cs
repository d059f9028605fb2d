namespace ZintNet
{
    /// <summary>
    /// Text alignment in Barcode Images
    /// 
    /// Note: "Stretched" is the "Justified" in the Zint operation manual
    /// </summary>
    public enum TextAlignment
    {
        /// <summary>
        /// Center is 0, so default(TextAlignment) is Center, not Left.
        /// </summary>
        Center = 0,
        Left = 1,
        Right = 2,
        Stretched = 3
    }
}
