namespace ZintNet
{
    /// <summary>
    /// Specify text position in Barcode Images
    /// </summary>
    public enum TextPosition
    { 
        /// <summary>
        /// UnderBarcode is 0, so text defaults to under the barcode.
        /// </summary>
        UnderBarcode = 0, 
        AboveBarcode = 1
    }
}
